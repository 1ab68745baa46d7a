using MelraVex.Common;
using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Event data that carries one record description together with a count of records.
    /// </summary>
    public class PositionSensorRecordInfoArgs : EventArgs
    {
        public int RecordCount;
        public PositionSensorRecordInfo RecordInfo;
    }

    public class PositionSensorRecordLoadingArgs : EventArgs
    {
        public PositionSensorRecordLoadingStatus Status;
        /// <summary>
        /// Процент выполнения процесса загрузки
        /// </summary>
        public float PercentDone;
        public float[][] Data;
        public CurvePoints Points;
    }

    /// <summary>
    /// Immutable description of one record stored on the device. The getters have no setters, but
    /// the arrays passed in are kept as given, so changes the caller makes to them later show
    /// through here.
    /// </summary>
    public class PositionSensorRecordInfo
    {
        public PositionSensorRecordInfo(string name
                                        , DateTime date
                                        , Guid id
                                        , int index
                                        , int sectorCount
                                        , TimeSpan duration
                                        , CurveType[] channelTypes
                                        , CurveSubType[] channelSubtypes
                                        , int[] channelFrequencies
                                        )
        {
            Name = name;
            Date = date;
            Id = id;
            Index = index;
            SectorCount = sectorCount;
            Duration = duration;
            // ChannelCount is derived from this array, so a null channelTypes makes ChannelCount
            // throw. The subtype and frequency arrays are not checked against its length.
            ChannelTypes = channelTypes;
            ChannelSubtypes = channelSubtypes;
            ChannelFrequencies = channelFrequencies;
        }

        /// <summary>
        /// Имя файла на носителе
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Дата записи
        /// </summary>
        public DateTime Date { get; }

        /// <summary>
        /// GUID записи
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Индекс записи
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Количество секторов в записи
        /// </summary>
        public int SectorCount { get; }

        /// <summary>
        /// Продолжительность записи
        /// </summary>
        public TimeSpan Duration { get; }

        /// <summary>
        /// Количество каналов
        /// </summary>
        public int ChannelCount => ChannelTypes.Length;

        /// <summary>
        /// Типы каналов 
        /// </summary>
        public CurveType[] ChannelTypes { get; }

        /// <summary>
        /// Подтипы каналов 
        /// </summary>
        public CurveSubType[] ChannelSubtypes { get; }

        /// <summary>
        /// Массив чистот дискретизаций каналов
        /// </summary>
        public int[] ChannelFrequencies { get; }

        /// <summary>
        /// Leaves out Name, Index and the channel data, so two records with the same date, GUID and
        /// duration print identically.
        /// </summary>
        public override string ToString() => $"Date: {Date}; Guid: {Id}; Duration: {Duration}";
    }
}
