/*
 * Value-type handle to a SyncCancellationTokenSource. The constructor rejects null, so only the
 * default instance (None) has no source. That instance acts as never cancelled:
 * CancellationToken.None, IsCancellationRequested false, Sync_TryBegin always true, and Sync_End
 * does nothing.
 */
using System;
using System.Threading;

namespace MelraVex.Hardware.Common
{
	public struct SyncCancellationToken
	{
		public static readonly SyncCancellationToken None = default( SyncCancellationToken );

		private readonly SyncCancellationTokenSource syncCancellationTokenSource;

		public SyncCancellationToken( SyncCancellationTokenSource syncCancellationTokenSource )
		{
			if( syncCancellationTokenSource == null ) throw new ArgumentNullException();
			this.syncCancellationTokenSource = syncCancellationTokenSource;
		}

		public CancellationToken CancellationToken
		{
			get { return syncCancellationTokenSource == null ? System.Threading.CancellationToken.None : syncCancellationTokenSource.CancellationToken; }
		}

		public bool IsCancellationRequested
		{
			get { return syncCancellationTokenSource != null && syncCancellationTokenSource.IsCancellationRequested; }
		}

		/// <summary>
		/// Each call that returns true must be matched by one Sync_End.
		/// </summary>
		public bool Sync_TryBegin()
		{
			return syncCancellationTokenSource == null || syncCancellationTokenSource.Sync_TryBegin();
		}

		public void Sync_End()
		{
			if( syncCancellationTokenSource != null )
				syncCancellationTokenSource.Sync_End();
		}
	}
}
