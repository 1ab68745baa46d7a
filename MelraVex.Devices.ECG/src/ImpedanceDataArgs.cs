using System;
using System.Collections.Generic;

namespace MelraVex.Devices
{
    /// <summary>
    /// Через данный класс передаются новые значения показателя сопративления
    /// </summary>
    public class ImpedanceDataArgs:EventArgs
    {
        /// <summary>
        /// Значения отведений
        /// </summary>
        public readonly List<ECGElectrode> Electrodes;
        /// <summary>
        /// Полученные данные
        /// </summary>
        public readonly List<float> Values;

        /// <summary>
        /// Конструктор класса передаваемых аргументов 
        /// </summary>
        /// <param name="electrodes"></param>
        /// <param name="values"></param>
        public ImpedanceDataArgs(List<ECGElectrode> electrodes, List<float> values)
        {
            // Stores the given lists themselves, so later changes to them by the sender are seen
            // by handlers; Electrodes and Values are expected to pair up by index.
            Electrodes = electrodes;
            Values = values;
        }
    }
}
