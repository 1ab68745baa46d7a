using System;
using System.Runtime.InteropServices;
using System.Windows;

using MelraVex.Common;
using MelraVex.MathLib.Filters;
using MelraVex.Devices.PositionSensors.Properties;

using XDA;

namespace MelraVex.Devices.PositionSensors
{
    public delegate void PositionSensorDataSynchronizerHandler(object sender, PositionSensorDataSynchronizerEventArgs e);
    public delegate void SignalLevelChangedDelegate(object sender, float signalLevel);
    public delegate void TemperatureChangedDelegate(object sender, float temperature);

    /// <summary>
    /// Describes sensor channels.
    /// </summary>
    [Flags]
    public enum PositionSensorsChannels : byte
    {
        /// <summary>
        /// These have the same bit values as Navigation, Magnetometer and EMG in
        /// NSPositionSensorTransmitMode, so a channel set maps onto a transmit mode bit for bit.
        /// UseDataStorage (0x80) has no channel.
        /// </summary>
        Navigation      = 0x01,
        Magnetometer    = 0x02,
        EMG             = 0x04
    }

    /// <summary>
    /// Describes sensor connection state.
    /// </summary>
    public enum PositionSensorState
    {
        /// <summary>
        /// Has no connection.
        /// </summary>
        Disconnected,
        /// <summary>
        /// Establishing connection.
        /// </summary>
        Connecting,
        /// <summary>
        /// Connection is established, but not transmitting data.
        /// </summary>
        Connected,
        /// <summary>
        /// Connection is established and data is coming.
        /// </summary>
        Transmitting
    }

    /// <summary>
    /// Describes model of position sensor.
    /// </summary>
    public enum PositionSensorModel
    {
        /// <summary>
        /// Hardware sensor.
        /// </summary>
        Melravex,
        /// <summary>
        /// Emulated sensor.
        /// </summary>
        Emulator,
        Xsens,
        /// <summary>
        /// Hardware sensor NeuroSens (the same as Melravex).
        /// </summary>
        NeuroSens = Melravex
    }

    /// <summary>
    /// Describes position sensor EMG electrode breaks.
    /// </summary>
	[Flags]
    public enum PositionSensorEMGElectrodeBreaks : byte
    {
        /// <summary>
        /// Each electrode has one bit, so breaks combine: Black and Red broken gives 5. NoBreaks
        /// (0) means no bit is set.
        /// </summary>
        NoBreaks = 0,
        Black = 1,
        Yellow = 2,
        Red = 4,
        Purple = 8,
        /// <summary>
        /// Electrodes by channel: black (-) and red (+) belong to channel 1, yellow (-) and purple (+)
        /// to channel 2.
        /// </summary>
        Channel1Negative = Black,
        Channel1Positive = Red,
        Channel2Negative = Yellow,
        Channel2Positive = Purple
    }

		/// <summary>
		/// Motion sensor acceleration.
		/// </summary>
		public enum NSPositionSensorAccResolution : byte
		{
			/// <summary>
			/// The stored value is a device code, not the range: 3 selects ±16 g.
			/// </summary>
			res_16g     = 3, // set full scale range +/- 16G
		}

		internal enum NSPositionSensorCommand : byte
		{
			Blink                   = 0x01,
			DeviceData              = 0x02, // Response only
			GlobalCounter           = 0x03, // Response only
			SetResolution           = 0x0F,
			RebootInDFUMode         = 0xA5,
			StartStop               = 0xAA,
			Calibrations            = 0xAB,
			DeviceInfo              = 0xAC,
			GUIDStatus              = 0xAD,
			/// <summary>
			/// SetSamplingRate and BatteryInfo share 0xAE. With duplicate values a switch can hold
			/// only one of them as a case label, and ToString of 0xAE may give either name.
			/// </summary>
			SetSamplingRate         = 0xAE,
			BatteryInfo             = 0xAE, // Response only
			Status                  = 0xAF,
			ImpedanceMode           = 0xB1,
			ImpedanceCalibrations   = 0xB2, // Response only
			SystemSector            = 0xC3,

			WriteWiFiSettings       = 0xD5,
			ReadWiFiSettings        = 0xD6,            

			DeviceMessage           = 0xDD, // Response with command message (can be received in any command/request and has special unique processing


