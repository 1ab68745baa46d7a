/*
 * Reference-counted handle to an NHibernate session that either owns a session or delegates to a
 * parent NSTransaction. Each construction and IncrementCallCount adds a reference, also on the
 * parent transaction when there is one. Dispose releases one reference; in the owning case, the
 * session is disposed and the core is notified when the count reaches zero. Session, CallCount and
 * IsDisposed read from the parent transaction when present.
 */
using System;
using NHibernate;
using NHibernate.Engine;
using System.Threading;
using MelraVex.Prototype.MinoLor.Properties;
using MelraVex.Prototype.MinoLor.MappingModels;
using System.Data.Common;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Сессия БД. На ее основе создаются все транзакции по работе с БД
    /// </summary>
    /// <remarks>
    /// Для разрешения продолжения работы сессии БД с объектами объявленными с модификатором static настоятельно рекомендуется после
    /// использования объекта-сессии данного типа вызывать метод Dispose!!!
    /// </remarks>
    public class NSDBSession : IDisposable
    {
        internal readonly int ParentThreadId;

        NSTransaction parentTransaction;

        internal NSTransaction ParentTransaction { get => parentTransaction; private set => parentTransaction = value; }

        public ISession Session => (parentTransaction != null) ? parentTransaction.Session : session;

        int callCount = 0;

        MinoLorCore core;
        ISession session;

        bool isDisposed = false;

        internal NSDBSession(MinoLorCore core, ISession session)
        {
            this.core = core;
            this.session = session;
            ParentThreadId = Thread.CurrentThread.ManagedThreadId;
            // The count starts at 1 for the creator.
            IncrementCallCount();
        }

        /// <summary>
        /// This also raises the transaction's own count, so the transaction stays open until this
        /// session releases it.
        /// </summary>
        internal NSDBSession(NSTransaction parentTransaction)
        {
            ParentThreadId = Thread.CurrentThread.ManagedThreadId;
            ParentTransaction = parentTransaction;
            IncrementCallCount();
        }

        internal void IncrementCallCount()
        {
            parentTransaction?.IncrementCallCount();
            callCount++;
        }

        public int CallCount { get => (parentTransaction != null) ? parentTransaction.CallCount : callCount; private set => callCount = value; }

        public void Dispose()
        {
            // With a parent, each Dispose releases one transaction reference; notification happens
            // only if that release closed the transaction.
            if (parentTransaction != null)
            {
                if (!parentTransaction.IsDisposed)
                {
                    try
                    {
                        ParentTransaction.Dispose();
                    }
                    finally
                    {
                        if (parentTransaction.IsDisposed)
                            core?.OnSessionDisposed(this);
                    }
                }
            }
            else
            {
                    // In the owning case only the step from 1 to 0 disposes the session; further
                    // calls just lower the count.
                    callCount--;

                    if (callCount == 0)
                    {
                        session?.Dispose();
                        session = null;
                        core?.OnSessionDisposed(this);
                        isDisposed = true;
                    }
            }
        }

        public bool IsDisposed { get => (parentTransaction != null) ? parentTransaction.IsDisposed : isDisposed; }
    }
}
