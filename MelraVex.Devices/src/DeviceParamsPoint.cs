/*
 * A curve point of type DEVICE_PARAMS that records, at a given time, a snapshot of a device state
 * together with transducer, delay, rejection and SPL settings. Each constructor clones the state
 * it is given, so later changes to the live device state do not alter the stored point. Clone
 * deep-copies the state once more, so a copied point does not share its state with the original.
 */
using System;
using MelraVex.Common;
using System.Runtime.Serialization;

namespace MelraVex.Devices
{
    /// <summary>
    /// Точка, хранящая состояние параметров устройства
    /// </summary>
    [Serializable]
    public class DeviceParamsPoint : CurvePoint
    {
        [Serialize]
        public SylaRixState DeviceState;
        [Serialize]
        public bool NewCalibrationSystem = false;

        [Serialize]
        public String TransducerName = String.Empty;

        [Serialize]
        public TransducerType ActualTransducerType = TransducerType.Headphones;

        [Serialize]
        public float TransducerDelay = 0f;

        [Serialize]
        public bool UseRejection = false;

        /// <summary>
        /// NaN marks a threshold that was never supplied.
        /// </summary>
        [Serialize]
        public float RejectionThreshold = Single.NaN;

        /// <summary>
        /// NaN marks an SPL amplitude that was never supplied.
        /// </summary>
        [Serialize]
        public float AmplitudeSPL = Single.NaN;

        protected DeviceParamsPoint(SerializationInfo info, StreamingContext context) : base(info, context) {}

        public DeviceParamsPoint(double time, SylaRixState deviceState)
            : base(CurvePointType.DEVICE_PARAMS, time)
        {
            // The state is cloned, so deviceState must not be null.
            DeviceState = (SylaRixState)deviceState.Clone();
        }

        public DeviceParamsPoint(double time, SylaRixState deviceState, bool ncs, string name, TransducerType type, float delay = 0f) : base(CurvePointType.DEVICE_PARAMS, time)
        {
            DeviceState = (SylaRixState)deviceState.Clone();
            NewCalibrationSystem = ncs;
            TransducerName = name;
            ActualTransducerType = type;
            TransducerDelay = delay;
        }

        /// <summary>
        /// The fullest overload; the rejection and SPL parameters default to off and NaN, matching
        /// the field defaults.
        /// </summary>
        public DeviceParamsPoint(double time, SylaRixState deviceState, 
                                bool ncs, 
                                string name, 
                                TransducerType type, 
                                float delay = 0f, 
                                bool pUseRejection = false, 
                                float pRejectionThreshold = Single.NaN, 
                                float intSPL = Single.NaN) : base (CurvePointType.DEVICE_PARAMS, time)
        {
            DeviceState = (SylaRixState)deviceState.Clone();
            NewCalibrationSystem = ncs;
            TransducerName = name;
            ActualTransducerType = type;
            TransducerDelay = delay;
            UseRejection = pUseRejection;
            RejectionThreshold = pRejectionThreshold;
            AmplitudeSPL = intSPL;
        }

        /// <summary>
        /// Always returns the same resource string, whatever the point's fields hold.
        /// </summary>
        public override string ToString()
        {
        	return Properties.Resources.str_DeviceParamsPoint;
        }

        public override object Clone()
        {
            DeviceParamsPoint res = (DeviceParamsPoint)base.Clone();
            // Cloning the state here gives the copy a state object of its own.
            res.DeviceState = (SylaRixState)res.DeviceState.Clone();
            res.NewCalibrationSystem = NewCalibrationSystem;
            res.TransducerName = TransducerName;
            res.ActualTransducerType = ActualTransducerType;
            res.TransducerDelay = TransducerDelay;
            res.RejectionThreshold = RejectionThreshold;
            res.UseRejection = UseRejection;
            return res;
        }
    }
}
