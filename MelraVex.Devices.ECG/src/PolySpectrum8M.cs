/*
 * Describes an 8-lead USB ECG device. The static serial lookup and both constructors tie the
 * device to its USB PID, with ECG as the default mode. The current MonitoringMode then drives
 * three switches that must agree: channel count, electrode set and per-channel state, with the
 * state read from the subtype tables below. Channels disabled through SetChannelEnable are kept in
 * a lazily created list that GetChannelState reads. MonitoringMode must be set before the channel
 * methods are called, since each of them switches on it.
 */
using MelraVex.Common;
using System;
using System.Collections.Generic;

namespace MelraVex.Devices
{
  /// <summary>
  /// 8-lead USB device with VID-less PID 0x8412; also the base for the V variant.
  /// </summary>
  public class PolySpectrum8M : PolySpectrum8MAncestor
  {
    /// <summary>
    /// Static, so it needs no instance; PolySpectrum8MV hides it with `new` to list serials for its
    /// own PID instead.
    /// </summary>
    public static string[] GetSerialNumbers()
    {
      return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_PS8M);
    }

    #region Construction

    /// <summary>
    /// Both constructors end in Initialize, so a device built either way starts with the same PID,
    /// mode and port.
    /// </summary>
    public PolySpectrum8M()
    {
      Initialize();
    }

    /// <summary>
    /// The base constructor runs first with the serial number, then Initialize sets the fields, so
    /// these values replace any the base assigned.
    /// </summary>
    public PolySpectrum8M(string serialNo) : base(serialNo)
    {
      Initialize();
    }

    private void Initialize()
    {
      // PolySpectrum8MV assigns its own PID after this runs, so this value holds only for this
      // class itself.
      PID = ECGDeviceUSBPIDs.PID_PS8M;

      // The default ECG mode gives 13 channels and the ten-electrode set.
      MonitoringMode = ECGDeviceMonitoringMode.ECG;

      Port = ECGDevicePort.USB;
    }

    #endregion

    #region Channels

    protected override void SetMonitoringModes()
    {
      // These eight modes are the only ones the three channel switches handle; a mode added here
      // needs a case in each of them.
      monitoringModes = new ECGDeviceMonitoringMode[]
      {
        ECGDeviceMonitoringMode.ECG,
        ECGDeviceMonitoringMode.ECG_Frank,
        ECGDeviceMonitoringMode.ECG_Nehb,
        ECGDeviceMonitoringMode.ECG_SPHG4,
        ECGDeviceMonitoringMode.ECG_Cabrera,
        ECGDeviceMonitoringMode.ECG_SlopakPartilla,
        ECGDeviceMonitoringMode.ECG_McFeeParungao,
        ECGDeviceMonitoringMode.DirectChannels
      };
    }

    public override string GetName()
    {
      return Properties.Resources.str_PolySpectrum8M;
    }

    /// <summary>
    /// Must agree with the number of OutBuffer rows that DataReceived writes for each mode, the
    /// last one being the PG channel; unknown modes give 0.
    /// </summary>
    public override int GetChannelsCount()
    {
      // Each count is the number of leads plus one PG channel: ECG and Cabrera are 12+1, Frank,
      // Nehb and McFee-Parungao are 3+1, SPHG4 is 10+1, Slopak-Partilla is 4+1 and DirectChannels
      // is 8+1.
      switch(MonitoringMode)
      {
        case ECGDeviceMonitoringMode.ECG:
        case ECGDeviceMonitoringMode.ECG_Cabrera:
          return 13;

        case ECGDeviceMonitoringMode.ECG_Frank:
        case ECGDeviceMonitoringMode.ECG_Nehb:
        case ECGDeviceMonitoringMode.ECG_McFeeParungao:
          return 4;

        case ECGDeviceMonitoringMode.ECG_SPHG4:
          return 11;

        case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
          return 5;

        case ECGDeviceMonitoringMode.DirectChannels:
          return 9;
      }

      return 0;
    }

