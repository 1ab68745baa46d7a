/*
 * Base for controls that raise PropertyChanged by property name and follow the disposable pattern:
 * the public Dispose calls the virtual Dispose(true) hook, then sets Disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;

namespace Cardio.View
{
    /// <summary>
    /// Базовый класс экранов и элементов: уведомление об изменении свойств и освобождение ресурсов
    /// </summary>
    public class AUserControl : UserControl, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool Disposed;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Dispose()
        {
            Dispose(true);
            Disposed = true;
        }

        /// <summary>
        /// Empty here; subclasses override it to release resources, and the base only ever calls it
        /// with true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
