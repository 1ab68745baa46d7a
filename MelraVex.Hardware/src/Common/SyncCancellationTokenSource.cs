using System;
using System.Threading;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Представляет средство синхронной отмены выполнения задачи.
	/// </summary>
	/// <remarks>
	/// - <see cref="CancellationToken.CanBeCanceled"/> всегда равно <see langword="true"/>.
	/// - <see cref="CancellationToken.IsCancellationRequested"/> указывает, была ли вызвана функция <see cref="CancellationTokenSource.Cancel"/>.
	/// - При инициализации по умолчанию синхронная блокировка выключена.
	/// - При отсутствии синхронной блокировки другие задачи могут вызывать любые методы/функции <see cref="SyncCancellationTokenSource"/> между любыми вызовами <see cref="Sync_TryBegin"/> и <see cref="Sync_End"/>.
	/// </remarks>
	public class SyncCancellationTokenSource : IDisposable
	{
		/// <summary>
		/// Readers hold the lock during their synchronous work and a writer holds it during
		/// Sync_Lock; Sync_Wait takes it briefly so it only returns once all readers are gone.
		/// </summary>
		private readonly CancellationTokenSource cts;
		private readonly CancellationToken ct;
		/// <summary>
		/// Для разрешения/блокирования вызова <see cref="Cancel()"/>.
		/// </summary>
		private readonly ReaderWriterLockSlim lockObj;
		/// <summary>
		/// Значение, показывающее, выполнил ли пользователь синхронную блокировку.
		/// </summary>
		private bool isSyncLocked;
		private readonly object disposeLockObj = new object();

		/// <summary>
		/// Инициализирует новый экземпляр класса <see cref="SyncCancellationTokenSource"/> с указанием необходимости синхронной блокировки.
		/// </summary>
		/// <param name="syncLocked">Указывает, требуется ли синхронная блокировка.</param>
		public SyncCancellationTokenSource( bool syncLocked = false )
		{
			cts = new CancellationTokenSource();
			ct = cts.Token;
			lockObj = new ReaderWriterLockSlim();
			// Starting locked means the constructing thread owns the write lock, and Cancel must
			// run on that thread to release it.
			if( syncLocked )
			{
				isSyncLocked = true;
				lockObj.EnterWriteLock();
			}
		}

		/// <summary>
		/// Получает <see cref="System.Threading.CancellationToken"/>, связанный с этим источником маркеров отмены.
		/// </summary>
		public CancellationToken CancellationToken
		{
			get { return ct; }
		}

		/// <summary>
		/// Возвращает значение, указывающее, была ли вызвана функция <see cref="Cancel()"/>.
		/// </summary>
		public bool IsCancellationRequested
		{
			get { return cts.IsCancellationRequested; }
		}

		/// <summary>
		/// Получает <see cref="SyncCancellationToken"/>, связанный с этим источником маркеров отмены.
		/// </summary>
		public SyncCancellationToken Token
		{
			get { return new SyncCancellationToken( this ); }
		}

		/// <summary>
		/// Запрашивает отмену и снимает синхронную блокировку, если она была установлена.
		/// </summary>
		public void Cancel()
		{
			cts.Cancel();
			// The write lock is released by the same thread that holds it, as ReaderWriterLockSlim
			// requires.
			if( isSyncLocked )
			{
				isSyncLocked = false;
				lockObj.ExitWriteLock();
			}
		}

		/// <summary>
		/// Возвращает значение, указывающее, была ли отменена
		/// запись/чтение. В случае успешного выполнения
		/// блокирует вызов <see cref="Cancel()"/> до вызова метода
		/// <see cref="Sync_End"/>.
		/// </summary>
		public bool Sync_TryBegin()
		{
			// The quick check avoids taking the lock once cancellation has happened.
			if( cts.IsCancellationRequested )
				return false;
			// Sharing this lock with Sync_Wait means no new reader can slip in while a waiter is
			// queued for the write lock.
			lock( disposeLockObj )
			{
				if( cts.IsCancellationRequested )
					return false;
				lockObj.EnterReadLock();
			}
			// A Cancel that lands while the read lock is being entered is caught here, and the
			// lock is given back.
			if( cts.IsCancellationRequested )
			{
				lockObj.ExitReadLock();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Разрешает вызов <see cref="Cancel()"/>, снятый
		/// предыдущим вызовом <see cref="Sync_TryBegin()"/>.
		/// </summary>
		public void Sync_End()
		{
			lockObj.ExitReadLock();
		}

		/// <summary>
		/// Ожидает окончания выполнения задач, которые вели
		/// работу с данными во время последнего вызова
		/// <see cref="Cancel()"/>.
		/// </summary>
		public void Sync_Wait()
		{
			if( !cts.IsCancellationRequested )
				throw new InvalidOperationException();
			// Entering and then leaving the write lock waits until every reader that started
			// before Cancel has called Sync_End.
			lock( disposeLockObj )
			{
				lockObj.EnterWriteLock();
				lockObj.ExitWriteLock();
			}
		}

		/// <summary>
		/// Блокирует вызов <see cref="Cancel()"/> до
		/// вызова <see cref="Sync_Unlock()"/>.
		/// </summary>
		public void Sync_Lock()
		{
			if( cts.IsCancellationRequested )
				throw new InvalidOperationException();
			if( !isSyncLocked )
			{
				isSyncLocked = true;
				lockObj.EnterWriteLock();
			}
		}

		/// <summary>
		/// Разрешает вызов <see cref="Cancel()"/>, снятый
		/// предыдущим вызовом <see cref="Sync_Lock()"/>.
		/// </summary>
		public void Sync_Unlock()
		{
			if( cts.IsCancellationRequested )
				throw new InvalidOperationException();
			if( isSyncLocked )
			{
				isSyncLocked = false;
				lockObj.ExitWriteLock();
			}
		}

		/// <summary>
		/// Calling this while readers still hold the lock will make the ReaderWriterLockSlim
		/// dispose throw; CancelAndWaitAndDispose waits for them first.
		/// </summary>
		public void Dispose()
		{
			cts.Dispose();
			lockObj.Dispose();
		}

		public void CancelAndWait()
		{
			Cancel();
			Sync_Wait();
		}

		public void CancelAndWaitAndDispose()
		{
			Cancel();
			Sync_Wait();
			Dispose();
		}
	}
}
