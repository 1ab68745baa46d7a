using System.Collections.Generic;

namespace CommonPlugin
{
    /// <summary>
	/// Общий класс плагина
	/// </summary>
    public abstract class APlugin : IPlugin
    {
        #region Поля
        /// <summary>
        /// Объект освобождён?
        /// </summary>
        protected bool IsDisposed;
        #endregion
        #region Конструкторы, деструкторы
        /// <summary>
        /// Освобождение памяти
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// Финализатор
        /// </summary>
        ~APlugin()
        {
            Dispose(false);
        }
        /// <summary>
        /// Реализация освобождения памяти
        /// </summary>
        /// <param name="disposing">
        /// Освобождена память класса?
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            // The flag is set first, so a second call never disposes the same devices again.
            IsDisposed = true;

            // Devices is supplied by the subclass and may still be null, in which case there is
            // nothing to release.
            if (Devices != null)
                foreach (IDevice d in Devices)
                    d.Dispose();
        }
        #endregion
        #region Свойства
        /// <summary>
        /// Все подключённые устройства
        /// </summary>
        public abstract ICollection<IDevice> Devices { get; }
        #endregion
        #region События
        /// <summary>
        /// Прослушивание нового подключенного устройства
        /// </summary>
        public abstract event DeviceConnectedEventHandler DeviceConnected;
        /// <summary>
        /// Прослушивание отключенного устройства
        /// </summary>
        public abstract event DeviceDisconnectedEventHandler DeviceDisconnected;
       /// <summary>
       /// Прослушивание возникших ошибок
       /// </summary>
        public event ErrorOccuredEventHandler ErrorOccured;
        #endregion
        #region Методы
        /// <summary>
        /// Добавление устройства в список
        /// </summary>
        /// <param name="dev">Устройство</param>
        /// <returns>
        /// Флаг добавления устройства
        /// </returns>
        protected bool AddDevice(IDevice dev)
        {
            //проверка на исправная устройства или нет
            if (dev.IsValid)
            {
                // Only valid devices are stored; the Devices collection must accept Add, since a
                // read-only collection throws here.
                Devices.Add(dev);
                return true;
            }
            else
            {
                // An invalid device is released here, so a caller that gets false must not use it
                // afterwards.
                dev.Dispose();
                // With no subscribers the error is silently dropped.
                ErrorOccured?.Invoke(this, "Не удалось добавить устройство");
                return false;
            }
        }
        #endregion
    }
}
