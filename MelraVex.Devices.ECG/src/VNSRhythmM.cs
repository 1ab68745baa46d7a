using System;
using MelraVex.Common;

namespace MelraVex.Devices
{
	/// <summary>
	/// Cardio device "VNSRhythmM".
	/// </summary>
	public class VNSRhythmM : PolySpectrum8MAncestor
	{
		#region Static Functions

		/// <summary>
		/// Get devices' serial numbers.
		/// </summary>
		/// <returns>Serial numbers of "VNSRhythmM" devices.</returns>
		public static string[] GetSerialNumbers()
			{return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_VNSRhythmM);}

		#endregion

		#region Local Variables


		CurveSubType[] ECG_SubTypes =
		{
			CurveSubType.ECG1,
			CurveSubType.ECG2,
			CurveSubType.ECG3,
			CurveSubType.aVR,
			CurveSubType.aVL,
			CurveSubType.aVF
		};

		CurveSubType[] Nehb_SubTypes =
		{
			CurveSubType.CH1,
			CurveSubType.CH2,
			CurveSubType.CH3
		};

		/// <summary>
		/// Entry i is the subtype of channel i, so this Cabrera sequence fixes the order channels
		/// are reported in.
		/// </summary>
		CurveSubType[] ECG_Cabrera_SubTypes =
		{
			CurveSubType.aVL,
			CurveSubType.ECG1,
			CurveSubType.Invert_aVR,
			CurveSubType.ECG2,
			CurveSubType.aVF,
			CurveSubType.ECG3
		};
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public VNSRhythmM()
		{
			Initialize();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serialNo">Serial number of device file.</param>
		public VNSRhythmM(string serialNo)
			:base(serialNo)
		{
			// Runs after the base constructor, so these values override any it set.
			Initialize();
		}

		/// <summary>
		/// Initialize parameters.
		/// </summary>
		private void Initialize()
		{
			// Must stay equal to the id GetSerialNumbers passes to EnumSerials.
			PID = ECGDeviceUSBPIDs.PID_VNSRhythmM;
			MonitoringMode = ECGDeviceMonitoringMode.ECG;
			Port = ECGDevicePort.USB;
		}

		#endregion

		#region ECGDevice Members

		/// <summary>
		/// Sets supported monitoring modes.
		/// </summary>
		protected override void SetMonitoringModes()
		{
			monitoringModes = new ECGDeviceMonitoringMode[]
				{
					ECGDeviceMonitoringMode.ECG,
					ECGDeviceMonitoringMode.ECG_Nehb,
					ECGDeviceMonitoringMode.ECG_Cabrera
				};
		}

		/// <summary>
		/// Get device's name.
		/// </summary>
		/// <returns>Returns device's name.</returns>
		public override string GetName()
			{return Properties.Resources.str_VNSRhythm;}

		/// <summary>
		/// Get channnels count for select monitoring mode.
		/// </summary>
		/// <returns>Channels count for a monitoring mode.</returns>
		public override int GetChannelsCount()
		{
			// Returned counts must match the subtype array lengths (6, 3, 6) that GetChannelState
			// reads.
			switch (MonitoringMode)
			{
				case ECGDeviceMonitoringMode.ECG:
				case ECGDeviceMonitoringMode.ECG_Cabrera:
					return 6;
                case ECGDeviceMonitoringMode.ECG_Nehb:
					return 3;
			}
			// Modes outside the switch report zero channels.
			return 0;
		}

		/// <summary>
		/// Sets supported electrodes.
		/// </summary>
		protected override void SetElectrodes()
		{
			electrodes = new ECGElectrode[] { ECGElectrode.N, ECGElectrode.R, ECGElectrode.L, ECGElectrode.F };
		}

		/// <summary>
		/// Get channel state.
		/// </summary>
		/// <param name="index">Index of channel.</param>
		/// <returns>Channel state.</returns>
		public override DeviceChannelState GetChannelState(int index)
		{
			switch (MonitoringMode)
			{
				case ECGDeviceMonitoringMode.ECG:
					// Settings are identical across modes; only the subtype changes. An index past
					// the mode's array throws IndexOutOfRangeException.
					return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SubTypes[index]);
				case ECGDeviceMonitoringMode.ECG_Nehb:
					return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, Nehb_SubTypes[index]);
				case ECGDeviceMonitoringMode.ECG_Cabrera:
					return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_Cabrera_SubTypes[index]);
			}
			// Any other mode yields null.
			return null;
		}

		#endregion
	}
}
