using MelraVex.Common;
using System;
using System.ComponentModel;

namespace MelraVex.Devices
{
  /// <summary>
  /// Impedance and polarization of one channel, measured on its positive, negative and common
  /// electrodes. Every value is marked for serialization with a default of 0, so a freshly created
  /// channel reads as all zero until measured.
  /// </summary>
  [Serializable()]
  /// <summary>
  /// Состояние данных об импедансе канала.
  /// </summary>
  public class SylaRixChannelImpedanceState : SimpleSerializedData
  {
    /// <summary>
    /// Импеданс на положительном электроде в кОм.
    /// </summary>
    [DefaultValue(0)]
    [Serialize()]
    public float ImpedancePositive = 0;
    /// <summary>
    /// Импеданс на отрицательном электроде в кОм.
    /// </summary>
    [DefaultValue(0)]
    [Serialize()]
    public float ImpedanceNegative = 0;
    /// <summary>
    /// Импеданс на общем электроде в кОм .
    /// </summary>
    [DefaultValue(0)]
    [Serialize()]
    public float ImpedanceCommon = 0;
    /// <summary>
    /// Поляризация на положительном электроде в мВ.
    /// </summary>
    [DefaultValue(0)]
    [Serialize()]
    public float PolarizationPositive = 0;
    /// <summary>
    /// Поляризация на отрицательном электроде в мВ.
    /// </summary>
    [DefaultValue(0)]
    [Serialize()]
    public float PolarizationNegative = 0;

    /// <summary>
    /// Конструктор.
    /// </summary>
    protected SylaRixChannelImpedanceState(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
      : base(info, context) { }
    /// <summary>
    /// Конструктор.
    /// </summary>
    public SylaRixChannelImpedanceState() { }
    /// <summary>
    /// Конструктор.
    /// </summary>
    public SylaRixChannelImpedanceState(float impedancePositive,
                                         float impedanceNegative,
                                         float impedanceCommon,
                                         float polarizationPositive,
                                         float polarizationNegative)
    {
      // Arguments are stored unchanged in their own units, impedance in kilohms and polarization
      // in millivolts. No range or sign check is made, so a caller passing ohms or volts gets
      // values off by a factor of 1000.
      ImpedancePositive = impedancePositive;
      ImpedanceNegative = impedanceNegative;
      ImpedanceCommon = impedanceCommon;
      PolarizationPositive = polarizationPositive;
      PolarizationNegative = polarizationNegative;
    }
  }
}
