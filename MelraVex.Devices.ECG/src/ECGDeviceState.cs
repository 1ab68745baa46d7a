using System;
using System.Runtime.Serialization;

using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Saved amplifier settings; fields marked Serialize are written and restored with the state,
    /// so renaming or removing one changes what older saved settings load into.
    /// </summary>
    [Serializable]
    public class ECGDeviceState : AmplifierState
    {
        /// <summary>
        /// Режим работа устройства
        /// </summary>
        [Serialize]
        public ECGDeviceMode Mode = ECGDeviceMode.Monitoring;
        /// <summary>
        /// Режим регистрации
        /// </summary>
        [Serialize]
        public ECGDeviceMonitoringMode MonitoringMode = ECGDeviceMonitoringMode.Unknown;
        /// <summary>
        /// Порт, через который ведётся общение с устройством
        /// </summary>
        [Serialize]
        public ECGDevicePort Port = ECGDevicePort.None;
        /// <summary>
        /// Имя последнего последовательного порта
        /// </summary>
        [Serialize]
        public string SerialPortName = "";
        /// <summary>
        /// Адрес устройства для Bluetooth
        /// </summary>
        [Serialize]
        public long BTAddress;
        /// <summary>
        /// Имя устройства для Bluetooth
        /// </summary>
        [Serialize]
        public string BTServerName;

        /// <summary>
        /// Starts empty rather than null so a fresh state can be read without a null check;
        /// GetChannelState will still throw for any index until the array is filled.
        /// </summary>
        [Serialize]
        public DeviceChannelState[] ChannelStates = new DeviceChannelState[0];

        /// <summary>
        /// Kept separately from ChannelStates.Length, so the two can disagree; callers should not
        /// index past ChannelStates.Length.
        /// </summary>
        [Serialize]
        public int ChannelsCount;

        public ECGDeviceState()
            : base()
        {
        }

        /// <summary>
        /// Deserialization constructor; without it, restoring the state through SerializationInfo
        /// would fail.
        /// </summary>
        protected ECGDeviceState(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override DeviceChannelState GetChannelState(int index)
        {
            // No bounds check: an index outside ChannelStates throws IndexOutOfRangeException.
            return ChannelStates[index];
        }

        public override int GetChannelsCount()
        {
            return ChannelsCount;
        }
    }
}
