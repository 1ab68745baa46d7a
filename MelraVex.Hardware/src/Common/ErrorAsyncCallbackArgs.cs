/*
 * Error arguments for the obsolete callback style, built from a token together with
 * DeviceErrorInfo, a descriptor or an exception. Every constructor rejects a null source with
 * ArgumentNullException. Descriptor is set in every case, either copied or taken from the
 * exception's ErrorDescriptor, while AsyncException can stay null.
 */
using System;
using System.Threading;
using MelraVex.Hardware;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Представляет аргументы колбека в функциях, выполняющихся асинхронно, в случае ошибки.
	/// </summary>
	[Obsolete]
	public class ErrorAsyncCallbackArgs : AsyncCallbackArgs
	{
		public readonly DeviceErrorDescriptor Descriptor;
		public readonly DeviceErrorException AsyncException;

		/// <summary>
		/// The token is taken through args.CancellationToken, so a default sync token becomes
		/// CancellationToken.None.
		/// </summary>
		public ErrorAsyncCallbackArgs( AsyncActionArgs<DeviceErrorInfo> args )
			: base( args.CancellationToken )
		{
			if( args.Data == null )
				throw new ArgumentNullException();
			AsyncException = args.Data.AsyncException;
			Descriptor = args.Data.Descriptor;
		}

		public ErrorAsyncCallbackArgs( CancellationToken ct, DeviceErrorInfo errorInfo )
			: base( ct )
		{
			if( errorInfo == null )
				throw new ArgumentNullException();
			AsyncException = errorInfo.AsyncException;
			Descriptor = errorInfo.Descriptor;
		}

		/// <summary>
		/// Only the descriptor is stored here, so AsyncException stays null.
		/// </summary>
		public ErrorAsyncCallbackArgs( CancellationToken cancellationToken, DeviceErrorDescriptor descriptor )
			: base( cancellationToken )
		{
			if( descriptor == null ) throw new ArgumentNullException( "descriptor" );
			this.Descriptor = descriptor;
		}

		public ErrorAsyncCallbackArgs( CancellationToken cancellationToken, DeviceErrorException asyncException )
			: base( cancellationToken )
		{
			if( asyncException == null ) throw new ArgumentNullException();
			this.AsyncException = asyncException;
			// The descriptor comes from the exception itself, so the two fields always agree in
			// this form.
			this.Descriptor = asyncException.ErrorDescriptor;
		}
	}
}
