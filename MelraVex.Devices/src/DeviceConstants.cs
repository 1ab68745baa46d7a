/*
 * Holds process-wide device settings as static properties, each backed by a cached field and
 * persisted in Depository.CurrentDepository under a path and a value name. A getter reads the
 * store only while its field still fails a "loaded" test (a negative or non-positive number, null,
 * Guid.Empty or PhoneType.Unknown), then substitutes a built-in value when there is no store or
 * the result is out of range. A setter updates the cache first and writes through only when a
 * store exists, so settings still work in memory without one.
 * GetDefaultCalibrationFileGuidForTransducerType picks one of the per-transducer GUID properties,
 * and DefaultCalibrationFileGuid feeds it DefaultTransducerType. No member here clears a cache, so
 * replacing CurrentDepository after a read does not reload values already loaded.
 */
using System;
using MelraVex.Components.Depository;
using System.Windows;

namespace MelraVex.Devices
{
  public static class DeviceConstants
  {
    private const string NotchFilterFrequencyDepositoryPath = "Common";
    private const string NotchFilterFrequencyDepositoryName = "Frequency";
    /// <summary>
    /// -1 marks "not loaded". Any negative value, whether from the store or a setter, sends the
    /// next get back to the store. Example: setting -5 caches and stores -5, so the next get reads
    /// -5 back and then replaces it with 50.
    /// </summary>
    private static float notchFilterFrequency = -1.0f;
    public static float NotchFilterFrequency
    {
      get
      {
        // Convert.ToSingle accepts any convertible object the store returns, such as a float,
        // double, int or numeric string. The default handed to the store is the public
        // DefaultNotchFilterFrequency field, not a constant.
        if (notchFilterFrequency < 0)
          if (Depository.CurrentDepository != null)
            notchFilterFrequency = Convert.ToSingle(Depository.CurrentDepository.Read(NotchFilterFrequencyDepositoryPath, NotchFilterFrequencyDepositoryName, DefaultNotchFilterFrequency));
        // This fallback is the literal 50F, not DefaultNotchFilterFrequency. Changing that field
        // does not change what is used when there is no store or the value is negative.
        if (notchFilterFrequency < 0)
          notchFilterFrequency = 50F;
        return notchFilterFrequency;
      }
      set
      {
        notchFilterFrequency = value;
        // The cache is updated even without a store, so the value lasts for the process but is not
        // persisted.
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(NotchFilterFrequencyDepositoryPath, NotchFilterFrequencyDepositoryName, notchFilterFrequency);
      }
    }

    /// <summary>
    /// Public and writable. It is only passed as the default argument to the store read in
    /// NotchFilterFrequency, so a change affects only loads that happen after it.
    /// </summary>
    public static float DefaultNotchFilterFrequency = 50;
    private const string DefaultTransducerTypeDepositoryPath = "Common";
    private const string DefaultTransducerTypeDepositoryName = "DefaultTransducerType";
    /// <summary>
    /// Null means "not loaded yet". Any enum value, once cached, is returned without checking its
    /// range.
    /// </summary>
    private static TransducerType? defaultTransducerType;
    public static TransducerType DefaultTransducerType
    {
      get
      {
        // The object returned by the store is cast straight to the enum. The setter persists the
        // value as an int via Convert.ToInt32.
        if (!defaultTransducerType.HasValue && (Depository.CurrentDepository != null))
          defaultTransducerType = (TransducerType)Depository.CurrentDepository.Read(DefaultTransducerTypeDepositoryPath, DefaultTransducerTypeDepositoryName, TransducerType.Headphones);
        // Without a store, Headphones is used and cached, so a store attached later is not
        // consulted.
        if (!defaultTransducerType.HasValue) defaultTransducerType = TransducerType.Headphones;
        return defaultTransducerType.Value;
      }
      set
      {
        defaultTransducerType = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(DefaultTransducerTypeDepositoryPath, DefaultTransducerTypeDepositoryName, Convert.ToInt32(defaultTransducerType));
      }
    }

