/*
 * Wraps an IppStatus other than NoErr; the message includes the status.
 */
using System;

namespace MelraVex.Hardware.MathLib.IPP
{
	public class IppStatusException : Exception
	{
		private readonly IppStatus IppStatus;

		public IppStatusException( IppStatus arg )
			: base( "IPP status: " + arg )
		{
			IppStatus = arg;
		}
	}
}
