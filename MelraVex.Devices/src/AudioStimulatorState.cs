/*
 * Holds the serializable settings of an audio stimulator: frequency, duration, amplitude, stimulus
 * type and side, transducers and the level conversion scale. Amplitude is capped by MaxAmplitude
 * on both read and write, and lowering MaxAmplitude pulls a stored amplitude down, raising a
 * change notification for each property that changed. The Actual* properties decide which
 * transducer and calibration file apply: a calibration record found by CalibrationFileGuid wins,
 * then the UseDefaultTransducerType flag, then the stored field. Static helpers map transducer
 * types to list indexes, and map transducer and headphone types to localized names from the
 * resource table, falling back to the enum name.
 */
using System;
using System.Text;
using MelraVex.Common;
using System.Runtime.Serialization;
using System.Resources;

namespace MelraVex.Devices
{
    /// <summary>
    /// Scales between which an audio level can be converted; Unknown is 0, so it is also the value
    /// of any field of this type that is never set.
    /// </summary>
    public enum AudioConvertingScalesEnum
    {
        Unknown = 0,
        dB_HL_SPL,                              // dB HL <--> dB SPL
        dB_HL_SL,       // обычный dB HL <--> дБ SL: HL + 235 = SL | конвертор устройства (если есть)               
        dB_nHL_SL,                              // dB n*HL <--> дБ SL: HL + 220 = SL | конвертор исполнительной программы (пока нигде не используется, но вдруг) | ny
        dB_SL_PERCENT,  // уровень дБ SeHL/PB: 140 к 100% | конвертор исполнительной программы | ny
        dB_nHL_nSL,                             // диапазоны 140 дБ nHL / 135 дБ nSL
        dB_SL_SPCH_RU,  // речь: дБ SL <--> SPCH %
    }

    /// <summary>
    /// Состояние слухового стимулятора
    /// </summary>
    [Serializable]
    public class AudioStimulatorState : StimulatorState
    {
        [Serialize]
        public float Frequency;

        [Serialize]
        public float StimulusDuration;

        /// <summary>
        /// Backing field for Amplitude; both setters keep it at or below the ceiling, and the
        /// getter caps it once more on every read.
        /// </summary>
        private float amplitude;

        [Serialize]
        public AudioStimulusType StimulusType;

        [Serialize]
        public float StimulusTone;

        [Serialize]
        public StimulusSide StimulusSide;

        [Serialize]
        public TransducerType TransducerType = TransducerType.Headphones;

        [Serialize]
        public TransducerType MaskingTransducerType = TransducerType.Headphones;

        [Serialize]
        public bool UseDefaultTransducerType = true;

        /// <summary>
        /// Default ceiling of 140, in the units given by AmplitudeUnits.
        /// </summary>
        [Serialize]
        protected float maxAmplitude = 140f;

        /// <summary>
        /// Writing this public field directly does not raise AudioConvertingScaleChanged; only the
        /// AudioConvertingScale setter does.
        /// </summary>
        public AudioConvertingScalesEnum audioConvertingScale = AudioConvertingScalesEnum.Unknown;

        /// <summary>
        /// Guid.Empty means no explicit calibration file, so the Actual* properties fall back to
        /// type defaults.
        /// </summary>
        public Guid CalibrationFileGuid = Guid.Empty;

        protected AudioStimulatorState(SerializationInfo info, StreamingContext context) : base(info, context) {}

        public AudioStimulatorState()
        {
        }

        [Serialize]
        public float Amplitude
        {
            get
            {
                if (amplitude > MaxAmplitude)
                    return MaxAmplitude;
                return amplitude;
            }
            // Caps the value before comparing it, e.g. with MaxAmplitude 140, setting 150 stores
            // 140 and notifies only if the old value was not already 140.
            set
            {
                float newValue = value;
                if (newValue > MaxAmplitude)
                    newValue = MaxAmplitude;
                if (newValue != amplitude)
                {
                    amplitude = newValue;
                    OnPropertyChanged("Amplitude");
                }
            }
        }

        public virtual float MaxAmplitude
        {
            get { return maxAmplitude; }
            // Lowering the ceiling below the current amplitude also lowers the amplitude, e.g.
            // amplitude 120 and new maximum 100 gives amplitude 100 with two notifications;
            // raising the ceiling back later does not restore 120.
            set
            {
                if (value != maxAmplitude)
                {
                    maxAmplitude = value;
                    OnPropertyChanged("MaxAmplitude");
                    if (amplitude > maxAmplitude)
                    {
                        amplitude = maxAmplitude;
                        OnPropertyChanged("Amplitude");
                    }
                }
            }
        }

        /// <summary>
        /// Always dB here; derived states may override it.
        /// </summary>
        public virtual CurveUnits AmplitudeUnits
        {
            get { return CurveUnits.dB; }
        }