    private const string DefaultHeadphonesDepositoryPath = "Common";
    private const string DefaultHeadphonesDepositoryName = "DefaultHeadphones";
    /// <summary>
    /// Used both as the default passed to the store read and as the fallback when the store is
    /// absent or yields nothing parseable.
    /// </summary>
    private const string defaultHeadphonesGuidString = "b0b15cd8-2aff-4b96-a495-94e0ebf3002d";
    /// <summary>
    /// Guid.Empty is the "not loaded" marker. If Guid.Empty is assigned through the setter, the
    /// next get replaces it with the stored value or the built-in GUID, so this property never
    /// returns Empty.
    /// </summary>
    private static Guid defaultHeadphones = Guid.Empty;
    public static Guid DefaultHeadphones
    {
      get
      {
        if (defaultHeadphones == Guid.Empty && (Depository.CurrentDepository != null))
        {
          // The "as string" cast yields null when the store returns a non-string, and both null
          // and "" skip parsing.
          string depId = Depository.CurrentDepository.Read(DefaultHeadphonesDepositoryPath, DefaultHeadphonesDepositoryName, defaultHeadphonesGuidString) as string;
          // Guid.Parse throws FormatException on malformed text. The exception reaches the caller
          // and the field stays Empty, so the next get tries the store again.
          if (!string.IsNullOrEmpty(depId)) defaultHeadphones = Guid.Parse(depId);
        }
        if (defaultHeadphones == Guid.Empty) defaultHeadphones = Guid.Parse(defaultHeadphonesGuidString);
        return defaultHeadphones;
      }
      set
      {
        defaultHeadphones = value;
        // The GUID is stored in its ToString form, which Guid.Parse reads back in the getter.
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(DefaultHeadphonesDepositoryPath, DefaultHeadphonesDepositoryName, defaultHeadphones.ToString());
      }
    }

    private const string DefaultInsertPhonesDepositoryPath = "Common";
    private const string DefaultInsertPhonesDepositoryName = "DefaultInsertPhones";
    /// <summary>
    /// Same load, fallback and write-through scheme as DefaultHeadphones, with its own value name
    /// and built-in GUID.
    /// </summary>
    private const string defaultInsertPhonesGuidString = "2bf1e226-d441-4e75-a4d1-88edb250ce29";
    private static Guid defaultInsertPhones = Guid.Empty;
    public static Guid DefaultInsertPhones
    {
      get
      {
        // The read happens only while the cache is Empty. After a successful load, changes made
        // directly in the store are not seen.
        if (defaultInsertPhones == Guid.Empty && (Depository.CurrentDepository != null))
        {
          string depId = Depository.CurrentDepository.Read(DefaultInsertPhonesDepositoryPath, DefaultInsertPhonesDepositoryName, defaultInsertPhonesGuidString) as string;
          if (!string.IsNullOrEmpty(depId)) defaultInsertPhones = Guid.Parse(depId);
        }
        if (defaultInsertPhones == Guid.Empty) defaultInsertPhones = Guid.Parse(defaultInsertPhonesGuidString);
        return defaultInsertPhones;
      }
      set
      {
        defaultInsertPhones = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(DefaultInsertPhonesDepositoryPath, DefaultInsertPhonesDepositoryName, defaultInsertPhones.ToString());
      }
    }

    private const string DefaultBoneVibratorDepositoryPath = "Common";
    private const string DefaultBoneVibratorDepositoryName = "DefaultBoneVibrator";
    /// <summary>
    /// Same scheme as DefaultHeadphones, for the bone vibrator entry.
    /// </summary>
    private const string defaultBoneVibratorGuidString = "c37befc1-7e4d-498b-a9fa-c5111885a159";
    private static Guid defaultBoneVibrator = Guid.Empty;
    public static Guid DefaultBoneVibrator
    {
      get
      {
        if (defaultBoneVibrator == Guid.Empty && (Depository.CurrentDepository != null))
        {
          string depId = Depository.CurrentDepository.Read(DefaultBoneVibratorDepositoryPath, DefaultBoneVibratorDepositoryName, defaultBoneVibratorGuidString) as string;
          if (!string.IsNullOrEmpty(depId)) defaultBoneVibrator = Guid.Parse(depId);
        }
        if (defaultBoneVibrator == Guid.Empty) defaultBoneVibrator = Guid.Parse(defaultBoneVibratorGuidString);
        return defaultBoneVibrator;
      }
      set
      {
        defaultBoneVibrator = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(DefaultBoneVibratorDepositoryPath, DefaultBoneVibratorDepositoryName, defaultBoneVibrator.ToString());
      }
    }

