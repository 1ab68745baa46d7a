/*
 * Holds the XDA namespace's enum constants: network and protocol choices, baud codes and rates,
 * device states and error kinds, and many bit settings. Nothing here runs, so each member is only
 * a number. Some enums are single bits to OR together. Others pack several multi-bit fields into
 * one integer behind _Mask members. Several give two names to one value.
 */
namespace XDA
{
    public enum IpProtocol
    {
        IP_UDP = 0,
        IP_TCP = 1
    }

    public enum NetworkLayerProtocol
    {
        NLP_IPV4 = 0,
        NLP_IPV6 = 1,
        NLP_IPVX = 2
    }

    /// <summary>
    /// Each _Mask is the OR of its three axis bits: 0x0001|0x0002|0x0004 = 0x0007,
    /// 0x0008|0x0010|0x0020 = 0x0038, 0x0040|0x0080|0x0100 = 0x01C0. So (flags &amp; mask) != 0
    /// tells whether any axis of that sensor is flagged.
    /// </summary>
    public enum SnapshotStatusFlag
    {
        FSFL_ClipAccX       = 0x0001,
        FSFL_ClipAccY       = 0x0002,
        FSFL_ClipAccZ       = 0x0004,
        FSFL_ClipAccMask    = 0x0007,
        FSFL_ClipGyrX       = 0x0008,
        FSFL_ClipGyrY       = 0x0010,
        FSFL_ClipGyrZ       = 0x0020,
        FSFL_ClipGyrMask    = 0x0038,
        FSFL_ClipMagX       = 0x0040,
        FSFL_ClipMagY       = 0x0080,
        FSFL_ClipMagZ       = 0x0100,
        FSFL_ClipMagMask    = 0x01C0,
        FSFL_MagIsNew       = 0x0200,
        FSFL_BaroIsNew      = 0x0400,
        /// <summary>
        /// Spans bits 11 and 12, a two-bit field rather than one flag; (flags &amp; 0x1800)
        /// &gt;&gt; 11 gives a number from 0 to 3.
        /// </summary>
        FSFL_RotationMask   = 0x1800
    }

    public enum SnapshotType
    {
        ST_Awinda = 0,
        ST_Full = 1
    }

    public enum XsAccessControlMode
    {
        /// <summary>
        /// None is -1, outside the two list modes, so a default-initialised field of this type
        /// holds BlackList (0), not None.
        /// </summary>
        XACM_None = -1,
        XACM_BlackList = 0,
        XACM_WhiteList = 1
    }

    public enum XsAlignmentFrame
    {
        XAF_Sensor = 0,
        XAF_Local = 1
    }

    /// <summary>
    /// Codes are not ordered by speed: 460k8 is 0 and 4k8 is 11, and 921k6Legacy 0x80 and Invalid
    /// 0xFF lie outside the 0 to 14 run. Map codes to rates by name, never by comparing or doing
    /// arithmetic on the numbers.
    /// </summary>
    public enum XsBaudCode
    {
        XBC_4k8 = 11,
        XBC_9k6 = 9,
        XBC_19k2 = 7,
        XBC_38k4 = 5,
        XBC_57k6 = 4,
        XBC_115k2 = 2,
        XBC_230k4 = 1,
        XBC_460k8 = 0,
        XBC_921k6 = 10,
        XBC_921k6Legacy = 0x80,
        XBC_2MegaBaud = 12,
        XBC_3_5MegaBaud = 14,
        XBC_4MegaBaud = 13,
        XBC_Invalid = 0xFF
    }

    /// <summary>
    /// Each value is the rate in bits per second, so a cast gives it directly: (int)XBR_115k2 is
    /// 115200, and XBR_Invalid is 0.
    /// </summary>
    public enum XsBaudRate
    {
        XBR_Invalid = 0,
        XBR_4800 = 4800,
        XBR_9600 = 9600,
        XBR_19k2 = 19200,
        XBR_38k4 = 38400,
        XBR_57k6 = 57600,
        XBR_115k2 = 115200,
        XBR_230k4 = 230400,
        XBR_460k8 = 460800,
        XBR_921k6 = 921600,
        XBR_2000k = 2000000,
        XBR_3500k = 3500000,
        XBR_4000k = 4000000
    }

    public enum XsBoolean
    {
        XB_False = 0,
        XB_True = 1
    }