			// SD Card commands (PositionSensorCommandDestination == PositionSensorCommandDestination.SDCard)
			SDCardReadInfo              = 0xE0, // read info about SD-card (total memory, etc.)              
			SDCardReadSector            = 0xE1, // read SD-card sector
			SDCardReadBlock             = 0xE2, // obsolete. read block of SD-card sectors
			SDCardReadBlockCancel       = 0xE3, // cancel read block

			SDCardFormatRecordTable     = 0xE4, // format record table
			SDCardEraseMemory           = 0xE5, // erase all memory

			SDCardReadRecordTable       = 0xE6, // read record table

			SDCardReadRecord            = 0xE7, // read record
			SDCardSetRecordParams       = 0xE8, // set record write parameters
			SDCardReadRecordHeader      = 0xE9, // read record header

            ReadFirmwareInfo            = 0xF0  // read firmware info string (device model, hw and sw versions)
		}

		internal enum NSPositionSensorCommandDestination : byte
		{
			BaseFunctions   = 0x00,
			ACC             = 0x01,
			GYRO            = 0x02,
			MAG             = 0x03,
			ADS1294         = 0x04,

            SDCard          = 0x05,
		}

		public enum NSPositionSensorGyroResolution : byte
		{
			res_2000	= 0x04,             // 2000 dps
		}

		public enum NSPositionSensorBatteryChargeStatus : byte
		{
			NoCharge        = 0,
			Precharge       = 1,
			QuickCharge     = 2,
			CompletionOfCharge = 3
		}


		/// <summary>
		/// Pack = 1 keeps the layout byte-exact at 1+1+1+2+1 = 6 bytes. Default packing would move
		/// PacketSize to offset 4 and make the struct 8 bytes. PacketSize marshals in machine byte
		/// order, which is little-endian on Windows.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct NSPositionSensorPacketHeader
		{
			public byte StartPacketMarker;
			public byte FrameCounter;
			public NSPositionSensorCommand Command;
			public UInt16 PacketSize;
			public byte CRC;
		}
        
		/// <summary>
		/// This is 6 bytes with Pack = 1 (4 + 2). Default packing would pad it to 8.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct NSPositionSensorGlobalCounter
		{
			public Int32 SyncCounter;
			public UInt16 Attempt;

		}

		/// <summary>
		/// This is 7 bytes with Pack = 1 (4 + 1 + 1 + 1).
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct NSPositionSensorDeviceDataHeader
		{
			public int SyncCounter;
			public byte EmgSamples;
			public byte NaviSamples;
			public byte MagSamples;
		}

		/// <summary>
		/// The struct is 69 bytes: 60 of EMG_Data, 3 status bytes, then 2 + 4. The private status
		/// fields fill offsets 60–62, and removing them would shift EMGFrequency and SyncCounter
		/// from offsets 63 and 65.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct NSPositionSensorEMGData
		{
			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
            public byte[] EMG_Data;
			private byte ADS_Status_0;
			private byte ADS_Status_1;
			private byte ADS_Status_2;

			public UInt16 EMGFrequency;
			public Int32 SyncCounter;
		}

