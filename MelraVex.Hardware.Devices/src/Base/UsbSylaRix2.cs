/*
 * Makes an asynchronous error handler mandatory, throwing ArgumentNullException at construction
 * when it is missing.
 */
using MelraVex.Hardware.Common;


namespace MelraVex.Hardware.Devices.Base
{
	public abstract class UsbSylaRix2: UsbSylaRix
	{
		protected UsbSylaRix2(UsbConstructorArgs args): base(args)
		{
			if (args.AsyncErrorHandler == null) throw new System.ArgumentNullException("AsyncErrorHandler");
		}
	}
}
