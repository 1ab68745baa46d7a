using System;

namespace CommonPlugin
{
    /// <summary>
    /// Общее устройство
    /// </summary>
    public abstract class ADevice : IDevice
    {
        #region Готовые поля
        /// <summary>
        /// Тип устройства
        /// </summary>
        public DeviceType Type { get; protected set; }
        /// <summary>
        /// Правильно инициализированное устройство?
        /// </summary>
        public bool IsValid { get; protected set; }
        /// <summary>
        /// Метод рассчета R-R
        /// </summary>
        protected RRCalculator RrCalc;
        /// <summary>
        /// Для расчета исследования целиком
        /// </summary>
        protected Research TotalResearch;
        /// <summary>
        /// Флаг данного экземпляра
        /// </summary>
        protected bool IsDisposed;
        /// <summary>
        /// Коэффициент перевода периода в пульс
        /// </summary>
        protected const double PeriodToFrequency = 60000;
        #endregion
        #region Готовые свойства
        /// <summary>
        /// Начато исследование?
        /// </summary>
        public bool IsResearchOngoing 
        {
            get
            {
                // No session has been created yet, so nothing can be running.
                if (TotalResearch == null)
                    return false;

                // A session that is still being prepared counts as running, so only the remaining
                // statuses report it as not ongoing.
                return TotalResearch.Status == ResearchStatus.InProgress 
                    || TotalResearch.Status == ResearchStatus.NotReady;
            }
        }
        #endregion

        #region Конструкторы и деструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="type">Тип устройства</param>
        protected ADevice(DeviceType type)
        {
            Type = type;
            IsDisposed = false;
            // Each device instance gets its own R-R calculator and never shares it with other
            // devices.
            RrCalc = new RRCalculator();
        }

        /// <summary>
        /// Финализатор
        /// </summary>
        ~ADevice()
        {
            // The finalizer passes false, but the base cleanup below still requests cancellation
            // of the session.
            Dispose(false);
        }
        #endregion
        #region Абстрактные поля и свойства
        /// <summary>
        /// Серийный номер устройства
        /// </summary>
        public abstract string SerialNumber { get; }
        /// <summary>
        /// ID устройства. Получение возможно лишь при исследовании
        /// </summary>
        public abstract string DeviceID { get; }
        #endregion
        #region Абстрактные методы управления
        /// <summary>
        /// Отмена исследования
        /// </summary>
        public abstract void CancelResearchAsync();

        /// <summary>
        /// Запуск исследования
        /// </summary>
        /// <param name="duration">Длительность исследования</param>
        public abstract void StartResearchAsync(int duration);
        #endregion
        #region Абстрактные методы действий
        /// <summary>
        /// Остановка устройства на данном этапе
        /// </summary>
        protected abstract void StopDevice();
        #endregion
        #region Виртуальные методы освобождения памяти и событие прогресса
        /// <summary>
        /// Подключение и обновление данных кардиодатчика
        /// </summary>
        public virtual event ResearchProgressChangedHandler ResearchProgressChanged;

        /// <summary>
        /// Освобождение памяти
        /// </summary>
        /// <param name="disposing">Разрешено?</param>
        protected virtual void Dispose(bool disposing)
        {
            if (IsDisposed)
                return;

            // The flag is set before cancelling, so a repeated or re-entrant Dispose call returns
            // at once instead of cancelling twice.
            IsDisposed = true;
            CancelResearchAsync();
        }
        #endregion
        #region Готовые публичные методы
        /// <summary>
        /// Освобождение памяти для общего интерфейса
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer is skipped, so cleanup runs only on this path.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Получение последнего проведённого исследования
        /// </summary>
        /// <returns>
        /// Объект IResearch
        /// </returns>
        public IResearch GetLastResearch()
        {
            return TotalResearch?.GetCopy();
        }
        #endregion
    }
}