    /// <summary>
    /// Combined members are ORs of the single sources: AccGyr 3 = 1|2, AccMag 5 = 1|4, GyrMag 6 =
    /// 2|4, All 7 = 1|2|4.
    /// </summary>
    public enum XsCalibratedDataMode
    {
        XCDM_None = 0,
        XCDM_Acceleration = 1,
        XCDM_GyroscopeData = 2,
        XCDM_MagneticField = 4,
        XCDM_AccGyr = 3,
        XCDM_AccMag = 5,
        XCDM_GyrMag = 6,
        XCDM_All = 7
    }

    public enum XsComCallbackOptions
    {
        XSC_None = 0,
        XSC_LivePacket = 0x01,
        XSC_LivePackets = 0x02,
        XSC_RecordingPacket = 0x04,
        XSC_RecordingPackets = 0x08,
        XSC_All = 0x1F
    }

    public enum XsConnectivityState
    {
        XCS_Disconnected = 0,
        XCS_Rejected = 1,
        XCS_PluggedIn = 2,
        XCS_Wireless = 3,
        XCS_File = 4,
        XCS_Unknown = 5
    }

    /// <summary>
    /// One bit per serial control line, from DCD 0x001 up to RI 0x100, so lines can be OR-ed into
    /// one mask.
    /// </summary>
    public enum XsControlLine
    {
        XCL_DCD = 0x001,
        XCL_RD  = 0x002,
        XCL_TD  = 0x004,
        XCL_DTR = 0x008,
        XCL_GND = 0x010,
        XCL_DSR = 0x020,
        XCL_RTS = 0x040,
        XCL_CTS = 0x080,
        XCL_RI  = 0x100
    }

    public enum XsCoordinateSystem
    {
        CS_NorthWestUp = 0,
        CS_NorthEastDown = 1
    }

    public enum XsDataFlags
    {
        XSDF_None = 0,
        XSDF_Managed = 1,
        XSDF_FixedSize = 2,
        XSDF_Empty = 4
    }

    public enum XsDeviceErrorType
    {
        XERR_Unknown = 0,
        XERR_ImcuTimeout = 1,
        XERR_ImcuSettingsInvalid = 2,
        XERR_ImcuSettingsFailure = 3,
        XERR_ImcuEmtsWriteFailure = 4,
        XERR_ImcuEmtsReadFailure = 5,
        XERR_DspCrashed = 6,
        XERR_DspBootingTimeout = 7,
        XERR_DspSettingsInvalid = 8
    }

    /// <summary>
    /// Backed by uint so XDOF_All can be 0xFFFFFFFF with all 32 bits set; that value would not fit
    /// an int-backed enum.
    /// </summary>
    public enum XsDeviceOptionFlag : uint
    {
        XDOF_DisableAutoStore = 0x01,
        XDOF_DisableAutoMeasurement = 0x02,
        XDOF_EnableGpsBeidou = 0x04,
        XDOF_DisableGps = 0x08,
        XDOF_EnableMagAidedVru = 0x10,
        XDOF_None = 0x00,
        XDOF_All = 0xFFFFFFFF
    }

    public enum XsDeviceState
    {
        XDS_Initial = 0,
        XDS_Config = 1,
        XDS_Measurement = 2,
        XDS_WaitingForRecordingStart = 3,
        XDS_Recording = 4,
        XDS_FlushingData = 5,
        XDS_Destructing = 6
    }

    public enum XsErrorMode
    {
        XEM_Ignore = 0,
        XEM_IncreasePacketCounter = 1,
        XEM_IncreasePacketCounterAndSendError = 2,
        XEM_SendErrorAndGoToConfig = 3,
        XEM_Invalid = 4
    }

    public enum XsFloatFormat
    {
        FF_IEEE754Float = 0,
        FF_FixedPoint1220 = 1,
        FF_FixedPoint1632 = 2
    }

    /// <summary>
    /// XIR_GnssSvInfo and XIR_GpsSvInfo share the value 1. ToString of that value may return either
    /// name, and the two cannot both be case labels in one switch.
    /// </summary>
    public enum XsInfoRequest
    {
        XIR_BatteryLevel = 0,
        XIR_GnssSvInfo = 1,
        XIR_GpsSvInfo = 1
    }

    /// <summary>
    /// One bit per sentence type, so a set of sentences is an OR of members and XNST_None (0)
    /// selects none.
    /// </summary>
    public enum XsNmeaStringType
    {
        XNST_None    = 0x0000,
        XNST_HCHDM   = 0x0001,
        XNST_HCHDG   = 0x0002,
        XNST_TSS2    = 0x0004,
        XNST_PHTRO   = 0x0008,
        XNST_PRDID   = 0x0010,
        XNST_EM1000  = 0x0020,
        XNST_PSONCMS = 0x0040,
        XNST_HCMTW   = 0x0080,
        XNST_HEHDT   = 0x0100,
        XNST_HEROT   = 0x0200,
        XNST_GPGGA   = 0x0400,
        XNST_PTCF    = 0x0800
    }