    private const string DefaultBoneVibratorAmpDepositoryPath = "Common";
    private const string DefaultBoneVibratorAmpDepositoryName = "DefaultBoneVibratorAmp";
    /// <summary>
    /// Same scheme as DefaultHeadphones, for the bone vibrator amp entry.
    /// </summary>
    private const string defaultBoneVibratorAmpGuidString = "113695a2-205c-45e0-b419-b88f95fbf555";
    private static Guid defaultBoneVibratorAmp = Guid.Empty;
    public static Guid DefaultBoneVibratorAmp
    {
      get
      {
        if (defaultBoneVibratorAmp == Guid.Empty && (Depository.CurrentDepository != null))
        {
          string depId = Depository.CurrentDepository.Read(DefaultBoneVibratorAmpDepositoryPath, DefaultBoneVibratorAmpDepositoryName, defaultBoneVibratorAmpGuidString) as string;
          if (!string.IsNullOrEmpty(depId)) defaultBoneVibratorAmp = Guid.Parse(depId);
        }
        if (defaultBoneVibratorAmp == Guid.Empty) defaultBoneVibratorAmp = Guid.Parse(defaultBoneVibratorAmpGuidString);
        return defaultBoneVibratorAmp;
      }
      set
      {
        defaultBoneVibratorAmp = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(DefaultBoneVibratorAmpDepositoryPath, DefaultBoneVibratorAmpDepositoryName, defaultBoneVibratorAmp.ToString());
      }
    }

    private const string DefaultLoudspeakerDepositoryPath = "Common";
    private const string DefaultLoudspeakerDepositoryName = "DefaultLoudspeaker";
    /// <summary>
    /// Same scheme as DefaultHeadphones, for the loudspeaker entry.
    /// </summary>
    private const string defaultLoudspeakerGuidString = "7178d0dd-4a8a-4a5e-8bae-0d76c1b5ced6";
    private static Guid defaultLoudspeaker = Guid.Empty;
    public static Guid DefaultLoudspeaker
    {
      get
      {
        if (defaultLoudspeaker == Guid.Empty && (Depository.CurrentDepository != null))
        {
          string depId = Depository.CurrentDepository.Read(DefaultLoudspeakerDepositoryPath, DefaultLoudspeakerDepositoryName, defaultLoudspeakerGuidString) as string;
          if (!string.IsNullOrEmpty(depId)) defaultLoudspeaker = Guid.Parse(depId);
        }
        if (defaultLoudspeaker == Guid.Empty) defaultLoudspeaker = Guid.Parse(defaultLoudspeakerGuidString);
        return defaultLoudspeaker;
      }
      set
      {
        defaultLoudspeaker = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(DefaultLoudspeakerDepositoryPath, DefaultLoudspeakerDepositoryName, defaultLoudspeaker.ToString());
      }
    }

    private const string DefaultExternalStimDepositoryPath = "Common";
    private const string DefaultExternalStimDepositoryName = "DefaultExternalStim";
    /// <summary>
    /// This entry has no built-in GUID, so Guid.Empty is a legal result here.
    /// </summary>
    private static Guid defaultExternalStim = Guid.Empty;
    public static Guid DefaultExternalStim
    {
      get
      {
        if (defaultExternalStim == Guid.Empty && (Depository.CurrentDepository != null))
        {
          // The store default is Guid.Empty in text form, so a missing entry parses to Empty.
          // Empty is also the "not loaded" marker, which means the store is read again on every
          // get until a non-empty GUID is stored or set.
          string depId = Depository.CurrentDepository.Read(DefaultExternalStimDepositoryPath, DefaultExternalStimDepositoryName, Guid.Empty.ToString()) as string;
          if (!string.IsNullOrEmpty(depId)) defaultExternalStim = Guid.Parse(depId);
        }
        // There is no fallback step, unlike the other GUID properties, so callers can receive
        // Guid.Empty.
        return defaultExternalStim;
      }
      set
      {
        defaultExternalStim = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(DefaultExternalStimDepositoryPath, DefaultExternalStimDepositoryName, defaultExternalStim.ToString());
      }
    }