    protected override void SetElectrodes()
    {
      // There is no default case, so for a mode not listed here the electrodes array keeps
      // whatever it held before.
      switch(MonitoringMode)
      {
        case ECGDeviceMonitoringMode.ECG:
        case ECGDeviceMonitoringMode.ECG_Frank:
        case ECGDeviceMonitoringMode.ECG_SPHG4:
        case ECGDeviceMonitoringMode.ECG_Cabrera:
        case ECGDeviceMonitoringMode.ECG_McFeeParungao:
        case ECGDeviceMonitoringMode.DirectChannels:
          electrodes = new ECGElectrode[]{ECGElectrode.N, ECGElectrode.R,
                                            ECGElectrode.L, ECGElectrode.F,
                                            ECGElectrode.C1, ECGElectrode.C2, ECGElectrode.C3,
                                            ECGElectrode.C4, ECGElectrode.C5, ECGElectrode.C6};
          break;

        // Nehb uses only the four limb electrodes N, R, L and F.
        case ECGDeviceMonitoringMode.ECG_Nehb:
          electrodes = new ECGElectrode[]{ECGElectrode.N, ECGElectrode.R,
                                            ECGElectrode.L, ECGElectrode.F};
          break;

        // Slopak-Partilla drops L, F and C1, leaving seven electrodes.
        case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
          electrodes = new ECGElectrode[]{ECGElectrode.N, ECGElectrode.R,
                                            ECGElectrode.C2, ECGElectrode.C3, ECGElectrode.C4,
                                            ECGElectrode.C5, ECGElectrode.C6};
          break;
      }

    }

    /// <summary>
    /// Null until a channel is first disabled; null means every channel is enabled.
    /// </summary>
    private List<int> disabledChannels;
    /// <summary>
    /// Включение/отключение канала записи
    /// </summary>
    /// <param name="index">Номер канала</param>
    /// <param name="enable">Включить/отключить</param>
    public override void SetChannelEnable(int index, bool enable)
    {
      // When the list is still null, enabling does nothing, which is right because null already
      // means every channel is on. The index is not range-checked.
      if(enable)
        disabledChannels?.Remove(index);
      else
      {
        // The list is only created on the first disable, so the common all-enabled case allocates
        // nothing.
        if(disabledChannels == null)
          disabledChannels = new List<int>();

        // Kept free of duplicates so one Remove call re-enables the channel.
        if(!disabledChannels.Contains(index))
          disabledChannels.Add(index);
      }
    }

    /// <summary>
    /// Each array is indexed by channel and ends with None for the PG channel, so its length must
    /// equal GetChannelsCount for the mode.
    /// </summary>
    private CurveSubType[] ECG_SubTypes = { CurveSubType.I, CurveSubType.II, CurveSubType.III, CurveSubType.AVR, CurveSubType.AVL, CurveSubType.AVF, CurveSubType.V1, CurveSubType.V2, CurveSubType.V3, CurveSubType.V4, CurveSubType.V5, CurveSubType.V6, CurveSubType.None };
    /// <summary>
    /// Array lengths match GetChannelsCount: 4, 4, 11, 13, 5, 4 and 9, in declaration order from
    /// Frank, with the ECG array above at 13.
    /// </summary>
    private CurveSubType[] Frank_SubTypes = { CurveSubType.X, CurveSubType.Y, CurveSubType.Z, CurveSubType.None };
    private CurveSubType[] Nehb_SubTypes = { CurveSubType.XN, CurveSubType.YN, CurveSubType.ZN, CurveSubType.None };
    private CurveSubType[] SPHG4_SubTypes = { CurveSubType.I, CurveSubType.II, CurveSubType.III, CurveSubType.AVR, CurveSubType.AVL, CurveSubType.AVF, CurveSubType.PG_VIII, CurveSubType.PG_IX, CurveSubType.PG_X, CurveSubType.PG_II, CurveSubType.None };
    private CurveSubType[] ECG_Cabrera_SubTypes = { CurveSubType.AVL, CurveSubType.I, CurveSubType.aVR, CurveSubType.II, CurveSubType.AVF, CurveSubType.III, CurveSubType.V1, CurveSubType.V2, CurveSubType.V3, CurveSubType.V4, CurveSubType.V5, CurveSubType.V6, CurveSubType.None };
    private CurveSubType[] ECG_SlopakPartilla_SubTypes = { CurveSubType.X_, CurveSubType.Y_, CurveSubType.Z_, CurveSubType.F, CurveSubType.None };
    private CurveSubType[] ECG_McFeeParungao_SubTypes = { CurveSubType.MC_W, CurveSubType.MC_V, CurveSubType.MC_Z, CurveSubType.None };
    private CurveSubType[] ECG_DirectChannels_SubTypes = { CurveSubType.I, CurveSubType.II, CurveSubType.R, CurveSubType.L, CurveSubType.F, CurveSubType.V1, CurveSubType.V2, CurveSubType.V3, CurveSubType.None };

