using System;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Параметры канала устройства: частота дискретизации (Гц), частота среза ФНЧ (FilterHi, Гц),
    /// частота среза ФВЧ (FilterLo, Гц), входной диапазон (В), режекторный фильтр, тип кривой.
    /// </summary>
    [Serializable]
    public class DeviceChannelState
    {
        public DeviceChannelState()
        {
            Enabled = true;
        }

        public DeviceChannelState(float sampleFrequency, float filterHi, float filterLo, float inputRange, bool filterReEnabled,
            CurveType curveType, CurveSubType curveSubType, bool enabled = true)
        {
            SampleFrequency = sampleFrequency;
            FilterHi = filterHi;
            FilterLo = filterLo;
            InputRange = inputRange;
            FilterReEnabled = filterReEnabled;
            CurveType = curveType;
            CurveSubType = curveSubType;
            Enabled = enabled;
        }

        public float SampleFrequency { get; set; }

        public float FilterHi { get; set; }

        public float FilterLo { get; set; }

        public float InputRange { get; set; }

        public bool FilterReEnabled { get; set; }

        public CurveType CurveType { get; set; }

        public CurveSubType CurveSubType { get; set; }

        public bool Enabled { get; set; }
    }
}