    /// <summary>
    /// Maps a transducer type to its default calibration GUID. Each case goes through the matching
    /// property, so it triggers that property's lazy load. Example: External with nothing stored
    /// gives Guid.Empty, and any type not listed also gives Guid.Empty.
    /// </summary>
    public static Guid GetDefaultCalibrationFileGuidForTransducerType(TransducerType tt)
    {
      Guid result = Guid.Empty;
      switch (tt)
      {
        case TransducerType.Headphones:
          result = DeviceConstants.DefaultHeadphones;
          break;
        case TransducerType.InsertPhones:
          result = DeviceConstants.DefaultInsertPhones;
          break;
        case TransducerType.BoneVibrator:
          result = DeviceConstants.DefaultBoneVibrator;
          break;
        case TransducerType.BoneVibratorAmp:
          result = DeviceConstants.DefaultBoneVibratorAmp;
          break;
        case TransducerType.Loudspeaker:
          result = DeviceConstants.DefaultLoudspeaker;
          break;
        case TransducerType.External:
          result = DeviceConstants.DefaultExternalStim;
          break;
        default:
          result = Guid.Empty;
          break;
      }
      return result;
    }

    /// <summary>
    /// Read-only. Each get evaluates DefaultTransducerType and then the matching GUID property, so
    /// it follows whatever those return at that moment.
    /// </summary>
    public static Guid DefaultCalibrationFileGuid
    {
      get
      {
        return GetDefaultCalibrationFileGuidForTransducerType(DeviceConstants.DefaultTransducerType);
      }
    }

    /// <summary>
    /// Unlike the "Common" entries, the path here ends with a segment equal to the value name.
    /// </summary>
    private const string PhoneTypeDepositoryPath = "Devices/NeuroMEP/PhoneType";
    private const string PhoneTypeDepositoryName = "PhoneType";
    /// <summary>
    /// Unknown is the "not loaded" marker. If the store itself yields Unknown, the cache keeps
    /// failing the test and the store is read on every get.
    /// </summary>
    private static PhoneType phoneType = PhoneType.Unknown;
    public static PhoneType PhoneType
    {
        get
        {
            if (phoneType == PhoneType.Unknown && (Depository.CurrentDepository != null))
                phoneType = (PhoneType)Depository.CurrentDepository.Read(PhoneTypeDepositoryPath, PhoneTypeDepositoryName, 0);
            return phoneType;
        }
        set
        {
            phoneType = value;
            // Persisted as an int via Convert.ToInt32, matching the cast in the getter.
            if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(PhoneTypeDepositoryPath, PhoneTypeDepositoryName, Convert.ToInt32(phoneType));
        }
    }

    private const string PatternSizeDepositoryPath = "Devices/NeuroMEP/PatternSize";
    private const string PatternSizeDepositoryName = "PatternSize";
    /// <summary>
    /// -1 marks "not loaded". Note that the load test is "&lt;= 0" while the fallback test below is
    /// "&lt; 0".
    /// </summary>
    private static float patternSize = -1;
    public static float PatternSize
    {
      get
      {
        // Because zero passes this test, a stored 0 is returned as 0 but read from the store again
        // on every get. Example: store holds 0, the read gives 0, the fallback is skipped, and 0
        // is returned.
        if (patternSize <= 0)
          if (Depository.CurrentDepository != null)
            patternSize = Convert.ToSingle(Depository.CurrentDepository.Read(PatternSizeDepositoryPath, PatternSizeDepositoryName, 15f));
        // Only negative values, or no store at all, fall back to 15.
        if (patternSize < 0)
          patternSize = 15f;
        return patternSize;
      }
      set
      {
        patternSize = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(PatternSizeDepositoryPath, PatternSizeDepositoryName, patternSize);
      }
    }

    /// <summary>
    /// This setting has no named path constants. "Common" and "PatternAspectRatio" appear inline in
    /// both the getter and the setter, so a rename must change both.
    /// </summary>
    private static int patternAspectRatio = -1;
    public static int PatternAspectRatio
    {
      get
      {
        if (patternAspectRatio < 0 && (Depository.CurrentDepository != null))
          patternAspectRatio = Convert.ToInt16(Depository.CurrentDepository.Read("Common", "PatternAspectRatio", 0));
        // Without a store, the value becomes 0 and is cached.
        if (patternAspectRatio < 0) patternAspectRatio = 0;
        return patternAspectRatio;
      }
      set
      {
        patternAspectRatio = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write("Common", "PatternAspectRatio", patternAspectRatio);
      }
    }