        [Serialize]
        public AudioConvertingScalesEnum AudioConvertingScale
        {
            get { return audioConvertingScale; }
            set
            {
                // The event fires only when the value actually changes.
                if (audioConvertingScale != value)
                {
                    audioConvertingScale = value;
                    if (AudioConvertingScaleChanged != null)
                        AudioConvertingScaleChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler AudioConvertingScaleChanged;

        public override bool IsEqual(SylaRixState state)
        {
            if (!base.IsEqual(state))
                return false;
            AudioStimulatorState other = (AudioStimulatorState)state;
            // Amplitude is compared through its capping getter, and every float is compared for
            // exact equality.
            return base.IsEqual(state)
                && Frequency == other.Frequency
                && StimulusDuration == other.StimulusDuration
                && StimulusSide == other.StimulusSide
                && Amplitude == other.Amplitude
                && StimulusType == other.StimulusType
                && StimulusTone == other.StimulusTone
                && AudioConvertingScale == other.AudioConvertingScale
                && TransducerType == other.TransducerType
                && MaskingTransducerType == other.MaskingTransducerType
                && UseDefaultTransducerType == other.UseDefaultTransducerType;
        }

        /// <summary>
        /// A calibration record found by CalibrationFileGuid takes precedence; otherwise the
        /// default flag selects DeviceConstants.DefaultTransducerType, and only then is the stored
        /// TransducerType used.
        /// </summary>
        public TransducerType ActualTransducerType
        {
            get
            {
                if (CalibrationFileGuid != Guid.Empty && AudioCalibrationManager.Instance != null)
                {
                    AudioCalibrationData calibration = AudioCalibrationManager.Instance.GetCalibrationDataByGuid(CalibrationFileGuid);
                    if (calibration != null)
                        return calibration.TransducerType;
                }
                if (UseDefaultTransducerType)
                    return DeviceConstants.DefaultTransducerType;
                return TransducerType;
            }
        }

        /// <summary>
        /// The masking side reads the same calibration record as the main side, so with a
        /// calibration file both properties return the same type. MaskingTransducerType is used
        /// only when no record is found and UseDefaultTransducerType is false.
        /// </summary>
        public TransducerType ActualMaskingTransducerType
        {
            get
            {
                if (CalibrationFileGuid != Guid.Empty && AudioCalibrationManager.Instance != null)
                {
                    AudioCalibrationData calibration = AudioCalibrationManager.Instance.GetCalibrationDataByGuid(CalibrationFileGuid);
                    if (calibration != null)
                        return calibration.TransducerType;
                }
                if (UseDefaultTransducerType)
                    return DeviceConstants.DefaultTransducerType;
                return MaskingTransducerType;
            }
        }

        /// <summary>
        /// One explicit GUID serves both main and masking; without it, the default file is chosen
        /// for the resolved transducer type.
        /// </summary>
        public Guid ActualCalibrationFileGuid
        {
            get
            {
                if (CalibrationFileGuid != Guid.Empty)
                    return CalibrationFileGuid;
                return DeviceConstants.GetDefaultCalibrationFileGuidForTransducerType(ActualTransducerType);
            }
        }

        public Guid ActualMaskingCalibrationFileGuid
        {
            get
            {
                if (CalibrationFileGuid != Guid.Empty)
                    return CalibrationFileGuid;
                return DeviceConstants.GetDefaultCalibrationFileGuidForTransducerType(ActualMaskingTransducerType);
            }
        }

        /// <summary>
        /// External shares the list index of BoneVibratorAmp; every other type uses its numeric
        /// enum value.
        /// </summary>
        public static int GetTransducerTypeIndex(TransducerType tt)
        {
            if (tt == TransducerType.External)
                return Convert.ToInt32(TransducerType.BoneVibratorAmp);
            return Convert.ToInt32(tt);
        }

        /// <summary>
        /// The reverse mapping: any index greater than BoneVibratorAmp's value becomes External,
        /// while BoneVibratorAmp's own index maps back to BoneVibratorAmp.
        /// </summary>
        public static TransducerType GetTransducerTypeForIndex(int index)
        {
            if (index > Convert.ToInt32(TransducerType.BoneVibratorAmp))
                return TransducerType.External;
            return (TransducerType)index;
        }

        /// <summary>
        /// Looks up the resource key "tt" plus the enum name, and returns the bare name when that
        /// key is missing or empty.
        /// </summary>
        public static string GetTransducerTypeName(TransducerType type)
        {
            string name = Enum.GetName(typeof(TransducerType), type);
            string localized = Properties.Resources.ResourceManager.GetString("tt" + name);
            if (string.IsNullOrEmpty(localized))
                return name;
            return localized;
        }

        public static string[] GetAllTransducerTypeNames()
        {
            // The names array runs in the same order as Enum.GetValues, that is, ascending enum
            // value.
            TransducerType[] types = (TransducerType[])Enum.GetValues(typeof(TransducerType));
            string[] names = new string[types.Length];
            for (int i = 0; i < types.Length; i++)
                names[i] = GetTransducerTypeName(types[i]);
            return names;
        }

        public static string GetHeadphoneName(PhoneType type)
        {
            string name = Enum.GetName(typeof(PhoneType), type);
            // Unlike transducer names, the resource key here is the bare enum name without a
            // prefix.
            string localized = Properties.Resources.ResourceManager.GetString(name);
            if (string.IsNullOrEmpty(localized))
                return name;
            return localized;
        }

        public static string[] GetAllHeadphoneNames()
        {
            PhoneType[] types = (PhoneType[])Enum.GetValues(typeof(PhoneType));
            // The array is sized for every PhoneType value except Unknown, which is skipped in the
            // loop, so the names keep enum order with Unknown left out.
            string[] names = new string[types.Length - 1];
            int index = 0;
            for (int i = 0; i < types.Length; i++)
            {
                if (types[i] != PhoneType.Unknown)
                {
                    names[index] = GetHeadphoneName(types[i]);
                    index++;
                }
            }
            return names;
        }
    }
}
