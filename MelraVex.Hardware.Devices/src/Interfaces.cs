/*
 * Declares the public device contracts. Device types open a SylaRix over USB, network, a second
 * network form or a serial link. Modules hang off a device, and recorder and recording-manager
 * interfaces handle exams stored in device memory. Records are loaded through portion, sample,
 * impedance, progress and error callbacks. Stimulator, synchronisation and firmware-update
 * interfaces complete the set. Cap-prefixed properties expose device limits and supported
 * features, such as the year range, record count and template size. Obsolete members sit beside
 * replacements that use template objects and Action callbacks with a CancellationToken in place of
 * out parameters, tuples and AsyncCallback wrappers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Net;
using System.Threading;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Base;
using System.Timers;

namespace MelraVex.Hardware.Devices
{


    /// <summary>
    /// Base for every module a device exposes. InterfacePlus is typed as object, so a caller has to
    /// cast it to use any extra interface an implementation provides.
    /// </summary>
    public interface IModule
	{
        SylaRix OwnerDevice { get; }

        void DbgStatisticsText(StringBuilder sb);
		int Number { get; } // Номер модуля.
		ModuleDescription ModuleDescription { get; }

		IUpdateModule[] GetUpdate(); // Получить программируемые устройства данного модуля.
        object InterfacePlus { get; }
	}


	/// <summary>
	/// Adds power control. ModuleOn returns void, so its failures can only reach the caller through
	/// the asynchronous error callback.
	/// </summary>
	public interface IModuleOnOff : IModule
	{
		void ModuleOn(AsyncAction<DeviceErrorInfo> asyncErrorCallback); // Включить модуль.
		bool ModuleIsOn { get; }
		void ModuleOff(); // Выключить модуль.
	}


	public interface ISylaRixType
	{
		string DeviceTypeName { get; }
        SylaRixConnectionType DeviceConnectionType { get; }
	}

    /// <summary>
    /// Reads and sets the device clock. DateTimeGet returns a nullable value, so callers must
    /// handle null. IYearBound adds the minimum and maximum year properties.
    /// </summary>
    public interface IRecorderBase0 : IYearBound
    {
        DateTime? DateTimeGet();
        void DateTimeSet(DateTime dateTime);
    }

    /// <summary>
    /// Adds exam pause and resume, recording start and stop, deferred-start parameters and an abort
    /// handler to the clock interface. Cap properties tell whether the newer exam interface and
    /// deferred start are present.
    /// </summary>
    public interface IRecorderBase1 : IRecorderBase0, IYearBound
    {
        

        // Запись заблокирована от случайного удаления.
        bool IsMemoryWriteProtected { get; }


        // Есть Новый интерфейс для внеэкзаменационного мониторинга.
        bool CapNewInterface { get; }

        // Интерфейс для внеэкзаменационного мониторинга.
        bool ExamResume();
        /// <summary>
        /// Returns the same RecordingStopInformation type as RecordingStop, so pausing and stopping
        /// report in one shape.
        /// </summary>
        RecordingStopInformation ExamPause();
        CurrentExamState ExamGetState();

        // Параметры для создания отложенного экзамена.
        [Obsolete("Необходимо использовать DeferredRecordingStartParams2!")]
        Tuple<int, DateTime, bool> DeferredRecordingStartParams { get; set; } // Tuple<examNumber, examStartDateTime, examAutoStart>.
        /// <summary>
        /// Replacement for the tuple-based property above, holding its parameters in a dedicated
        /// type instead of unnamed tuple items.
        /// </summary>
        DeferredRecordingStartParams DeferredRecordingStartParams2 { get; set; }
        bool CapDeferredRecordingStart { get; }
        bool CapWorkRecoringManadgerDurringRecording { get; }


        // Начать запись медицинских данных под номером examNumber.
        void RecordingStart(int examNumber);

        // Прекратить запись медицинских данных под номером examNumber.
        RecordingStopInformation RecordingStop();

        // Получить состояние записи.
        RecordingInfo RecordingGetState();


        // Callback-функция или обработчик асинхронного события RecordingAtorStopped.
        // Предупреждает о прерывании записи. Например, переполнение памяти.
        [Obsolete("Необходимо использовать RecordingAbortedAsyncHandler!")]
        AsyncCallback<AsyncCallbackArgs> RecordingAbortedHandler { get; set; }
        /// <summary>
        /// Replacement for the obsolete RecordingAbortedHandler. It is assigned as a property
        /// rather than subscribed as an event.
        /// </summary>
        AsyncAction RecordingAbortedAsyncHandler { get; set; }
    }



    /// <summary>
    /// Manages exams held in device memory. It begins and ends the current exam, enumerates and
    /// deletes records, handles exam and common templates, reports memory statistics, and builds
    /// per-record wrappers through CreateRecordInterface. It also inherits an amplifier
    /// configuration factory.
    /// </summary>
    public interface IRecordingManager : IAmplifierConfigurationFactory, IYearBound
    {
        bool IsMemoryCard { get; }


        bool IsMemoryAvailable { get; }

        /// <summary>
        /// Both dates are optional and default to null, so a plain call passes only the exam
        /// number.
        /// </summary>
        void ExamBegin(int examNumber, DateTime? deferredStartDateTime = null, DateTime? autoStopDateTime = null);

        // Возвращает false в случае ошибки проверки баланса e/w флэш памяти.
        bool ExamEnd();

        CurrentExamInfo ExamGetInfo();

        // Установить текущий экзамен. По умолчанию текущим считается экзамен с максимально номером записи.
        void ExamSetCurrent(int? examNumber);


        // Максимальное число записей, которое может быть создано.
        int CapRecordMaxNumber { get; }

        // Максимальный размер полезной части шаблона.
        int CapTemplatePayloadMaxSize { get; }


        // Возвращает список записей в порядке возрастания номера записи.
        List<int> RecordingEnumerate();


        // Удалить запись. Возвращает false в случае ошибки проверки баланса e/e флэш памяти.
        bool RecordingDelete(int examNumber);

        // Удаляет все записи.
        void RecordingDeleteAll();


        // Создать новую запись. Возвращает номер записи.
        [Obsolete("Необходимо использовать метод ExamCreateNew!")]
        int RecordingCreateNew(IAmplifierMonitoringCfg cfg, byte[] payload);

        /// <summary>
        /// Replaces RecordingCreateNew: it takes a single ExamTemplate instead of a configuration
        /// plus a payload byte array, and returns the new record number as an int.
        /// </summary>
        int ExamCreateNew(ExamTemplate template);

        
        // Записать общий шаблон.
        [Obsolete("Необходимо использовать альтернативный вариант перегруженного метода!")]
        void CommonTemplateWrite(IAmplifierMonitoringCfg cfg, byte[] payload);
        /// <summary>
        /// Non-obsolete overload taking one ExamTemplate in place of the configuration and payload
        /// pair.
        /// </summary>
        void CommonTemplateWrite(ExamTemplate template);

        // Прочитать общий шаблон.
        [Obsolete("Необходимо использовать альтернативный вариант перегруженного метода!")]
        bool CommonTemplateRead(out IAmplifierMonitoringCfg cfg, out byte[] payload);
        /// <summary>
        /// Returns the template directly instead of a success flag with two out parameters.
        /// </summary>
        ExamTemplate CommonTemplateRead();

        // Удалить общий шаблон.
        bool CommonTemplateDelete();

        // Возвращает информацию о свободном и общем объеме памяти.
        void MemoryGetInfo(out ulong freeBytesCount, out ulong totalBytesCount);


        // Создать обвязку записи.
        IRecord CreateRecordInterface(int examNumber);
    }

    /// <summary>
    /// Wrapper for one stored record, obtained from IRecordingManager.CreateRecordInterface. It
    /// reads the record's template, computes its size and streams its content through callbacks.
    /// </summary>
    public interface IRecord
    {
        IRecordingManager RecordingManager { get; } // Ссылка на менеджер записей, создавший данный объект.
        int Number { get; } // Номер записи.

        [Obsolete("Необходимо использовать альтернативный вариант перегруженного метода!")]
        bool TemplateRead(out IAmplifierMonitoringCfg cfg, out byte[] payload);
        ExamTemplate TemplateRead();
        /// <summary>
        /// Returns a long, so sizes beyond the int range can be represented.
        /// </summary>
        long SizeCalculate();


        [Obsolete]
        bool Load(int updateBaseSamplesCount, object context, CancellationToken cancellationToken,

                    Action<RecordPortionBeginInfo> portionBeginCallback,
                    Action<RecordPortionEndInfo> portionEndCallback,

                    // samplesEventsCallback(MonitoringDateAsyncCallbackArgs).
                    AsyncCallback<MonitoringDateAsyncCallbackArgs> samplesEventsCallback,


                    Action<int> progressCallback,
                    Action<string> errorsCallback);



        /// <summary>
        /// Obsolete overload that adds an impedance callback to the one above.
        /// </summary>
        [Obsolete]
        bool Load(int updateBaseSamplesCount, object context, CancellationToken cancellationToken,
                
                    Action<RecordPortionBeginInfo> portionBeginCallback,
                    Action<RecordPortionEndInfo> portionEndCallback,

                    // samplesEventsCallback(MonitoringDateAsyncCallbackArgs).
                    AsyncCallback<MonitoringDateAsyncCallbackArgs> samplesEventsCallback,

                    // impedanceCallback(MonitoringImpedanceAsyncCallbackArgs).
                    AsyncCallback<MonitoringImpedanceAsyncCallbackArgs> impedanceCallback,


                    Action<int> progressCallback,
                    Action<string> errorsCallback);


        /// <summary>
        /// Current loading overload. Each data callback receives the cancellation token together
        /// with a typed data object instead of an AsyncCallback argument wrapper. The context
        /// parameter of the obsolete overloads is dropped.
        /// </summary>
        bool Load(int updateBaseSamplesCount, CancellationToken cancellationToken,

                    Action<RecordPortionBeginInfo> portionBeginCallback,
                    Action<RecordPortionEndInfo> portionEndCallback,

                    Action<CancellationToken, AmplifierMonitoringData> samplesEventsCallback,
                    Action<CancellationToken, MonitoringImpedanceData> impedanceCallback,

                    Action<int> progressCallback,
                    Action<string> errorsCallback);



        // Загрузить и обработать импеданс записанный в состояние мониторинга.
        [Obsolete("Необходимо использовать вариант метода с параметрами (CancellationToken cancellationToken, Action<CancellationToken, AmplifierImpedanceDataDateTime> dataCallback)!")]
        void LoadImpedance(CancellationToken cancellationToken, AsyncCallback<ImpedanceDataDateTimeAsyncCallbackArgs> dataCallback);
        /// <summary>
        /// Action-based replacement for the obsolete LoadImpedance, which passes the cancellation
        /// token to each data callback.
        /// </summary>
        void LoadImpedance(CancellationToken cancellationToken, Action<CancellationToken, AmplifierImpedanceDataDateTime> dataCallback);
    }

    /// <summary>
    /// Pairs each array with a separate count field: SamplesCount for ChannelsSamples and
    /// StimulsCount for Stimuls. MissingSamplesCount is a double rather than an integer.
    /// </summary>
    public struct SamplesStimulsDataEventArgs
    {
        public long SynchronizationNumber;
        public float[][] ChannelsSamples;
        public int SamplesCount;
        public StimulusInfo[] Stimuls;
        public int StimulsCount;

        public double MissingSamplesCount;
    }


    /// <summary>
    /// Uses the same buffer-plus-count pattern for three pairs: channel samples, sample events and
    /// events. ChannelsSamplesCount adds an int array of counts, and FirstSampleNumber is an
    /// unsigned 64-bit value.
    /// </summary>
    public struct SamplesEventsCallbackArgs
    {
        public long SynchronizationNumber;
        public float[][] ChannelsSamplesBuffers;
        public int SamplesCount;
        public SampleEventInfo[] SampleEventsBuffer;
        public int SampleEventsCount;
        public StimulusInfo[] EventsBuffer;
        public int EventsCount;

        public UInt64 FirstSampleNumber;
        public float[] FirstSampleState;

        public int[] ChannelsSamplesCount;
    }


    /// <summary>
    /// Minimal byte stream passed to ISerialSylaRixType.OpenDevice. Block reads and writes use a
    /// caller-supplied buffer, offset and count. It is IDisposable, so its holder is expected to
    /// dispose it.
    /// </summary>
    public interface ISerialIfc : IDisposable
    {
        bool ReadAvailable { get; }
        void ReadQueueClear();
        byte ReadByte();
        void Read(byte[] buffer, int offset, int count);
        void Write(byte[] buffer, int offset, int count);
    }

    /// <summary>
    /// GetSerialNumbers has two forms: one returns a new list and the other fills a list the caller
    /// passes in. OpenDevice then takes one of those serial numbers.
    /// </summary>
    public interface IUsbSylaRixType : ISylaRixType
    {
        List<string> GetSerialNumbers(); // Получить серийные номера для всех устройств (без предварительного открытия устройства).
        void GetSerialNumbers(List<string> serialNumberList);

        SylaRix OpenDevice(string deviceSerialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug = false);

        IUpdateDevices GetUpdateIfc(); // На время кризиса для устройств с контроллером в usb интерфейсе GetUpdateIfc переносим из IModule в ISylaRixType.

    }

    public interface IUpdateDevices
    {
        IUpdateDevice Open(string serialNumber);
    }


    /// <summary>
    /// Network device types open a device by serial number, device address and local address. The
    /// open can be synchronous or return a Task, and a cancellation token is accepted in both
    /// forms.
    /// </summary>
    public interface INetSylaRixType : ISylaRixType
    {
        Task<SylaRix> OpenAsync(string deviceSerialNumber, IPAddress deviceAddress, IPAddress localAddress, CancellationToken cancellationToken, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug = false);

        SylaRix Open(string deviceSerialNumber, IPAddress deviceAddress, IPAddress localAddress, CancellationToken cancellationToken, AsyncAction<DeviceErrorInfo> asyncErrorHandler , bool debug = false);
        
        UInt16 DeviceTypeId { get; }
        string DebugParseEnumDetail(ArraySegment<byte> data); // Тестирует полученные данные как ответ от EnumDevices и вид ответного пакета.
    }

    /// <summary>
    /// Opens from a single IPEndPoint instead of a serial number and address pair.
    /// </summary>
    public interface INet2SylaRixType : ISylaRixType // Неуниверсальный.
    {
        SylaRix OpenDevice(IPEndPoint ipEndPoint, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool isDebugOpen = false);
    }


    public interface ISerialSylaRixType : ISylaRixType
    {
        SylaRix OpenDevice(ISerialIfc serialIfc, string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool isDebugOpen = false);
    }

    [Obsolete]
    public interface ISylaRix : IDisposable
    {
        void Close();
        ISylaRixType DeviceTypeIfc { get; }
        IModulesList Modules { get; }
        string DebugStatisticsText { get; }

        MelraVex.Hardware.Devices.Controls.DebugBaseControl DebugCreateDebugControl();
    }


    /// <summary>
    /// Value reported by ISylaRixType.DeviceConnectionType. Its four members parallel the four open
    /// interfaces declared in this file.
    /// </summary>
    public enum SylaRixConnectionType
    {
        Usb,
        Network,
        Network2,
        Serial,
    }


    public interface IUpdateDscr
    {
        string Description { get; }
        string ActualVersion { get; }
    }
    /// <summary>
    /// Flash takes an int progress callback and a string message callback. GetCurrentState returns
    /// an Update.State.
    /// </summary>
    public interface IUpdateFunct
    {
        Update.State GetCurrentState();
        void Flash(Action<int> progressHandler, Action<string> msgHandler);
    }

    public interface IUpdateModules : IModule
    {
        /*
         * Под управляющей шиной контроллера находятся модули требующие обновления, но не поддерживающие 
         * общую для всех подобного типа модули процедуру обновления. Например, модули усилитель и стимулятор.
         * Этот интерфейс есть у контроллера, но он есть и у внешних модулей, требующих обновления.
         */
        IUpdateModule[] GetItems();
    }


    /// <summary>
    /// Year range properties shared by the recorder and recording-manager interfaces.
    /// </summary>
    public interface IYearBound
    {
        int CapDateTimeYearMin { get; }
        int CapDateTimeYearMax { get; }
    }

    /// <summary>
    /// The obsolete Save and Load take an array, an offset and a count. Their attribute text points
    /// to ArraySegment variants instead.
    /// </summary>
    public interface INonvolatileMemory : IModule, IMemory
    {
        [Obsolete("Необходмо использовать вариант с параметром типа ArraySegment.")]
        void Save(Int32 address, Byte[] buffer, Int32 offset, Int32 count);
        [Obsolete("Необходмо использовать вариант с параметром типа ArraySegment.")]
        void Load(Int32 address, Byte[] buffer, Int32 offset, Int32 count);
    }


    /// <summary>
    /// Unknown is member zero, so it is the default value of an unset RecordingStopCause.
    /// </summary>
    public enum RecordingStopCause
    {
        Unknown,
        Request,
        MemoryFull,
        Battery,
        Overflow,
        MemoryError,
        ContentError,
        HardwareMalfunction,
        AutoStop,
        DirFull,
    }


    public enum ImpedanceIndicationColor
    {
        None,
        Red,
        Yellow,
        Green
    }


    /// <summary>
    /// Successful is member zero, so it is the default value of an unset RecordPortionEndCause.
    /// </summary>
    public enum RecordPortionEndCause
    {
        Successful,
        MemoryFull,
        Battery,
        Malfunction,
        Unknown
    }




    public interface ISideSelectableStimulator
    {
        StimulationSideEnum StimulationSide { get; set; }
    }

    /// <summary>
    /// Off is member zero and so is the default state.
    /// </summary>
    public enum ModuleStateEnum { Off, On, Malfunction };

    public delegate void VoltageEventHandler(object sender, float value);

    /// <summary>
    /// Power-limit checks for single, train and double-pulse stimulation. Each receives the pulse
    /// parameters as doubles and returns a bool.
    /// </summary>
    public delegate bool StimulationCheckPowerLimitation(double Value, double Duration, double Period);
    public delegate bool StimulationCheckPowerLimitationTrain(double Value, double Duration, double Interval, double Count, double Period);
    public delegate bool StimulationCheckPowerLimitationDoublePulsed(double Value, double Duration, double AdditionalValue, double AdditionalDuration, double Interval, double Period);


    public enum StimulationSideEnum
    {
        Left,
        Right,
        Both
    }


    public enum PolarityEnum
    {
        Positive,
        Negative,
    }

    public enum PatternPointSizeEnum
    {
        Small,
        Middle,
        Big
    }

    /// <summary>
    /// Field sizes halve at each step from 64x48 to 4x3, all keeping a 4:3 aspect. The explicit
    /// zero makes _64x48 the default.
    /// </summary>
    public enum PatternTypeEnum
    { _64x48 = 0, _32x24, _16x12, _8x6, _4x3 }


    /// <summary>
    /// The count overload here puts the waiting flag first, while IStimulator below puts the count
    /// first and makes the flag optional.
    /// </summary>
    public interface IStimulationStartStop
    {
        void StimulationStart(bool isWaitingStimulation);
        void StimulationStart(bool isWaitingStimulation, int stimulusCount);
        void StimulationStop();
    }


    /// <summary>
    /// Stimulator module with power control, grouping and capability data. It exposes period and
    /// synchronous-delay settings, start and stop calls, and StimulationIsRun.
    /// </summary>
    public interface IStimulator : IModuleOnOff, IGrouping
    {
        String PowerLimit { get; }
        String ParamLimit { get; }

        StimulatorCapabilities Capabilities { get; }

        double StimulationPeriod { get; set; }

        double SynchronousDelay { get; set; }
        int SynchronousLineIndex { get; set; }


        void StimulationStart(bool waitingStimulation = false);
        void StimulationStart(int stimulsQuantity, bool waitingStimulation = false);
        void StimulationStop();

        bool StimulationIsRun { get; }
    }


    /// <summary>
    /// Per-side settings come in four variants, Mean and NoMean for each of Left and Right,
    /// covering duration, count, polarity, flip and value. Capabilities is redeclared here with a
    /// phono-specific type.
    /// </summary>
    public interface IPhonoStimulator : IAudioStimulator, ISideSelectableStimulator
    {
        PhonoStimulatorCapabilities Capabilities { get; }

        bool IsMeanLeft { get; set; }
        bool IsMeanRight { get; set; }

        double PulseDurationMeanLeft { get; set; }
        double PulseDurationNoMeanLeft { get; set; }

        double PulseDurationMeanRight { get; set; }
        double PulseDurationNoMeanRight { get; set; }

        int PulseCountMeanLeft { get; set; }
        int PulseCountNoMeanLeft { get; set; }

        int PulseCountMeanRight { get; set; }
        int PulseCountNoMeanRight { get; set; }

        bool PolarityMeanLeft { get; set; }
        bool PolarityNoMeanLeft { get; set; }
        bool PolarityMeanRight { get; set; }
        bool PolarityNoMeanRight { get; set; }

        bool FlipMeanLeft { get; set; }
        bool FlipNoMeanLeft { get; set; }
        bool FlipMeanRight { get; set; }
        bool FlipNoMeanRight { get; set; }

        double ValueMeanLeft { get; set; }
        double ValueNoMeanLeft { get; set; }
        double ValueMeanRight { get; set; }
        double ValueNoMeanRight { get; set; }
    }





    public interface ISynchroIn : IModule
    {
        bool InversePolarity { get; set; }
        bool Enable { get; set; }

        int CapStimuleIndex { get; }
        int CapSyncOutLineNumber { get; }
    }

    public interface IStateIndicatorEnabler
    {
        bool StateIndicationEnable { get; set; }
    }


    /// <summary>
    /// CapSupportedImpulseDurations and CapSupportedSyncLinesNumbers are read-only collections, so
    /// callers can inspect them but not change them.
    /// </summary>
    public interface ISynchroOut : IModule
    {
        bool InversePolarity { get; set; }
        int ImpulseDurationIndex { get; set; }
        bool Enable { get; set; }

        int SynchronousLineIndex { get; set; }


        ReadOnlyCollection<double> CapSupportedImpulseDurations { get; }
        ReadOnlyCollection<int> CapSupportedSyncLinesNumbers { get; }
    }

    /// <summary>
    /// Repeats IGrouping, which IStimulator already brings in, and adds the pattern field type and
    /// point size.
    /// </summary>
    public interface IPatternStimulator : IStimulator, IGrouping
    {
        PatternTypeEnum FieldType { get; set; }
        PatternPointSizeEnum PointSize { get; set; }
    }

    public interface IStorageRecordingManager : IRecordingManager
    {
        string RootPath { get; set; }
    }

    public interface IUsbFrameNumberPulser : IModule
    {
        /// <summary>
        /// previousNotCompleted is an out parameter, so every Pulse call assigns it.
        /// </summary>
        void Pulse(int frameNumber, out bool previousNotCompleted);

        double CapSofToPulseDelay { get; }

        int CapEventIndex { get; }
        int CapSyncOutLineNumber { get; }
    }
}