    private const string PatternStimulDelayDepositoryPath = "Devices/NeuroMEP/PatternStimulDelay";
    private const string PatternStimulDelayDepositoryName = "PatternStimulDelay";
    /// <summary>
    /// -1 marks "not loaded". Zero is both the store default and the fallback, so 0 and "unset"
    /// look the same to callers.
    /// </summary>
    private static float patternStimulDelay = -1;
    public static float PatternStimulDelay
    {
      get
      {
        if (patternStimulDelay < 0)
          if (Depository.CurrentDepository != null)
            patternStimulDelay = Convert.ToSingle(Depository.CurrentDepository.Read(PatternStimulDelayDepositoryPath, PatternStimulDelayDepositoryName, 0f));
        if (patternStimulDelay < 0)
          patternStimulDelay = 0f;
        return patternStimulDelay;
      }
      set
      {
        patternStimulDelay = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(PatternStimulDelayDepositoryPath, PatternStimulDelayDepositoryName, patternStimulDelay);
      }
    }

    private const string ProbeVersiaDepositoryPath = "Devices/NeuroMEP/ProbeVersia";
    private const string ProbeVersiaDepositoryValue = "ProbeVersia";
    /// <summary>
    /// Valid values start at 1, so the load and fallback tests both use "&lt; 1" rather than the
    /// "&lt; 0" used elsewhere.
    /// </summary>
    private static int probeVersia = -1;
    public static int ProbeVersia
    {
      get
      {
        // A stored 0 or negative is read and then raised to 1 below. Example: setting 0 writes 0
        // to the store, and the next get reads 0 back and returns 1.
        if (probeVersia < 1)
          if (Depository.CurrentDepository != null)
            probeVersia = Convert.ToInt32(Depository.CurrentDepository.Read(ProbeVersiaDepositoryPath, ProbeVersiaDepositoryValue, 1));
        if (probeVersia < 1)
        {
          probeVersia = 1;
        }
        return probeVersia;
      }
      set
      {
        probeVersia = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(ProbeVersiaDepositoryPath, ProbeVersiaDepositoryValue, probeVersia);
      }
    }

    private const string ProbeMicSensitivityDepositoryPath = "Common";
    private const string ProbeMicSensitivityDepositoryName = "OAEProbeMicSensitivity";
    /// <summary>
    /// -1 marks "not loaded". With a store, a missing entry gives 25. Without a store, the fallback
    /// below gives 0, not 25.
    /// </summary>
    private static float probeMicSensitivity = -1;
    public static float ProbeMicSensitivity
    {
      get
      {
        if (probeMicSensitivity < 0)
          if (Depository.CurrentDepository != null)
            probeMicSensitivity = (float)Depository.CurrentDepository.Read(ProbeMicSensitivityDepositoryPath, ProbeMicSensitivityDepositoryName, 25f);
        // Reached with a negative stored value or no store, and yields 0.
        if (probeMicSensitivity < 0)
          probeMicSensitivity = 0f;
        return probeMicSensitivity;
      }
      set
      {
        probeMicSensitivity = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(ProbeMicSensitivityDepositoryPath, ProbeMicSensitivityDepositoryName, probeMicSensitivity);
      }
    }

    private const string ProbeResonanceFreqDepositoryPath = "Common";
    private const string ProbeResonanceFreqDepositoryName = "OAEProbeResonanceFreq";
    /// <summary>
    /// -1 marks "not loaded". The store default is 2500, but the fallback without a store is 0.
    /// </summary>
    private static int probeResonanceFreq = -1;
    public static int ProbeResonanceFreq
    {
      get
      {
        if (probeResonanceFreq < 0)
          if (Depository.CurrentDepository != null)
            probeResonanceFreq = (int)Depository.CurrentDepository.Read(ProbeResonanceFreqDepositoryPath, ProbeResonanceFreqDepositoryName, 2500);
        if (probeResonanceFreq < 0)
          probeResonanceFreq = 0;
        return probeResonanceFreq;
      }
      set
      {
        probeResonanceFreq = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(ProbeResonanceFreqDepositoryPath, ProbeResonanceFreqDepositoryName, probeResonanceFreq);
      }
    }

    private const string ProbeFreqRejLevelDepositoryPath = "Common";
    private const string ProbeFreqRejLevelDepositoryName = "OAEProbeFreqRejLevel";
    /// <summary>
    /// -1 marks "not loaded". Both the store default and the fallback are 0.
    /// </summary>
    private static int probeFreqRejLevel = -1;
    public static int ProbeFreqRejLevel
    {
      get
      {
        if (probeFreqRejLevel < 0)
          if (Depository.CurrentDepository != null)
            probeFreqRejLevel = (int)Depository.CurrentDepository.Read(ProbeFreqRejLevelDepositoryPath, ProbeFreqRejLevelDepositoryName, 0);
        if (probeFreqRejLevel < 0)
          probeFreqRejLevel = 0;
        return probeFreqRejLevel;
      }
      set
      {
        probeFreqRejLevel = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(ProbeFreqRejLevelDepositoryPath, ProbeFreqRejLevelDepositoryName, probeFreqRejLevel);
      }
    }

