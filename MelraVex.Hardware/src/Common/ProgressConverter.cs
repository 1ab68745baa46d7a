/*
 * Scales a fraction from 0 to 1 onto the integer range 0..maxValue and passes it to a callback.
 */
using System;

namespace MelraVex.Hardware.Common
{
	public class ProgressConverter
	{
		private readonly int maxValue;
		private readonly Action<int> reportCallback;

		public ProgressConverter( int maxValue, Action<int> reportCallback )
		{
			if( maxValue <= 0 )
				throw new ArgumentOutOfRangeException();
			if( reportCallback == null )
				throw new ArgumentNullException();
			this.maxValue = maxValue;
			this.reportCallback = reportCallback;
		}

		public void Report( float value )
		{
			if( value < 0 || value > 1 ) throw new ArgumentOutOfRangeException();
			// The cast truncates. With maxValue 100, a value of 0.999 reports 99, and only exactly
			// 1 reports 100.
			reportCallback( (int)( value * maxValue ) );
		}
	}
}
