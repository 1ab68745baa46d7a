using System;
using MelraVex.Common;

namespace MelraVex.Devices
{
	/// <summary>
	/// Cardio device "VNSRhythm".
	/// </summary>
	public class VNSRhythm : PolySpectrum8Ancestor
	{
		#region Static Functions

		/// <summary>
		/// Get devices' serial numbers.
		/// </summary>
		/// <returns>Serial numbers of "VNSRhythm" devices.</returns>
		public static string[] GetSerialNumbers()
			{return NSUSB2.EnumSerials(ECGDeviceUSBPIDs.PID_VNSRhythm);}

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
		/// Array order is channel order: GetChannelState maps index i to entry i, so the Cabrera
		/// sequence aVL, ECG1, Invert_aVR, ECG2, aVF, ECG3 must stay as listed.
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
		public VNSRhythm()
		{
			Initialize();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="serialNo">Serial number of device file.</param>
		public VNSRhythm(string serialNo)
			:base(serialNo)
		{
			// Runs after the base constructor, so these values replace any the base set.
			Initialize();
		}

		/// <summary>
		/// Initialize parameters.
		/// </summary>
		private void Initialize()
		{
			// Must stay equal to the id passed to EnumSerials in GetSerialNumbers.
			PID = ECGDeviceUSBPIDs.PID_VNSRhythm;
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
			// Each count must equal the length of the subtype array GetChannelState indexes for
			// that mode.
			switch (MonitoringMode)
			{
				case ECGDeviceMonitoringMode.ECG:
				case ECGDeviceMonitoringMode.ECG_Cabrera:
					return 6;
                case ECGDeviceMonitoringMode.ECG_Nehb:
					return 3;
			}
			// Any mode not listed above reports no channels.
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
					// All three modes share these settings and differ only in subtype; an index at
					// or past the mode's channel count throws IndexOutOfRangeException.
					return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_SubTypes[index]);
				case ECGDeviceMonitoringMode.ECG_Nehb:
					return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, Nehb_SubTypes[index]);
				case ECGDeviceMonitoringMode.ECG_Cabrera:
					return new DeviceChannelState(2000, 0, 0.05f, 0.6f, false, CurveType.ECG, ECG_Cabrera_SubTypes[index]);
			}
			// Unlisted modes give null rather than a channel state.
			return null;
		}

		#endregion
	}
}
