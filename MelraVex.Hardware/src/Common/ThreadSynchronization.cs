/*
 * Runs delegates on a WinForms control's thread or on a SynchronizationContext. The cancellable
 * Invoke overloads post the delegate and block the caller until it finishes or the token is
 * cancelled. A cancelled delegate is skipped when it gets to run. The wrapper factories capture
 * SynchronizationContext.Current at creation time and return delegates that marshal later calls to
 * that context, either blocking or by posting.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Содержит средства вызова делегатов в контексте другого потока с возможностью отмены ожидания.
	/// </summary>
	public static class ThreadSynchronization
	{
		public static void Invoke<T>( this Control control, Action<T> d, T args, CancellationToken ct )
		{
			// This overload works only from a thread other than the control's; on the control's
			// own thread it throws.
			if( !control.InvokeRequired )
				throw new InvalidOperationException();

			// A token that can never be cancelled needs no wake-up path, so a plain blocking
			// Invoke is used.
			if( !ct.CanBeCanceled )
			{
				control.Invoke( new Action( () => d( args ) ) );
				return;
			}

			if( ct.IsCancellationRequested )
				return;

			var monitor = new object();
			CancellationTokenRegistration registration;
			// The caller holds the monitor from BeginInvoke until Monitor.Wait releases it. The
			// posted delegate and the cancel callback both need the monitor, so neither can pulse
			// before the caller is waiting, and no pulse is lost.
			lock( monitor )
			{
				control.BeginInvoke( new Action( () =>
				{
					lock( monitor )
					{
						try
						{
							if( !ct.IsCancellationRequested )
								d( args );
						}
						finally
						{
							Monitor.Pulse( monitor );
						}
					}
				} ) );
				// If the token is cancelled while the posted delegate runs, this callback waits on
				// the monitor until the delegate has finished.
				registration = ct.Register( () =>
				{
					lock( monitor )
						Monitor.Pulse( monitor );
				} );
				// Cancellation that arrives before this check skips the wait entirely.
				if( !ct.IsCancellationRequested )
					Monitor.Wait( monitor );
			}
			registration.Dispose();
		}

		public static void InvokeAsync<T>( this SynchronizationContext syncContext, Action<T> d, T args )
		{
			syncContext.Post( obj => d( (T)obj ), args );
		}

		public static void Invoke<T>( this SynchronizationContext syncContext, Action<T> d, T args )
		{
			syncContext.Send( obj => d( (T)obj ), args );
		}

		public static void Invoke<T>( this SynchronizationContext syncContext, Action<T> d, T args, CancellationToken ct )
		{
			// When already on the target context, the delegate runs inline; posting and then
			// waiting there would block the thread that must run it.
			if( syncContext == SynchronizationContext.Current )
			{
				if( !ct.IsCancellationRequested )
					d( args );
				return;
			}

			if( !ct.CanBeCanceled )
			{
				syncContext.Invoke( d, args );
				return;
			}

			if( ct.IsCancellationRequested )
				return;

			var monitor = new object();
			CancellationTokenRegistration registration;
			lock( monitor )
			{
				syncContext.InvokeAsync<T>( obj =>
				{
					lock( monitor )
					{
						try
						{
							if( !ct.IsCancellationRequested )
								d( obj );
						}
						finally
						{
							Monitor.Pulse( monitor );
						}
					}
				}, args );
				registration = ct.Register( () =>
				{
					lock( monitor )
						Monitor.Pulse( monitor );
				} );
				if( !ct.IsCancellationRequested )
					Monitor.Wait( monitor );
			}
			registration.Dispose();
		}

		public static AsyncAction CreateWrapperForSynchronousInvoke1( AsyncAction d )
		{
			var syncContext = SynchronizationContext.Current;
			// The context is captured when the wrapper is created, not when it is called, so the
			// wrapper should be created on the thread it must marshal back to.
			return args => syncContext.Invoke<AsyncActionArgs>( e => d( e ), args, args.CancellationToken );
		}

		public static AsyncAction<T> CreateWrapperForSynchronousInvoke1<T>( AsyncAction<T> d )
		{
			var syncContext = SynchronizationContext.Current;
			return args => syncContext.Invoke<AsyncActionArgs<T>>( e => d( e ), args, args.CancellationToken );
		}

		public static AsyncAction<T> CreateWrapperForSynchronousInvoke2<T>( Action<T> d )
		{
			var syncContext = SynchronizationContext.Current;
			// Only args.Data reaches d; the token is used only for the wait.
			return args => syncContext.Invoke<T>( e => d( e ), args.Data, args.CancellationToken );
		}

		public static void InvokeAsync1<T>( SynchronizationContext invokeContext, AsyncActionArgs<T> args, AsyncAction<T> d )
		{
			// Cancellation is checked before posting and again when the posted work runs, and the
			// caller never waits.
			if( args.CancellationToken.IsCancellationRequested )
				return;
			invokeContext.Post( obj =>
			{
				if( !args.CancellationToken.IsCancellationRequested )
					d( args );
			}, null );
		}

		public static AsyncAction<T> CreateWrapperForAsynchronousInvoke1<T>( AsyncAction<T> d )
		{
			var syncContext = SynchronizationContext.Current;
			return args => InvokeAsync1( syncContext, args, d );
		}
	}
}
