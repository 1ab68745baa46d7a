using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices
{
    /// <summary>
    /// A single amplifier channel; each selection index points into the matching Cap collection,
    /// RangeIndex into CapRanges and the pass band indices into the low and high frequency lists.
    /// </summary>
    public interface IChannel
    {
        /// <summary>
        /// Номер канала
        /// </summary>
        int Index { get; }
        
        /// <summary>
        /// Выбранный диапазон
        /// </summary>
        int RangeIndex { get; set; }

        /// <summary>
        /// Индекс текущей нижней частоты среза
        /// </summary>
        int PassBandLoFreqIndex { get; set; }

        /// <summary>
        /// Текущая верхняя частота среза
        /// </summary>
        int PassBandHiFreqIndex { get; set; }

        /// <summary>
        /// Нулевой канал
        /// </summary>
        bool IsNull { get; set; }
       
        /// <summary>
        /// Функция нулевого канала
        /// </summary>
        bool CapNull { get; }
        
        /// <summary>
        /// Доступные ампилитуды
        /// </summary>
        ReadOnlyCollection<float> CapRanges { get; }

         /// <summary>
         /// Доступные нижние частоты среза
         /// </summary>
         ReadOnlyCollection<float> CapPassBandLoFreqs { get; }

         /// <summary>
         /// Доступные верхние частоты среза
         /// </summary>
         ReadOnlyCollection<float> CapPassBandHiFreqs { get; }
    }

   
}
