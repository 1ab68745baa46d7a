namespace MelraVex.Hardware.Devices
{
    /// <summary>
    /// Identifiers of control panel keys, encoders, patient buttons and pedals. Unknown is pinned
    /// to zero, so a default or uninitialised value reads as an unknown item; every later member
    /// takes its number from its position, so inserting or reordering members shifts all following
    /// values and breaks any code or data that stores them as numbers. Add new members only at the
    /// end.
    /// </summary>
    public enum ControlPanelItemId
    {
        /// <summary>
        /// Неизвестный девайс.
        /// </summary>
        Unknown = 0,

        #region Фиксированные клавиши

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F1,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F2,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F3,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F4,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F5,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F6,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F7,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F8,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F9,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F10,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F11,

        /// <summary>
        /// Функциональная клавиша.
        /// </summary>
        F12,

        /// <summary>
        /// Выйти.
        /// </summary>
        Esc,

        /// <summary>
        /// Перейти на страницу двойного щелчка на энкодере.
        /// </summary>
        Tab,

        /// <summary>
        /// Импеданс.
        /// </summary>
        Impedance,

        #endregion

        #region Главное подменю

        /// <summary>
        /// ОК.
        /// </summary>
        Ok,

        /// <summary>
        /// Во внутренних подменю переход в главное подменю.
        /// В главном подменю переход в предыдущее подменю
        /// (Стим. / Освещ. / Насшлад. / Условия / Мониторинг / Микрофон / Кол. Сов).
        /// </summary>
        Previous,

        /// <summary>
        /// Во внутренних подменю переход в главное подменю.
        /// В главном подменю переход в следующее подменю
        /// (Стим. / Освещ. / Насшлад. / Условия / Мониторинг / Микрофон / Кол. Сов).
        /// </summary>
        Next,

        /// <summary>
        /// Условия.
        /// </summary>
        Monitoring,

        /// <summary>
        /// Пауза.
        /// </summary>
        Pause,

        /// <summary>
        /// Удалить кривую.
        /// </summary>
        DeleteCurve,

        /// <summary>
        /// Усреднение.
        /// </summary>
        Averaging,

        /// <summary>
        /// Одиночная регистрация.
        /// </summary>
        SingleAcquisition,

        /// <summary>
        /// Ритмическая регистрация.
        /// </summary>
        RhythmicAcquisition,

        /// <summary>
        /// Сторона подачи стимулов.
        /// </summary>
        Side,

        /// <summary>
        /// Масштаб по X -.
        /// </summary>
        ScaleXDecrease,

        /// <summary>
        /// Масштаб по X +.
        /// </summary>
        ScaleXIncrease,

        /// <summary>
        /// Масштаб по Y +.
        /// </summary>
        ScaleYIncrease,

        /// <summary>
        /// Масштаб по Y -.
        /// </summary>
        ScaleYDecrease,

        /// <summary>
        /// Шкала (Лин / Лог / По странствиями / Ручная).
        /// </summary>
        Scale,

        /// <summary>
        /// Длительность.
        /// </summary>
        Duration,

        /// <summary>
        /// Амплитуда.
        /// </summary>
        Amplitude,

        /// <summary>
        /// Маркер.
        /// </summary>
        Marker,

        /// <summary>
        /// Кривая (1-5).
        /// </summary>
        Curve,

        /// <summary>
        /// Громкость.
        /// </summary>
        Volume,

        #endregion

        #region Подменю стимуляции

        /// <summary>
        /// Длительность стимуляции +.
        /// </summary>
        DurationIncrease,

        /// <summary>
        /// Длительность стимуляции -.
        /// </summary>
        DurationDecrease,

        /// <summary>
        /// Амплитуда стимуляции +.
        /// </summary>
        AmplitudeIncrease,

        /// <summary>
        /// Амплитуда стимуляции -.
        /// </summary>
        AmplitudeDecrease,

        #endregion

        #region Подменю выбор маркера

        /// <summary>
        /// Маркер +.
        /// </summary>
        MarkerIncrease,

        /// <summary>
        /// Маркер -.
        /// </summary>
        MarkerDecrease,

        #endregion

        #region Подменю выбор кривой

        /// <summary>
        /// Кривая +.
        /// </summary>
        CurveIncrease,

        /// <summary>
        /// Кривая -.
        /// </summary>
        CurveDecrease,

        #endregion

        #region Подменю выбор громкости

        /// <summary>
        /// Громкость +.
        /// </summary>
        VolumeIncrease,

        /// <summary>
        /// Громкость -.
        /// </summary>
        VolumeDecrease,

        #endregion

        #region Кнопки пациента

        /// <summary>
        /// Проверка подключения кнопок пациента.
        /// </summary>
        PatientButtonsConnection,

        /// <summary>
        /// Кнопка пациента 1.
        /// </summary>
        PatientButton1,

        /// <summary>
        /// Кнопка пациента 2.
        /// </summary>
        PatientButton2,

        /// <summary>
        /// Кнопка пациента 3.
        /// </summary>
        PatientButton3,

        #endregion

        #region Педали

        /// <summary>
        /// Проверка подключения педалей.
        /// </summary>
        PedalsConnection,

        /// <summary>
        /// Педаль 1.
        /// </summary>
        Pedal1,

        /// <summary>
        /// Педаль 2.
        /// </summary>
        Pedal2,

        /// <summary>
        /// Педаль 3.
        /// </summary>
        Pedal3

        #endregion
    }
}