	    /// <summary>
	    /// The struct is 8 bytes: 1 + 1 + 2 + 2 + 2. Check ChargeStatus before reading Current or
	    /// Voltage, because under NoCharge neither is listed as valid.
	    /// </summary>
	    [StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct NSPositionSensorBatteryInfo
		{
			public NSPositionSensorBatteryChargeStatus ChargeStatus;
			public Byte ChargePercent;
			public Int16 Current;       // This value is absolutely valid when (ChargeStatus == QuickCharge || ChargeStatus == CompletionOfCharge) 
			public Int16 Voltage;       // This value is absolutely valid when (ChargeStatus == Precharge || ChargeStatus == QuickCharge || ChargeStatus == CompletionOfCharge) 
			public Int16 TemperatureX10;
		}

        /// <summary>
        /// Off (0) stops every stream. UseDataStorage sits in the top bit, apart from the channel
        /// bits; for example, Navigation | EMG | UseDataStorage = 0x85.
        /// </summary>
        [Flags]
        internal enum NSPositionSensorTransmitMode : byte
        {
            Off = 0,
            Navigation = 0x01,
            Magnetometer = 0x02,
            EMG = 0x04,
            UseDataStorage = 0x80
        }

		/// <summary>
		/// Within each group the low byte is shared (0x00 battery, 0x02 system, 0x03 SD-card), and
		/// the high byte numbers the message.
		/// </summary>
		internal enum NSPositionSensorMessage : ushort
		{

			// Battery commands messages
			FuelGaugeEepromWritten      = 0x0000, // FuelGauge Eeprom has been successfully written
			FuelGaugeEepromLocked       = 0x0100, // FuelGauge Eeprom has been locked
			

			// System commands messages
			SysNvmBlockWritten          = 0x0002, // System NVM block has been successfully written

			/// <summary>
			/// For example, address 24 with length 10 ends at 34 and is rejected.
			/// </summary>
			TooLongDataBlock            = 0x0102, // Address + length exceeds System data block (32 bytes)
			WrongBlockAddress           = 0x0202, // Wrong (out-of-range) address of data block
			/// <summary>
			/// FormatCompleted and SdCardHasBeenFormatted both equal 0x0203, so they are one value.
			/// Only one can be a switch case, and either name may be printed.
			/// </summary>
			FormatCompleted             = 0x0203, // Format operation has been successfully completed
			SelectedBlockIsOutOfScope   = 0x0302, // Selected block is out of scope
			WrongGuidForWriting         = 0x0402, // Operation can`t be executed until set correct device guid

			// Read SD Card information command
			SdCardNotRecognized         = 0x0103, // SD-card has not been recognized and not initialized

			// Format command
			SdCardHasBeenFormatted      = 0x0203, // SD-card has been formatted (special record table structure has been written)

			// Erase command
			SdCardHasBeenErased         = 0x0303, // SD-card has been erased (0xFF is written to the every byte)

			// Read record table/record header commands
			SdCardSectorOutOfRange      = 0x0403, // attempt to read sector out of range

			// Read record command
			SdCardRequestedRangeOutOfRecord     = 0x0503,   // attempt to read data out of the requested record range
			SdCardRecordIndexOutOfRange         = 0x0603,   // record index is out of range (>= MaximumRecordsCount)
			SdCardRequestedZeroLengthBlock      = 0x0703,   // length of requested data block is 0

			// All read commands
			SdCardInvalidTableSignature     = 0x0803,   // table has wrong signature
			SdCardInvalidTableChecksum      = 0x0903,   // table has wrong checksum (computed at last loading / write operation)

			// Read record command, Read record header command
			SdCardInvalidRecordHeaderSignature  = 0x0A03,   // record has wrong header signature
			SdCardInvalidRecordHeaderChecksum   = 0x0B03,   // record has wrong checksum of header (computed at last open / read / write operation)

			// Record data writing monitor
			SdCardMaximumRecordsCountHasBeenReached = 0x0C03,   // maximum (predefined) count of records has been reached, new record can`t be written

			// Suspend operation
			SdCardDownloadingHasBeenAborted     = 0x0D03,   // downloading has been aborted (or blockwise reading operation has been cancelled) by the external control

			// Record package writing operation
			SdCardOutOfMemoryRequestedRange     = 0x0E03,   // prepare writing operation fails (attempt to write out of allocated range or no continuous free space is founded)
			SdCardMemoryIsFull                  = 0x0F03,   // prepare writing operation fails (the SD-memory is full, all reserved ranges are allocated, no free space is available at all)

			// Write package command/operation
			SdCardWriteTimeout                  = 0x1003,   // SD-card write package operation timeout
		}

		/// <summary>
		/// The struct is 12 bytes of three Int32 fields, so Offset and Count cannot exceed 2^31 − 1
		/// bytes. A Count of 0 is answered with SdCardRequestedZeroLengthBlock.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct NSPositionSensorReadRecordParams
		{
			public Int32 Index;     // record index
			public Int32 Offset;    // record offset (bytes)
			public Int32 Count;     // requested bytes count
		}

		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		internal struct NSPositionSensorImpedanceData
		{
			public PositionSensorImpedanceType Type;
			public Byte Impedance;
		}

    	public enum PositionSensorImpedanceType : Byte
		{
			CH1Plus     = 0,
			CH1Minus    = 1,
			CH2Plus     = 2,
			CH2Minus    = 3,
			RLD         = 4
    	}

}
