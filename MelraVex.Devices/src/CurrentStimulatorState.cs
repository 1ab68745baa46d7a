using MelraVex.Common;
using System;

namespace MelraVex.Devices
{
  /// <summary>
  /// Состояние токового стимулятора.
  /// </summary>
  [Serializable()]
  public class CurrentStimulatorState : StimulatorState
  {
    /// <summary>
    /// These fields are saved and restored with the state, so renaming one changes what older saved
    /// data restores into.
    /// </summary>
    [Serialize]
    /// <summary>
    /// Частота в Гц.
    /// </summary>
    public float Frequency;
    [Serialize]
    /// <summary>
    /// Длительность в мс.
    /// </summary>
    public float StimulusDuration;
    [Serialize]
    /// <summary>
    /// Амплитуда в мкА.
    /// </summary>
    public float Amplitude;
    /// <summary>
    /// Starts at 1, so a new state drives one output channel.
    /// </summary>
    [Serialize]
    /// <summary>
    /// Количество выходных каналов.
    /// </summary>
    public int OutCount = 1;

    /// <summary>
    /// Derived types may override this to report a different amplitude unit.
    /// </summary>
    public virtual CurveUnits AmplitudeUnits => CurveUnits.µA;

    /// <summary>
    /// Конструктор.
    /// </summary>
    public CurrentStimulatorState() { }
    /// <summary>
    /// Конструктор.
    /// </summary>
    protected CurrentStimulatorState(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }

    public override bool IsEqual(SylaRixState state)
    {
      if (!base.IsEqual(state))
        return false;
      var other = (CurrentStimulatorState)state;
      // Floats are compared exactly, so 10.0 and 10.0001 do not match, and a NaN value never
      // matches even itself.
      return base.IsEqual(state)
        && Frequency == other.Frequency
        && StimulusDuration == other.StimulusDuration
        && Amplitude == other.Amplitude
        && OutCount == other.OutCount;
    }
  }
}