    public enum XsOption
    {
        XSO_None = 0x00,
        XSO_Calibrate = 0x01,
        XSO_Orientation = 0x02,
        XSO_KeepLastLiveData = 0x04,
        XSO_RetainLiveData = 0x08,
        XSO_RetainRecordingData = 0x10,
        XSO_OrientationInLiveStream = 0x20,
        XSO_OrientationInRecordingStream = 0x40,
        XSO_All = 0x1F
    }

    public enum XsOrientationMode
    {
        OM_None = 0,
        OM_Euler = 1,
        OM_Quaternion = 2,
        OM_Matrix = 3
    }

    public enum XsOutputMode
    {
        XOM_None            = 0x0000,
        XOM_Temperature     = 0x0001,
        XOM_Calibrated      = 0x0002,
        XOM_Orientation     = 0x0004,
        XOM_Auxiliary       = 0x0008,
        XOM_Position        = 0x0010,
        XOM_Velocity        = 0x0020,
        XOM_Sdi             = 0x0200,
        XOM_Status          = 0x0800,
        XOM_GpsPvt_Pressure = 0x1000,
        XOM_Reserved        = 0x2000,
        XOM_Raw             = 0x4000,
        XOM_Mt9             = 0x8000
    }

    /// <summary>
    /// Packs several fields into one uint; read a field by masking and comparing, as in (s &amp;
    /// XOS_Timestamp_Mask) == XOS_Timestamp_SampleUtc. Several fields have a zero default
    /// (Quaternion, CalibratedMode_All, Float), and HasFlag with a zero value is always true. Only
    /// the mask-and-compare test tells them apart.
    /// </summary>
    public enum XsOutputSettings : uint
    {
        XOS_Timestamp_Mask                  = 0x00000003,
        XOS_Timestamp_None                  = 0x00000000,
        XOS_Timestamp_PacketCounter         = 0x00000001,
        XOS_Timestamp_SampleUtc             = 0x00000002,
        XOS_OrientationMode_Mask            = 0x0000000C,
        XOS_OrientationMode_Quaternion      = 0x00000000,
        XOS_OrientationMode_Euler           = 0x00000004,
        XOS_OrientationMode_Matrix          = 0x00000008,
        XOS_CalibratedMode_All              = 0x00000000,
        XOS_CalibratedMode_AccGyrMag_Mask   = 0x00000070,
        XOS_CalibratedMode_Mask             = 0x00000070,
        XOS_CalibratedMode_Acc_Mask         = 0x00000010,
        /// <summary>
        /// Within the 0x70 field, a set bit marks a source left out: AccOnly 0x60 = Gyr_Mask 0x20 |
        /// Mag_Mask 0x40, and GyrOnly 0x50 = Acc_Mask | Mag_Mask. All (0) leaves all three in.
        /// </summary>
        XOS_CalibratedMode_AccOnly          = 0x00000060,
        XOS_CalibratedMode_AccGyrOnly       = 0x00000040,
        XOS_CalibratedMode_AccMagOnly       = 0x00000020,
        XOS_CalibratedMode_Gyr_Mask         = 0x00000020,
        XOS_CalibratedMode_GyrOnly          = 0x00000050,
        XOS_CalibratedMode_GyrMagOnly       = 0x00000010,
        XOS_CalibratedMode_Mag_Mask         = 0x00000040,
        XOS_CalibratedMode_MagOnly          = 0x00000030,
        XOS_Status_Compact                  = 0x00000000,
        XOS_Status_Detailed                 = 0x00000080,
        XOS_Dataformat_Mask                 = 0x00000300,
        XOS_Dataformat_Float                = 0x00000000,
        XOS_Dataformat_F1220                = 0x00000100,
        XOS_Dataformat_Fp1632               = 0x00000200,
        /// <summary>
        /// Double equals the whole 0x300 mask, so (s &amp; Double) != 0 is also true for F1220 and
        /// Fp1632. Compare (s &amp; XOS_Dataformat_Mask) == XOS_Dataformat_Double to single it out.
        /// </summary>
        XOS_Dataformat_Double               = 0x00000300,
        XOS_AuxiliaryMode_Mask              = 0x00000C00,
        XOS_AuxiliaryMode_Ain1_Mask         = 0x00000400,
        XOS_AuxiliaryMode_Ain2_Mask         = 0x00000800,
        /// <summary>
        /// Ain1 has the value of Ain2_Mask (0x800), and Ain2 has that of Ain1_Mask (0x400). Test
        /// with these named values rather than deriving one from the other's mask.
        /// </summary>
        XOS_AuxiliaryMode_Ain1              = 0x00000800,
        XOS_AuxiliaryMode_Ain2              = 0x00000400,
        XOS_PositionMode_Mask               = 0x0001C000,
        XOS_PositionMode_Lla_Wgs84          = 0x00000000,
        XOS_VelocityMode_Mask               = 0x00060000,
        XOS_VelocityMode_Ms_Xyz             = 0x00000000,
        XOS_GpsInGpsPvt                     = 0x00000000,
        XOS_NoGpsInGpsPvt                   = 0x00080000,
        XOS_ExtendedTemperature_Mask        = 0x01000000,
        XOS_SampleTimeFine_Mask             = 0x02000000,
        /// <summary>
        /// Bit 31; it fits only because the enum is uint-backed.
        /// </summary>
        XOS_Coordinates_Ned                 = 0x80000000
    }