    /// <summary>
    /// An index past the end of the mode's subtype array, or a negative one, throws
    /// IndexOutOfRangeException instead of returning null.
    /// </summary>
    public override DeviceChannelState GetChannelState(int index)
    {
      // A channel counts as enabled unless its index is in the disabled list, so an index that was
      // never disabled is reported as enabled.
      bool enable = disabledChannels == null || !disabledChannels.Contains(index);

      // In each mode the ECG branch stops one short of the channel count, so only the last index
      // reaches the PG branch. For example, Nehb index 3 gives ECG_ST with subtype None, and
      // Slopak-Partilla index 4 does the same.
      switch(MonitoringMode)
      {
        case ECGDeviceMonitoringMode.ECG:
          // The final index in every mode is the PG channel, given type ECG_ST and a 20 Hz value;
          // Init adds a 20 Hz low-pass filter for this type.
          if(index < 12) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, ECG_SubTypes[index], enable);

        case ECGDeviceMonitoringMode.ECG_Frank:
          if(index < 3) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, Frank_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, Frank_SubTypes[index], enable);

        case ECGDeviceMonitoringMode.ECG_Nehb:
          if(index < 3) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, Nehb_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, Nehb_SubTypes[index], enable);

        // Example: index 5 is AVF typed ECG, index 6 is PG_VIII typed Other, and index 10 is the
        // PG channel.
        case ECGDeviceMonitoringMode.ECG_SPHG4:
          // Channels 6..9 are typed Other, so Init gives them a 35 Hz low-pass filter.
          if(index < 6) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, SPHG4_SubTypes[index], enable);
          else if(index < 10) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.Other, SPHG4_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, SPHG4_SubTypes[index], enable);

        // Same split as plain ECG, but the subtypes follow the Cabrera order, starting with AVL
        // and I.
        case ECGDeviceMonitoringMode.ECG_Cabrera:
          if(index < 12) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_Cabrera_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, ECG_Cabrera_SubTypes[index], enable);

        case ECGDeviceMonitoringMode.ECG_SlopakPartilla:
          if(index < 4) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_SlopakPartilla_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, ECG_SlopakPartilla_SubTypes[index], enable);

        case ECGDeviceMonitoringMode.ECG_McFeeParungao:
          if(index < 3) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_McFeeParungao_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, ECG_McFeeParungao_SubTypes[index], enable);

        case ECGDeviceMonitoringMode.DirectChannels:
          // Eight direct channels, indices 0 to 7, are typed ECG, and index 8 is the PG channel.
          if(index < 8) return new DeviceChannelState(SamplingFrequency, 0f, 0.05f, 0.6f, false, CurveType.ECG, ECG_DirectChannels_SubTypes[index], enable);
          else return new DeviceChannelState(SamplingFrequency, 20f, 0.05f, 0.6f, false, CurveType.ECG_ST, ECG_DirectChannels_SubTypes[index], enable);
      }

      // Reached only for a mode this device does not list.
      return null;
    }

    #endregion
  }
}