    private const string ProbeFreqRejWidthDepositoryPath = "Common";
    private const string ProbeFreqRejWidthDepositoryName = "OAEProbeFreqRejWidth";
    /// <summary>
    /// The store default is 600, while a negative value or no store gives 1.
    /// </summary>
    private static int probeFreqRejWidth = -1;
    public static int ProbeFreqRejWidth
    {
      get
      {
        if (probeFreqRejWidth < 0)
          if (Depository.CurrentDepository != null)
            probeFreqRejWidth = (int)Depository.CurrentDepository.Read(ProbeFreqRejWidthDepositoryPath, ProbeFreqRejWidthDepositoryName, 600);
        // This fallback is 1, unlike the 0 used by the neighbouring probe settings.
        if (probeFreqRejWidth < 0)
          probeFreqRejWidth = 1;
        return probeFreqRejWidth;
      }
      set
      {
        probeFreqRejWidth = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(ProbeFreqRejWidthDepositoryPath, ProbeFreqRejWidthDepositoryName, probeFreqRejWidth);
      }
    }

    private const string AdaptiveFilterFactorDepositoryPath = "Devices/AdaptiveFilterFactor";
    private const string AdaptiveFilterFactorDepositoryName = "AdaptiveFilterFactor";
    /// <summary>
    /// -1 marks "not loaded". The store default is 10, while the fallback without a store is 0.
    /// </summary>
    private static float adaptiveFilterFactor = -1;
    public static float AdaptiveFilterFactor
    {
      get
      {
        if (adaptiveFilterFactor < 0)
          if (Depository.CurrentDepository != null)
            adaptiveFilterFactor = Convert.ToSingle(Depository.CurrentDepository.Read(AdaptiveFilterFactorDepositoryPath, AdaptiveFilterFactorDepositoryName, 10f));
        if (adaptiveFilterFactor < 0)
          adaptiveFilterFactor = 0f;
        return adaptiveFilterFactor;
      }
      set
      {
        adaptiveFilterFactor = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(AdaptiveFilterFactorDepositoryPath, AdaptiveFilterFactorDepositoryName, adaptiveFilterFactor);
      }
    }

    private const string ImpedanceDuringMonitoringIntervalDepositoryPath = "Devices";
    private const string ImpedanceDuringMonitoringIntervalDepositoryName = "ImpedanceDuringMonitoringInterval";
    /// <summary>
    /// -1 marks "not loaded". Zero is both the store default and the fallback.
    /// </summary>
    private static int impedanceDuringMonitoringInterval = -1;
    public static int ImpedanceDuringMonitoringInterval
    {
      get
      {
        if (impedanceDuringMonitoringInterval < 0)
          if (Depository.CurrentDepository != null)
            impedanceDuringMonitoringInterval = Convert.ToInt32(Depository.CurrentDepository.Read(ImpedanceDuringMonitoringIntervalDepositoryPath, ImpedanceDuringMonitoringIntervalDepositoryName, 0f));
        if (impedanceDuringMonitoringInterval < 0)
          impedanceDuringMonitoringInterval = 0;
        return impedanceDuringMonitoringInterval;
      }
      set
      {
        impedanceDuringMonitoringInterval = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(ImpedanceDuringMonitoringIntervalDepositoryPath, ImpedanceDuringMonitoringIntervalDepositoryName, impedanceDuringMonitoringInterval);
      }
    }

    private const string CZtoA1refChangeForImpedanceDuringMonitoringPath = "Devices";
    private const string CZtoA1refChangeForImpedanceDuringMonitoringDepositoryName = "CZtoA1refChangeForDuringMonitoring";

