/*
 * Passes progress values to a callback only when they differ from the last value passed.
 */
using System;

namespace MelraVex.Hardware.Common
{
	public class ProgressChangeFilter
	{
		private readonly Action<int> reportCallback;
		private int lastValue;

		public ProgressChangeFilter( Action<int> reportCallback )
		{
			if( reportCallback == null )
				throw new ArgumentNullException();
			this.reportCallback = reportCallback;
		}

		public void Report( int value )
		{
			// lastValue starts at 0, so a first Report(0) is not forwarded, and repeated equal
			// values are dropped.
			if( lastValue != value )
			{
				lastValue = value;
				reportCallback( value );
			}
		}
	}
}
