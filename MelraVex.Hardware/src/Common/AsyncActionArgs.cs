/*
 * Bundles a SyncCancellationToken, and in the generic form a data value, into arguments for
 * asynchronous callbacks; CancellationToken is read through the sync token.
 */
using System.Threading;

namespace MelraVex.Hardware.Common
{
	public struct AsyncActionArgs
	{
		public readonly SyncCancellationToken SyncCancellation;

		public CancellationToken CancellationToken
		{
			// Reads through SyncCancellation, so args built from a default SyncCancellationToken
			// report CancellationToken.None.
			get { return SyncCancellation.CancellationToken; }
		}

		public AsyncActionArgs( SyncCancellationToken syncCancellation )
		{
			this.SyncCancellation = syncCancellation;
		}
	}

	public struct AsyncActionArgs<TData>
	{
		public readonly SyncCancellationToken SyncCancellation;
		public readonly TData Data;

		public CancellationToken CancellationToken
		{
			get { var cancellation = SyncCancellation; return cancellation.CancellationToken; }
		}

		public AsyncActionArgs( SyncCancellationToken syncCancellation, TData data )
		{
			this.SyncCancellation = syncCancellation;
			this.Data = data;
		}
	}
}