    /// <summary>
    /// Null means "not loaded". After the first get this is never null again, because the fallback
    /// below fills it.
    /// </summary>
    private static bool? cZtoA1refChangeForImpedanceDuringMonitoring;
    public static bool CZtoA1refChangeForImpedanceDuringMonitoring
    {
      get
      {
        if (!cZtoA1refChangeForImpedanceDuringMonitoring.HasValue && (Depository.CurrentDepository != null))
          cZtoA1refChangeForImpedanceDuringMonitoring = Convert.ToBoolean(Depository.CurrentDepository.Read(CZtoA1refChangeForImpedanceDuringMonitoringPath, CZtoA1refChangeForImpedanceDuringMonitoringDepositoryName, false));
        if (!cZtoA1refChangeForImpedanceDuringMonitoring.HasValue) 
          cZtoA1refChangeForImpedanceDuringMonitoring = false;
        return cZtoA1refChangeForImpedanceDuringMonitoring.Value;
      }
      set
      {
        cZtoA1refChangeForImpedanceDuringMonitoring = value;
        // The nullable field is passed as is. It always has a value right after the assignment
        // above, so the store receives a bool.
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(CZtoA1refChangeForImpedanceDuringMonitoringPath, CZtoA1refChangeForImpedanceDuringMonitoringDepositoryName, cZtoA1refChangeForImpedanceDuringMonitoring);
      }
    }

    private const string BodyPositionSensorUsingDepositoryPath = "Devices";
    private const string BodyPositionSensorUsingDepositoryName = "BodyPositionSensorSensorUsing";
    /// <summary>
    /// Null marks "not loaded". A bool has no out-of-range values, so unlike the numeric settings
    /// there is no fallback check after the read.
    /// </summary>
    private static bool? bodyPositionSensorUsing;
    public static bool BodyPositionSensorUsing
    {
      get
      {
        // Without a store, the default value is used in place of a read.
        // The same holds for the other bool switches and the pulse-oximeter settings below.
        if (!bodyPositionSensorUsing.HasValue)
          bodyPositionSensorUsing = Depository.CurrentDepository != null ? (bool)Depository.CurrentDepository.Read(BodyPositionSensorUsingDepositoryPath, BodyPositionSensorUsingDepositoryName, true) : true;
        // The field was filled above in every case, so this cast cannot see null.
        return (bool)bodyPositionSensorUsing;
      }
      set
      {
        bodyPositionSensorUsing = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(BodyPositionSensorUsingDepositoryPath, BodyPositionSensorUsingDepositoryName, (bool)bodyPositionSensorUsing);
      }
    }

    private const string IlluminationSensorUsingDepositoryPath = "Devices";
    private const string IlluminationSensorUsingDepositoryName = "IlluminationSensorUsing";
    private static bool? illuminationSensorUsing;
    public static bool IlluminationSensorUsing
    {
      get
      {
        // Same load scheme as BodyPositionSensorUsing, defaulting to true. The store's result is
        // cast straight to bool.
        if (!illuminationSensorUsing.HasValue)
          illuminationSensorUsing = Depository.CurrentDepository != null ? (bool)Depository.CurrentDepository.Read(IlluminationSensorUsingDepositoryPath, IlluminationSensorUsingDepositoryName, true) : true;
        return (bool)illuminationSensorUsing;
      }
      set
      {
        illuminationSensorUsing = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(IlluminationSensorUsingDepositoryPath, IlluminationSensorUsingDepositoryName, (bool)illuminationSensorUsing);
      }
    }

    private const string SetArtefactOnRecordBreakDepositoryPath = "Devices";
    private const string SetArtefactOnRecordBreakDepositoryName = "SetArtefactOnRecordBreak";
    private static bool? setArtefactOnRecordBreak;
    public static bool SetArtefactOnRecordBreak
    {
      get
      {
        // Defaults to true both as the store default and when there is no store.
        if (!setArtefactOnRecordBreak.HasValue)
          setArtefactOnRecordBreak = Depository.CurrentDepository != null ? (bool)Depository.CurrentDepository.Read(SetArtefactOnRecordBreakDepositoryPath, SetArtefactOnRecordBreakDepositoryName, true) : true;
        return (bool)setArtefactOnRecordBreak;
      }
      set
      {
        setArtefactOnRecordBreak = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(SetArtefactOnRecordBreakDepositoryPath, SetArtefactOnRecordBreakDepositoryName, (bool)setArtefactOnRecordBreak);
      }
    }

    private const string ShowErrorMessageDepositoryPath = "Devices";
    private const string ShowErrorMessageDepositoryName = "ShowErrorMessage";
    private static bool? showErrorMessage;
    public static bool ShowErrorMessage
    {
      get
      {
        // Defaults to true. After the first get, later store changes are not seen.
        if (!showErrorMessage.HasValue)
          showErrorMessage = Depository.CurrentDepository != null ? (bool)Depository.CurrentDepository.Read(ShowErrorMessageDepositoryPath, ShowErrorMessageDepositoryName, true) : true;
        return (bool)showErrorMessage;
      }
      set
      {
        showErrorMessage = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(ShowErrorMessageDepositoryPath, ShowErrorMessageDepositoryName, (bool)showErrorMessage);
      }
    }

