using System;
using System.Threading;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Представляет аргументы колбека в функциях, выполняющихся асинхронно.
	/// </summary>
	[Obsolete]
	public class AsyncCallbackArgs
	{
		/// <summary>
		/// A public mutable field; a default instance carries CancellationToken.None.
		/// </summary>
		public CancellationToken CancellationToken;

		public AsyncCallbackArgs()
		{

		}

		public AsyncCallbackArgs( CancellationToken cancellationToken )
		{
			this.CancellationToken = cancellationToken;
		}
	}
}
