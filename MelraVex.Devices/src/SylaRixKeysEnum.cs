namespace MelraVex.Devices
{ 
    /// <summary>
    /// Список клавиш
    /// </summary>
    public enum SylaRixKeysEnum
    {
        /// <summary>
        /// Неизвестная клавиша
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Кнопка пэда 1
        /// </summary>
        Pad1 = 100,
        /// <summary>
        /// Кнопка пэда 2
        /// </summary>
        Pad2 = 101,
        /// <summary>
        /// Кнопка пэда 3
        /// </summary>
        Pad3 = 102,
        /// <summary>
        /// Кнопка 1, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ <br/>
        /// приборы серии HP (AXONE) <br/>
        /// </summary>
        PatientButton1 = 200,
        /// <summary>
        /// Кнопка 2, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// </summary>
        PatientButton2 = 201,
        /// <summary>
        /// Кнопка 3, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// </summary>
        PatientButton3 = 202,
        /// <summary>
        /// Ручка 1, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// Установка порогового уровня ЭМГ <br/>
        /// </summary>
        NCoderCurve = 400,
        /// <summary>
        /// Ручка 2, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// Маркер(бегунок) <br/>
        /// </summary>
        NCoderMarker = 401,
        /// <summary>
        /// Ручка 3, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// Амплитуда <br/>
        /// </summary>
        NCoderAmplitude = 402,
        /// <summary>
        /// Ручка 4, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// Длительность <br/>
        /// </summary>
        NCoderSweep = 403,
        /// <summary>
        /// Ручка 5, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// Объём <br/>
        /// </summary>
        NCoderSensitivity = 404,
        /// <summary>
        /// Ручка 6, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// приборы серии HP (AXONE) <br/>
        /// Длительность стимула (NeuroMEP 4) <br/>
        /// </summary>
        NcoderDuration = 405,
        /// <summary>
        /// Ручка 7, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// Объём (NeuroMEP 4)<br/>
        /// </summary>
        NcoderVolume = 406,
        /// <summary>
        /// Ручка 8, ИЗМЕРИТЕЛИ ВЫЗВАННЫХ ПОТЕНЦИАЛОВ<br/>
        /// Установка интервала или частоты стимуляции  (NeuroMEP 4)<br/>
        /// </summary>
        NCoderInterval = 407,

        /// <summary>
        /// Кнопка F1 (все PC-совместимые виды НР)
        /// </summary>
        F1 = 500,
        /// <summary>
        /// Кнопка F2 (все PC-совместимые виды НР) <br/>
        /// exam - загрузить файл исследования (открыть конкретный файл) <br/>
        /// </summary>
        F2 = 501,
        /// <summary>
        /// Кнопка F3 (все PC-совместимые виды НР) <br/>
        /// start - измерить (выполнить однократное измерение) <br/>
        /// </summary>
        F3 = 502,
        /// <summary>
        /// Кнопка F4 (все PC-совместимые виды НР) <br/>
        /// test - процедура самотестирования <br/>
        ///    Эту кнопку необходимо зарезервировать для обращения к процедуре самотестирования.
        /// </summary>
        F4 = 503,
        /// <summary>
        /// Кнопка F5 (все PC-совместимые виды НР)
        /// </summary>
        F5 = 504,
        /// <summary>
        /// Кнопка F6 (все PC-совместимые виды НР)
        /// </summary>
        F6 = 505,
        /// <summary>
        /// Кнопка F7 (все PC-совместимые виды НР) alt - отмена, ошибка, нет <br/>
        /// Кнопка "шаг назад" или "отказ" на ПС.
        /// </summary>
        F7 = 506,
        /// <summary>
        /// Кнопка F8 (все PC-совместимые виды НР) 
        /// menu - полноэкранное главное меню <br/>
        /// Кнопка меню программ (для возврата в меню системных программ) на ПС.
        /// </summary>
        F8 = 507,
        /// <summary>
        /// Кнопка F9 (все PC-совместимые виды НР) rmenu - open report menu <br/>
        /// Редактирование данных пациента на ПС.
        /// </summary>
        F9 = 508,
        /// <summary>
        /// Кнопка F10 (все PC-совместимые виды НР)
        /// 
        /// Кнопка сброса параметров, что соответствует клавишам End в программе НейроКонсультантЭМГ и Home в программе НейроКонсультантВП. При этом устанавливаются значения параметров, принятые по умолчанию для данного меню.
        /// </summary>
        F10 = 509,
        /// <summary>
        /// F11 and F12 continue the 500 block, so Fn maps to 499 plus n.
        /// </summary>
        F11 = 510,
        F12 = 511,
        /// <summary>
        /// Кнопка Escape (APDM, PD4 PNP, NeuroMEP 4)<br/>
        /// Кнопка отмены и возврата к предыдущему состоянию на ПС.
        /// </summary>
        Escape = 600,
        /// <summary>
        /// Кнопка Enter (APDM, PD4 PNP, NeuroMEP 4)<br/>
        /// Кнопка подтверждения на ПС.
        /// </summary>
        Ok = 601,
        /// <summary>
        /// Кнопка стрелка влево (APDM, PD4 PNP, NeuroMEP 4) <br/>
        /// Кнопка перехода в преыдущее поле на ПС.
        /// </summary>
        Previous = 602,
        /// <summary>
        /// Кнопка стрелка вправо (APDM, PD4 PNP, NeuroMEP 4) <br/>
        /// Кнопка перехода в следующее поле на ПС.
        /// </summary>
        Next = 603,
        /// <summary>
        /// Кнопка H (APDM, PD4 PNP, NeuroMEP 4) <br/>
        /// Кнопка закрытия текущего диалога на ПС.
        /// </summary>
        Window = 604,
        /// <summary>
        /// Кнопка Delete (APDM, PD4 PNP, NeuroMEP 4) <br/>
        /// Кнопка стирания данных на ПС.
        /// </summary>
        TestDelete = 605,
        /// <summary>
        /// Кнопка V (APDM, PD4 PNP, NeuroMEP 4)
        /// </summary>
        Monitoring = 606,
        /// <summary>
        /// Кнопка P (приборы серии HP (AXONE), PD2 PS, PD4 PNP, NeuroMEP 4) <br/>
        /// halt - остановить (остановить ВП и стимуляцию) <br/>
        /// "p" - включить/выключить паузу <br/>
        /// Кнопка отключения и включения стимуляции на ПС.
        /// </summary>
        Pause = 607,
        /// <summary>
        /// Кнопка I (APDM, PD4 PNP) <br/>
        /// </summary>
        SensitivityIncrement = 608,
        /// <summary>
        /// Кнопка J (APDM, PD4 PNP, NeuroMEP 4) <br/>
        /// Кнопка начала и окончания проверки импеданса электродов на ПС.
        /// </summary>
        Impedance = 609,
        /// <summary>
        /// Кнопка K (APDM, PD4 PNP) <br/>
        /// command - командная строка (передача прибору команды)
        /// </summary>
        Averaging = 610,
        /// <summary>
        /// 611 and 618 are unused in this block.
        /// </summary>
        NextCurve = 612,
        SensitivityDecrement = 613,
        ManualAutoInc = 614,
        Epoch = 615,
        RegistrationParameters = 616,
        Amplifier = 617,
        /// <summary>
        /// Kнопка сохранения на ПС.
        /// </summary>
        Save = 619,
        /// <summary>
        /// Кнопка новый текущий контакт на ПС.<br/>
        /// Ручка переключения "Левое/правое" на PD4 НР и Внешний стимулятор.
        /// </summary>
        NewCheckup = 620,
        /// <summary>
        /// Кнопка X<br/>
        /// Кнопка открытия текущего контакта на ПС.
        /// </summary>
        OpenCheckup = 621,
        /// <summary>
        /// Кнопка Z<br/>
        /// Кнопка закрытия текущего контакта на ПС.
        /// </summary>
        CloseCheckup = 622,

        /// <summary>
        /// Кнопка левая квадратная скоба, без контроллера.
        /// </summary>
        SweepIncrement = 624,
        /// <summary>
        /// Кнопка правая квадратная скоба, без контроллера.
        /// </summary>
        SweepDecrement = 625,
        /// <summary>
        /// The 700 block holds test-list commands.
        /// </summary>
        TestNew = 700,
        TestSave = 701,
        TestList = 702,
        /// <summary>
        /// Кнопка однократной регистрации на ПС.<br/>
        /// Кнопка однократной регистрации на Внешнем стимуляторе.
        /// </summary>
        SingleAcquisition = 1002,
        /// <summary>
        /// Кнопка ручки длительности вверх, без контроллера.
        /// </summary>
        StimulusDurationUp = 1003,
        /// <summary>
        /// Кнопка ручки длительности вниз, без контроллера.
        /// </summary>
        StimulusDurationDown = 1004,
        /// <summary>
        /// Кнопка Tab
        /// </summary>
        Tab = 1005,
        /// <summary>
        /// Кнопка ритмической регистрации на ПС.<br/>
        /// Кнопка ритмической регистрации на Внешнем стимуляторе.
        /// </summary>
        RhythmicAcquisition = 1006,
        /// <summary>
        /// Кнопка удаления активной записи на Внешнем стимуляторе.
        /// </summary>
        DeleteCurve = 1007,
        /// <summary>
        /// Кнопка подключения стимуляторов, принудительная проверка подключения на Внешнем стимуляторе.
        /// </summary>
        ForkStimulatorConnected = 1100,
        /// <summary>
        /// Paired with ForkStimulatorConnected as 1100 and 1101.
        /// </summary>
        ForkStimulatorDisconnected = 1101,
        /// <summary>
        /// Кнопка переключения полярности на ПС.<br/>
        /// Кнопка переключения полярности на Внешнем стимуляторе.
        /// </summary>
        FlipPolarity = 1102,
        
        /// <summary>
        /// Кнопка включения/выключения стимуляции на Внешнем стимуляторе.
        /// </summary>
        NeuroMSFixationButton = 2,
        /// <summary>
        /// Кнопка увеличения амплитуды второго стимула на Внешнем стимуляторе.
        /// </summary>
        NCoderAmplitudeSecondStimul = 407,
        /// <summary>
        /// Кнопка остановки стимуляции на Внешнем стимуляторе.
        /// </summary>
        StopStimulation = 408,
        /// <summary>
        /// Кнопка переключения полярности второго стимула на Внешнем стимуляторе.
        /// </summary>
        FlipPolaritySecondStimul = 1103,

        /// <summary>
        /// Нажата клавиша SA в Fork на Внешнем стимуляторе.
        /// </summary>
        ForkSingleAcquisition = 1104,
        /// <summary>
        /// Нажата клавиша RA в Fork на Внешнем стимуляторе.
        /// </summary>
        ForkRhythmicAcquisition = 1105,

        /// <summary>
        /// Клавиша нажата, но нет связи. На ПС.
        /// </summary>
        Connected = 1106,
        /// <summary>
        /// Paired with Connected as 1106 and 1107; the key press is reported through this enum, not
        /// a separate event.
        /// </summary>
        DisConnected = 1107,

        /// <summary>
        /// Кнопка выбора стороны на текущем контакте
        /// </summary>
        SideSelection = 1200,
        /// <summary>
        /// Кнопка микрофона
        /// </summary>
        Microphone = 1201,
        /// <summary>
        /// Кнопка заключение
        /// </summary>
        Conclusion = 1202,
        /// <summary>
        /// Кнопка отчёта
        /// </summary>
        Report = 1203,
        /// <summary>
        /// Кнопка печати
        /// </summary>
        Print = 1204,

        /// <summary>
        /// Digits D0 to D9 map to 1300 plus the digit, so D7 is 1307.
        /// </summary>
        D0 = 1300,
        D1 = 1301,
        D2 = 1302,
        D3 = 1303,
        D4 = 1304,
        D5 = 1305,
        D6 = 1306,
        D7 = 1307,
        D8 = 1308,
        D9 = 1309,
        /// <summary>
        /// Whether this is a point or a comma depends on the system number format.
        /// </summary>
        DigitSeparator = 1310,//Точка или запятая, зависит от системы счисления
        Minus = 1311,
        Backspace = 1312,

        /// <summary>
        /// The curve view block starts at 800 and skips 801 to 804.
        /// </summary>
        CurvesViewOddEven = 800,
        CurvesViewFiltered = 805,
        CurvesViewAnalysis = 806,
        CurvesViewAnalysisWindow = 807,
        CurvesViewEvenly = 808,
        CurvesViewOverlapping = 809,
        CurvesViewCombine = 810,
        CurvesViewInterval = 811,
        CurvesViewViewing = 812,

        /// <summary>
        /// The marker block runs from 900 to 909 with no gaps.
        /// </summary>
        MarkersFixation = 900,
        MarkersEarlyRelated = 901,
        MarkersNewComponentPlus = 902,
        MarkersNewComponentMinus = 903,
        MarkersEnter = 904,
        MarkersReset = 905,
        MarkersHome = 906,
        MarkersEnd = 907,
        MarkersPlus = 908,
        MarkersMinus = 909
    }
}