    private const string SpO2LowSensorSensitivityPath = "Devices";
    private const string SpO2LowSensorSensitivityName = "SpO2LowSensorSensitivity";
    private static bool? spO2LowSensorSensitivity;
    /// <summary>
    /// Unlike the switches above, this one defaults to false both with and without a store.
    /// </summary>
    public static bool SpO2LowSensorSensitivity
    {
      get
      {
        if (!spO2LowSensorSensitivity.HasValue)
          spO2LowSensorSensitivity = Depository.CurrentDepository != null ? (bool)Depository.CurrentDepository.Read(SpO2LowSensorSensitivityPath, SpO2LowSensorSensitivityName, false) : false;
        return (bool)spO2LowSensorSensitivity;
      }
      set
      {
        spO2LowSensorSensitivity = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(SpO2LowSensorSensitivityPath, SpO2LowSensorSensitivityName, (bool)spO2LowSensorSensitivity);
      }
    }

    private const string UseBluetoothPulseOximeterPath = "Devices";
    private const string UseBluetoothPulseOximeterName = "UseBluetoothPulseOximeter";
    private static bool? useBluetoothPulseOximeter= null;
    public static bool UseBluetoothPulseOximeter
    {
      get
      {
        // Read and cached independently of UseBLEPulseOximeter, and defaults to false.
        if (!useBluetoothPulseOximeter.HasValue) useBluetoothPulseOximeter = Depository.CurrentDepository != null ? (bool)Depository.CurrentDepository.Read(UseBluetoothPulseOximeterPath, UseBluetoothPulseOximeterName, false) : false;
        return (bool)useBluetoothPulseOximeter;
      }
      set
      {
        useBluetoothPulseOximeter = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(UseBluetoothPulseOximeterPath, UseBluetoothPulseOximeterName, (bool)useBluetoothPulseOximeter);
      }
    }

    private const string UseBLEPulseOximeterPath = "Devices";
    private const string UseBLEPulseOximeterName = "UseBLEPulseOximeter";
    private static bool? useBLEPulseOximeter = null;
    public static bool UseBLEPulseOximeter
    {
      get
      {
        // Kept separately from UseBluetoothPulseOximeter. Each flag has its own value name and
        // cache.
        if (!useBLEPulseOximeter.HasValue) useBLEPulseOximeter = Depository.CurrentDepository != null ? (bool)Depository.CurrentDepository.Read(UseBLEPulseOximeterPath, UseBLEPulseOximeterName, false) : false;
        return (bool)useBLEPulseOximeter;
      }
      set
      {
        useBLEPulseOximeter = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(UseBLEPulseOximeterPath, UseBLEPulseOximeterName, (bool)useBLEPulseOximeter);
      }
    }

    private const string BluetoothPulseOximeterSerialPortPath = "Devices";
    private const string BluetoothPulseOximeterSerialPortName = "BluetoothPulseOximeterSerialPort";
    /// <summary>
    /// Null marks "not loaded". "Auto" is used as the store default and when there is no store.
    /// </summary>
    private static string bluetoothPulseOximeterSerialPort = null;
    public static string BluetoothPulseOximeterSerialPort
    {
      get
      {
        // The (string) cast lets a null from the store through. In that case the field stays null,
        // null is returned, and the store is read again on the next get.
        if (bluetoothPulseOximeterSerialPort == null) bluetoothPulseOximeterSerialPort = Depository.CurrentDepository != null ? (string)Depository.CurrentDepository.Read(BluetoothPulseOximeterSerialPortPath, BluetoothPulseOximeterSerialPortName, "Auto") : "Auto";
        return bluetoothPulseOximeterSerialPort;
      }
      set
      {
        // Assigning null clears the cache, so the next get re-reads the store. A null value is
        // also passed on to the store write.
        bluetoothPulseOximeterSerialPort = value;
        if (Depository.CurrentDepository != null) Depository.CurrentDepository.Write(BluetoothPulseOximeterSerialPortPath, BluetoothPulseOximeterSerialPortName, bluetoothPulseOximeterSerialPort);
      }
    }

  }
}