    public enum XsPortLinesOptions
    {
        XPLO_Invalid    = 0x00,
        XPLO_RTS_Set    = 0x01,
        XPLO_RTS_Clear  = 0x02,
        XPLO_RTS_Ignore = 0x04,
        XPLO_DTR_Set    = 0x08,
        XPLO_DTR_Clear  = 0x10,
        XPLO_DTR_Ignore = 0x20,
        /// <summary>
        /// Each All_ member ORs the matching RTS and DTR bits: All_Set 0x09 = 0x01|0x08, All_Clear
        /// 0x12 = 0x02|0x10, All_Ignore 0x24 = 0x04|0x20.
        /// </summary>
        XPLO_All_Set    = 0x09,
        XPLO_All_Clear  = 0x12,
        XPLO_All_Ignore = 0x24
    }

    public enum XsProcessingFlag
    {
        XPF_EnableInitialGyroBiasUpdate = 1,
        XPF_FixedGravity = 2
    }

    public enum XsProtocolType
    {
        XPT_Xbus = 0,
        XPT_Nmea = 1,
        XPT_ImarFsas = 2,
        XPT_ImarIfog = 3
    }

    public enum XsRejectReason
    {
        XRR_Unknown = 0,
        XRR_VersionMismatch = 1,
        XRR_Blacklisted = 2,
        XRR_StationIsDisconnecting = 3,
        XRR_SystemIsOperational = 4
    }

    public enum XsResetMethod
    {
        XRM_StoreAlignmentMatrix = 0,
        XRM_Heading = 1,
        XRM_Object = 3,
        XRM_Inclination = 3,
        XRM_Alignment = 4,
        XRM_Global = 4,
        XRM_DefaultHeading = 5,
        XRM_DefaultInclination = 6,
        XRM_DefaultAlignment = 7,
        XRM_None = 8
    }

    public enum XsSatInfoFlags
    {
        /// <summary>
        /// The low three bits hold a quality number from 0 to 7, not separate flags. For 0x1D:
        /// &amp; 0x07 gives 5 (CodeCarrierTimeOk1), &amp; 0x08 gives 0x08 (used), &amp; 0x30 gives
        /// 0x10 (healthy), and &amp; 0x40 gives 0 (no differential).
        /// </summary>
        XSIF_SignalQualityIndicator_Mask = 0x07,
        XSIF_SignalQualityIndicator_NoSignal = 0,
        XSIF_SignalQualityIndicator_Searching = 1,
        XSIF_SignalQualityIndicator_Acquired = 2,
        XSIF_SignalQualityIndicator_Unusable = 3,
        XSIF_SignalQualityIndicator_CodeTimeOk = 4,
        XSIF_SignalQualityIndicator_CodeCarrierTimeOk1 = 5,
        XSIF_SignalQualityIndicator_CodeCarrierTimeOk2 = 6,
        XSIF_SignalQualityIndicator_CodeCarrierTimeOk3 = 7,
        XSIF_UsedForNavigation_Mask = 0x08,
        XSIF_UsedForNavigation_Used = 0x08,
        XSIF_HealthFlag_Mask = 0x30,
        XSIF_HealthFlag_Unknown = 0x00,
        XSIF_HealthFlag_Healthy = 0x10,
        XSIF_HealthFlag_Unhealthy = 0x20,
        XSIF_Differential_Mask = 0x40,
        XSIF_Differential_Available = 0x40
    }
}
