/*
 * Wraps an NHibernate session and its transaction with a call count so nested users share one
 * transaction. Construction opens a session from the given factory, or the core's, and begins a
 * transaction. Nested users call IncrementCallCount; Commit commits at once only for a single
 * holder and otherwise records needCommit. Dispose releases one reference, and at zero
 * StopTransaction performs any pending commit, disposes the transaction and session, and the core
 * is notified.
 */
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Data;
using System;
using NHibernate;
using MelraVex.Prototype.MinoLor.MappingModels;
using MelraVex.Prototype.MinoLor.Properties;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Instances;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Транзакция для выполнения манипуляций с БД
    /// При создании автоматом создает подключение к БД
    /// Если не вызывать Commit транзакция автоматом откатывается
    /// </summary>
    internal class NSTransaction : IDisposable
    {
        internal readonly int ParentThreadId;

        bool isReadOnly;

        public bool IsReadOnly { get => isReadOnly; private set => isReadOnly = value; }

        ISessionFactory sessionFactory;
        MinoLorCore core;

        internal NSTransaction(MinoLorCore core, bool isReadOnly, ISessionFactory _sessionFactory = null)
        {
            ParentThreadId = Thread.CurrentThread.ManagedThreadId;
            this.core = core;
            IsReadOnly = isReadOnly;
            if (_sessionFactory != null)
                sessionFactory = _sessionFactory;
            else
                sessionFactory = core.SessionFactory;
            // The creator holds the first reference.
            callCount = 1;
            StartTransaction();
        }

        /// <summary>
        /// Начинает транзакцию
        /// Этот метод вызывается автоматически при создании экземпляра класса
        /// </summary>
        public void StartTransaction()
        {
            // Does nothing while a transaction is active; otherwise any previous session is
            // replaced by a new one.
            if (!TransactionIsActive)
            {
                if (session != null) session.Dispose();
                session = sessionFactory.OpenSession();
                if (IsReadOnly)
                {
                    session.BeginTransaction(IsolationLevel.ReadCommitted);
                }
                else if (core.ProviderType == DBProviderType.MDB)
                {
                    // MDB gets up to three attempts with IsolationLevel.Chaos; the first two
                    // failures are swallowed and the third is rethrown.
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            session.BeginTransaction(IsolationLevel.Chaos);
                        }
                        catch (Exception ex)
                        {
                            if (i == 2)
                            {
                                throw ex;
                            }
                            continue;
                        }
                        break;
                    }
                }
                else
                {
                    session.BeginTransaction();
                }
            }
        }

        /// <summary>
        /// Останавливает транзакцию, и закрывает сессию
        /// </summary>
        public void StopTransaction()
        {
            // Commits only when a nested Commit left needCommit set, the transaction was not
            // rolled back and it is not read-only. A commit error is captured so the transaction
            // and session are still disposed, then rethrown with its original stack trace.
            if (session == null) return;
            ExceptionDispatchInfo commitError = null;
            if (TransactionIsActive)
            {
                if (needCommit && (!TransactionWasRolledBack) && (!IsReadOnly))
                {
                    try
                    {
                        session.Transaction.Commit();
                        needCommit = false;
                    }
                    catch (Exception ex)
                    {
                        commitError = ExceptionDispatchInfo.Capture(ex);

                    }
                }

                session.Transaction.Dispose();
            }
            session.Dispose();
            session = null;
            commitError?.Throw();
        }

        ISession session;

        public ISession Session { get => session; private set => session = value; }

        /// <summary>
        /// Возвращает флаг активности транзакции
        /// </summary>
        private bool TransactionIsActive => session != null && session.Transaction != null && session.Transaction.IsActive;

        private bool TransactionWasRolledBack => session != null && session.Transaction != null && session.Transaction.WasRolledBack;

        /// <summary>
        /// Подтверждает внесенные в транзакции изменения
        /// </summary>
        public void Commit()
        {
            // With callCount 1 the commit happens now. With 2 or more it is deferred to
            // StopTransaction when the last holder disposes. With 0 or less nothing happens.
            if (callCount == 1)
            {
                if (TransactionIsActive && (!TransactionWasRolledBack) && (!IsReadOnly))
                {
                    session.Transaction.Commit();
                    needCommit = false;
                }
            }
            else
                if (callCount > 1)
                needCommit = true;
        }

        bool needCommit = false;

        /// <summary>
        /// Откатывает внесенные в транзакции изменения
        /// </summary>
        /// <remarks>
        /// Если транзакция была активна и не проводилась операция commit, то основные вызовы по-умолчанию откатываются
        /// </remarks>
        public void Rollback()
        {
            // Takes effect immediately whatever the count; afterwards WasRolledBack blocks any
            // deferred commit in StopTransaction.
            if (TransactionIsActive && (!TransactionWasRolledBack) && (!IsReadOnly))
                session.Transaction.Rollback();
        }

        internal void IncrementCallCount()
        {
            callCount++;
        }

        int callCount;

        public int CallCount { get => callCount; private set => callCount = value; }

        /// <summary>
        /// Освобождает все ресурсы, используемые текущим экземпляром класса
        /// </summary>
        public void Dispose()
        {
            // At zero, StopTransaction runs, and finally marks the instance disposed and notifies
            // the core even if the commit threw; nulling core keeps later calls from notifying
            // again.
            callCount--;

            if (callCount == 0)
            {
                try
                {
                    StopTransaction();
                }
                finally
                {
                    IsDisposed = true;
                    core?.OnTransactionDisposed(this);
                    core = null;
                }
            }
        }

        bool isDisposed;

        public bool IsDisposed { get => isDisposed; private set => isDisposed = value; }
    }
}
