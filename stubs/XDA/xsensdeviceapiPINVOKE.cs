// Stand-in for the native side of Xsens's XDA binding (the generated xsensdeviceapiPINVOKE class, whose
// members P/Invoke Xsens's device library). That library cannot be had here, so no native library is
// loaded: every member answers as a system with no Xsens device attached. Objects that the binding
// creates get fresh opaque handles that hold nothing, save the value objects (XsString, XsDeviceId), which
// keep the value they are built with and return it; a port scan yields an empty list, opening a port
// and every device command fail (false), device queries give 0, "" or no object (a zero pointer), while the pure math
// helpers (XsMath constants, deg2rad, …) compute their values, and no
// native error is ever pending. Names and argument types follow the calls in MelraVex.Devices.PositionSensors/src/XDA and
// stubs/XDA/XsProxies.cs.
namespace XDA {

using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;

internal class xsensdeviceapiPINVOKE {
  /// <summary>No native error is ever recorded.</summary>
  public class SWIGPendingException {
    /// <summary>
    /// Always false and Retrieve always gives null, so no native error ever turns into a thrown
    /// exception; the generated class keeps errors raised on the native side until the caller
    /// retrieves them.
    /// </summary>
    public static bool Pending => false;
    public static Exception Retrieve() => null;
  }

  static long lastObject;
  /// <summary>A new native object: a fresh non-zero handle.</summary>
  static IntPtr NewObject() => new IntPtr(Interlocked.Increment(ref lastObject));

  /// <summary>The values of the value objects (XsString, XsDeviceId) by handle.</summary>
  static readonly ConcurrentDictionary<IntPtr, object> values = new ConcurrentDictionary<IntPtr, object>();
  /// <summary>A new value object holding the value.</summary>
  static IntPtr NewValue(object value) { IntPtr handle = NewObject(); values[handle] = value; return handle; }
  static T ValueOf<T>(HandleRef handle, T none) => values.TryGetValue(handle.Handle, out object value) ? (T)value : none;

  public static string __LOC___get() => "";
  public static int _CRT_SECURE_CPP_OVERLOAD_STANDARD_NAMES_get() => 0;
  public static int _WIN32_IE_get() => 0;
  public static int _WIN32_WINDOWS_get() => 0;
  public static int _WIN32_WINNT_get() => 0;
  public static double asinClamped(double jarg1) => Math.Asin(Math.Max(-1, Math.Min(1, jarg1)));
  public static int ATMEL_BORROWED_PRODUCT_ID_get() => 0;
  public static int ATMEL_VENDOR_ID_get() => 0;
  public static int bias_get() => 0;
  /// <summary>
  /// Every CBR_ constant gives 0 here, while the Windows constants of these names are the baud
  /// rates themselves (CBR_9600 is 9600).
  /// </summary>
  public static int CBR_110_get() => 0;
  public static int CBR_115200_get() => 0;
  public static int CBR_1200_get() => 0;
  public static int CBR_128000_get() => 0;
  public static int CBR_14400_get() => 0;
  public static int CBR_19200_get() => 0;
  public static int CBR_2400_get() => 0;
  public static int CBR_256000_get() => 0;
  public static int CBR_300_get() => 0;
  public static int CBR_38400_get() => 0;
  public static int CBR_4800_get() => 0;
  public static int CBR_56000_get() => 0;
  public static int CBR_57600_get() => 0;
  public static int CBR_600_get() => 0;
  public static int CBR_9600_get() => 0;
  /// <summary>
  /// The four baud-rate conversions (codeToRate, numericToRate, rateToCode, rateToNumeric) all
  /// return 0, whatever the input, instead of converting between rate codes and numbers.
  /// </summary>
  public static int codeToRate(int jarg1) => 0;
  public static double deg2rad(double jarg1) => jarg1 * Math.PI / 180;
  public static double deg2radValue_get() => Math.PI / 180;
  /// <summary>
  /// Only drops the stored value of a value object; no memory is freed and plain handles are never
  /// reused, whereas the library's delete functions free the native object.
  /// </summary>
  public static void delete_object(HandleRef jarg1) => values.TryRemove(jarg1.Handle, out _);
  /// <summary>
  /// These delete functions do nothing at all here; in the library they free the object behind the
  /// handle.
  /// </summary>
  public static void delete_XsCallback(HandleRef jarg1) { }
  public static void delete_XsDataPacket(HandleRef jarg1) { }
  public static void delete_XsDevice(HandleRef jarg1) { }
  public static void delete_XsDeviceConfiguration(HandleRef jarg1) { }
  public static void delete_XsDeviceConfigurationException(HandleRef jarg1) { }
  public static void delete_XsDeviceId(HandleRef jarg1) => values.TryRemove(jarg1.Handle, out _);
  public static void delete_XsDeviceIdArray(HandleRef jarg1) { }
  public static void delete_XsDeviceIdArrayImpl(HandleRef jarg1) { }
  public static double denormalized_get() => double.Epsilon;
  public static long doubleToInt64(double jarg1) => (long)Math.Round(jarg1, MidpointRounding.AwayFromZero);
  public static int doubleToLong(double jarg1) => (int)Math.Round(jarg1, MidpointRounding.AwayFromZero);
  public static double e_get() => Math.E;
  public static double epsilon_get() => 2.220446049250313e-16;
  public static double four_get() => 4;
  public static int FSFL_ClipAccShift_get() => 0;
  public static int FSFL_ClipGyrShift_get() => 0;
  public static int FSFL_ClipMagshift_get() => 0;
  public static int FSFL_RotationShift_get() => 0;
  /// <summary>
  /// The vendor id constants (FTDI, ATMEL, ST and XSENS) give 0 here instead of USB vendor ids.
  /// </summary>
  public static int FTDI_VENDOR_ID_get() => 0;
  public static IntPtr g_xsByteArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsDeviceIdArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsDevicePtrArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsFilterProfileArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsInt64ArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsIntArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsMessageArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsOutputConfigurationArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsPortInfoArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsStringArrayDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsStringDescriptor_get() => IntPtr.Zero;
  public static IntPtr g_xsSyncSettingArrayDescriptor_get() => IntPtr.Zero;
  public static void getDateAsString__SWIG_0(string jarg1, HandleRef jarg2) { }
  public static void getDateAsString__SWIG_1(string jarg1) { }
  public static IntPtr getDateAsString__SWIG_2(HandleRef jarg1) => NewObject();
  public static IntPtr getDateAsString__SWIG_3() => NewObject();
  /// <summary>
  /// Date, time and time-stamp queries give 0, and the string forms give handles that hold no text,
  /// where the library reports the current clock.
  /// </summary>
  public static long getDateTime__SWIG_0(HandleRef jarg1) => 0;
  public static long getDateTime__SWIG_1() => 0;
  public static void getTimeAsString__SWIG_0(string jarg1, HandleRef jarg2) { }
  public static void getTimeAsString__SWIG_1(string jarg1) { }
  public static IntPtr getTimeAsString__SWIG_2(HandleRef jarg1) => NewObject();
  public static IntPtr getTimeAsString__SWIG_3() => NewObject();
  public static uint getTimeOfDay__SWIG_0(HandleRef jarg1, HandleRef jarg2) => 0;
  public static uint getTimeOfDay__SWIG_1(HandleRef jarg1) => 0;
  public static uint getTimeOfDay__SWIG_2() => 0;
  public static double halfPi_get() => Math.PI / 2;
  public static double hugeValue_get() => double.MaxValue;
  public static double infinity_get() => double.PositiveInfinity;
  public static void initializeTime() { }
  public static int max_get() => 0;
  public static int maxUnbiased_get() => 0;
  public static IntPtr milliSecPerDay_get() => NewObject();
  public static double minusHalfPi_get() => -Math.PI / 2;
  public static double minusOne_get() => -1;
  public static double minusPt5_get() => -0.5;
  public static double minusTwo_get() => -2;
  /// <summary>
  /// Returns at once instead of sleeping for the given milliseconds; udelay does the same for
  /// microseconds.
  /// </summary>
  public static void msleep(uint jarg1) { }
  public static IntPtr new_XsCallback() => NewObject();
  public static IntPtr new_XsControl() => NewObject();
  public static IntPtr new_XsDataPacket__SWIG_0(HandleRef jarg1) => NewObject();
  public static IntPtr new_XsDataPacket__SWIG_1() => NewObject();
  public static IntPtr new_XsDataPacket__SWIG_2(HandleRef jarg1) => NewObject();
  public static IntPtr new_XsDevice(HandleRef jarg1) => NewObject();
  public static IntPtr new_XsDeviceConfiguration__SWIG_0(ushort jarg1) => NewObject();
  public static IntPtr new_XsDeviceConfiguration__SWIG_1() => NewObject();
  public static IntPtr new_XsDeviceConfiguration__SWIG_2(HandleRef jarg1) => NewObject();
  public static IntPtr new_XsDeviceConfigurationException() => NewObject();
  public static IntPtr new_XsDeviceId__SWIG_0(uint jarg1) => NewValue(jarg1);
  public static IntPtr new_XsDeviceId__SWIG_1() => NewValue(0u);
  public static IntPtr new_XsDeviceId__SWIG_2(HandleRef jarg1) => NewValue(ValueOf(jarg1, 0u));
  public static IntPtr new_XsDeviceIdArray__SWIG_0(uint jarg1, HandleRef jarg2) => NewObject();
  public static IntPtr new_XsDeviceIdArray__SWIG_1(uint jarg1) => NewObject();
  public static IntPtr new_XsDeviceIdArray__SWIG_2() => NewObject();
  public static IntPtr new_XsDeviceIdArray__SWIG_3(HandleRef jarg1) => NewObject();
  public static IntPtr new_XsDeviceIdArray__SWIG_4(HandleRef jarg1, uint jarg2, int jarg3) => NewObject();
  public static IntPtr new_XsDeviceIdArray__SWIG_5(HandleRef jarg1, uint jarg2) => NewObject();
  public static IntPtr new_XsDeviceIdArrayImpl__SWIG_0(uint jarg1, HandleRef jarg2) => NewObject();
  public static IntPtr new_XsDeviceIdArrayImpl__SWIG_1(uint jarg1) => NewObject();
  public static IntPtr new_XsDeviceIdArrayImpl__SWIG_2() => NewObject();
  public static IntPtr new_XsDeviceIdArrayImpl__SWIG_3(HandleRef jarg1) => NewObject();
  public static IntPtr new_XsDeviceIdArrayImpl__SWIG_4(HandleRef jarg1, uint jarg2, int jarg3) => NewObject();
  public static IntPtr new_XsDeviceIdArrayImpl__SWIG_5(HandleRef jarg1, uint jarg2) => NewObject();
  /// <summary>
  /// The data identifier and frequency are dropped; the handle stores nothing, so the configuration
  /// cannot be read back.
  /// </summary>
  public static IntPtr new_XsOutputConfiguration(int jarg1, ushort jarg2) => NewObject();
  public static IntPtr new_XsOutputConfigurationArray() => NewObject();
  /// <summary>
  /// Port name and baud rate are dropped: the new handle holds no value, so portName() on it later
  /// gives an empty string.
  /// </summary>
  public static IntPtr new_XsPortInfo(HandleRef jarg1, int jarg2) => NewObject();
  /// <summary>
  /// XsString keeps its text, so XsString_toString gives back exactly the string passed in;
  /// XsDeviceId keeps its number in the same way.
  /// </summary>
  public static IntPtr new_XsString(string jarg1) => NewValue(jarg1);
  public static int numericToRate(int jarg1) => 0;
  public static double one_get() => 1;
  public static double pi_get() => Math.PI;
  public static double pow2(double jarg1) => jarg1 * jarg1;
  public static double pow3(double jarg1) => jarg1 * jarg1 * jarg1;
  public static double pt25_get() => 0.25;
  public static double pt5_get() => 0.5;
  public static int QT_NO_DEBUG_get() => 0;
  public static double rad2deg(double jarg1) => jarg1 * 180 / Math.PI;
  public static double rad2degValue_get() => 180 / Math.PI;
  public static int rateToCode(int jarg1) => 0;
  public static int rateToNumeric(int jarg1) => 0;
  public static IntPtr secPerDay_get() => NewObject();
  public static double sqrt2_get() => Math.Sqrt(2);
  public static double sqrtDenormalized_get() => Math.Sqrt(double.Epsilon);
  public static double sqrtEpsilon_get() => Math.Sqrt(2.220446049250313e-16);
  public static double sqrtHalf_get() => Math.Sqrt(0.5);
  public static int ST_VENDOR_ID_get() => 0;
  /// <summary>
  /// Every THREAD_PRIORITY_ constant gives 0 here, while Windows defines them as distinct levels
  /// (THREAD_PRIORITY_HIGHEST is 2, THREAD_PRIORITY_IDLE is -15).
  /// </summary>
  public static int THREAD_PRIORITY_ABOVE_NORMAL_get() => 0;
  public static int THREAD_PRIORITY_BELOW_NORMAL_get() => 0;
  public static int THREAD_PRIORITY_HIGHEST_get() => 0;
  public static int THREAD_PRIORITY_IDLE_get() => 0;
  public static int THREAD_PRIORITY_LOWEST_get() => 0;
  public static int THREAD_PRIORITY_NORMAL_get() => 0;
  public static int THREAD_PRIORITY_TIME_CRITICAL_get() => 0;
  public static IntPtr timeStampMax_get() => NewObject();
  public static long timeStampNow__SWIG_0(HandleRef jarg1) => 0;
  public static long timeStampNow__SWIG_1() => 0;
  public static double tinyValue_get() => 2.2250738585072014e-308;
  public static string toXsString__SWIG_0(int jarg1) => "";
  public static string toXsString__SWIG_1(int jarg1) => "";
  public static double two_get() => 2;
  public static double twoPi_get() => 2 * Math.PI;
  public static void udelay(ulong jarg1) { }
  public static int unbiased(int jarg1) => 0;
  public static int unknown_get() => 0;
  public static int unknownUnbiased_get() => 0;
  public static int WINVER_get() => 0;
  public static void xdaSetLogPath(HandleRef jarg1) { }
  public static void xdaTerminate() { }
  /// <summary>
  /// Fills nothing in, so the version object passed in is left as it was.
  /// </summary>
  public static void xdaVersion(HandleRef jarg1) { }
  public static int XEMTS_SIZE_get() => 0;
  public static int XS_AMDSETTING_DISABLED_get() => 0;
  public static int XS_AMDSETTING_ENABLED_get() => 0;
  public static int XS_AUTO_SAVE_FRAMES_get() => 0;
  public static int XS_BID_BROADCAST_get() => 0;
  public static int XS_BID_DYNAMIC_get() => 0;
  public static int XS_BID_INVALID_get() => 0;
  public static int XS_BID_MASTER_get() => 0;
  public static int XS_BID_MT_get() => 0;
  /// <summary>
  /// These XS_CONF_, XS_LEN_, XS_PERIOD_ and other XS_ constants all give 0 here; in the library
  /// the length and size constants are byte counts and never 0.
  /// </summary>
  public static int XS_CONF_BLOCKLEN_get() => 0;
  public static int XS_CONF_DATALENGTH_get() => 0;
  public static int XS_CONF_DATALENGTHLEN_get() => 0;
  public static int XS_CONF_DATE_get() => 0;
  public static int XS_CONF_DATELEN_get() => 0;
  public static int XS_CONF_DID_get() => 0;
  public static int XS_CONF_DIDLEN_get() => 0;
  public static int XS_CONF_MASTERDID_get() => 0;
  public static int XS_CONF_MASTERDIDLEN_get() => 0;
  public static int XS_CONF_NUMDEVICES_get() => 0;
  public static int XS_CONF_NUMDEVICESLEN_get() => 0;
  public static int XS_CONF_OUTPUTMODE_get() => 0;
  public static int XS_CONF_OUTPUTMODELEN_get() => 0;
  public static int XS_CONF_OUTPUTSETTINGS_get() => 0;
  public static int XS_CONF_OUTPUTSETTINGSLEN_get() => 0;
  public static int XS_CONF_OUTPUTSKIPFACTOR_get() => 0;
  public static int XS_CONF_OUTPUTSKIPFACTORLEN_get() => 0;
  public static int XS_CONF_PERIOD_get() => 0;
  public static int XS_CONF_PERIODLEN_get() => 0;
  public static int XS_CONF_RESERVED_CLIENTLEN_get() => 0;
  public static int XS_CONF_RESERVED_HOSTLEN_get() => 0;
  public static int XS_CONF_SYNCIN_MODE_get() => 0;
  public static int XS_CONF_SYNCIN_MODELEN_get() => 0;
  public static int XS_CONF_SYNCIN_OFFSET_get() => 0;
  public static int XS_CONF_SYNCIN_OFFSETLEN_get() => 0;
  public static int XS_CONF_SYNCIN_SKIPFACTOR_get() => 0;
  public static int XS_CONF_SYNCIN_SKIPFACTORLEN_get() => 0;
  public static int XS_CONF_TIME_get() => 0;
  public static int XS_CONF_TIMELEN_get() => 0;
  public static int XS_DEFAULT_PERIOD_get() => 0;
  public static int XS_DEFAULT_SKIP_get() => 0;
  public static int XS_DEFAULT_UPDATE_RATE_get() => 0;
  public static int XS_DID_ABMCLOCKMASTER_get() => 0;
  public static int XS_DID_BROADCAST_get() => 0;
  public static int XS_DID_FULLTYPE_AWINDA1_DONGLE_get() => 0;
  public static int XS_DID_FULLTYPE_AWINDA1_OEM_get() => 0;
  public static int XS_DID_FULLTYPE_AWINDA1_STATION_get() => 0;
  public static int XS_DID_FULLTYPE_AWINDA2_DONGLE_get() => 0;
  public static int XS_DID_FULLTYPE_AWINDA2_OEM_get() => 0;
  public static int XS_DID_FULLTYPE_AWINDA2_STATION_get() => 0;
  public static int XS_DID_FULLTYPE_MASK_get() => 0;
  public static int XS_DID_FULLTYPE_SYNCSTATION1_get() => 0;
  public static int XS_DID_FULLTYPE_SYNCSTATION2_get() => 0;
  public static int XS_DID_GP_MASK_get() => 0;
  public static int XS_DID_GPH_MASK_get() => 0;
  public static int XS_DID_GPH_SHIFT_get() => 0;
  public static int XS_DID_GPL_100_get() => 0;
  public static int XS_DID_GPL_10_get() => 0;
  public static int XS_DID_GPL_1_get() => 0;
  public static int XS_DID_GPL_200_get() => 0;
  public static int XS_DID_GPL_20_get() => 0;
  public static int XS_DID_GPL_2_get() => 0;
  public static int XS_DID_GPL_300_get() => 0;
  public static int XS_DID_GPL_30_get() => 0;
  public static int XS_DID_GPL_3_get() => 0;
  public static int XS_DID_GPL_400_get() => 0;
  public static int XS_DID_GPL_500_get() => 0;
  public static int XS_DID_GPL_600_get() => 0;
  public static int XS_DID_GPL_700_get() => 0;
  public static int XS_DID_GPL_800_get() => 0;
  public static int XS_DID_GPL_900_get() => 0;
  public static int XS_DID_GPL_AHRS_get() => 0;
  public static int XS_DID_GPL_AHRSGNSS_get() => 0;
  public static int XS_DID_GPL_AHRSGNSSG_get() => 0;
  public static int XS_DID_GPL_AWINDA2_get() => 0;
  public static int XS_DID_GPL_GNSSINS_get() => 0;
  public static int XS_DID_GPL_GNSSINSG_get() => 0;
  public static int XS_DID_GPL_IMU_get() => 0;
  public static int XS_DID_GPL_MASK_get() => 0;
  public static int XS_DID_GPL_SHIFT_get() => 0;
  public static int XS_DID_GPL_VRU_get() => 0;
  public static int XS_DID_ID_MASK_get() => 0;
  public static int XS_DID_MASTER_get() => 0;
  public static int XS_DID_MK4TYPE_MASK_get() => 0;
  public static int XS_DID_MK4TYPE_MT_100_get() => 0;
  public static int XS_DID_MK4TYPE_MT_10_get() => 0;
  public static int XS_DID_MK4TYPE_MT_1_FIS_get() => 0;
  public static int XS_DID_MK4TYPE_MT_1_MPU_get() => 0;
  public static int XS_DID_MK4TYPE_MT_200_get() => 0;
  public static int XS_DID_MK4TYPE_MT_20_get() => 0;
  public static int XS_DID_MK4TYPE_MT_2_FIS_get() => 0;
  public static int XS_DID_MK4TYPE_MT_2_MPU_get() => 0;
  public static int XS_DID_MK4TYPE_MT_300_get() => 0;
  public static int XS_DID_MK4TYPE_MT_30_get() => 0;
  public static int XS_DID_MK4TYPE_MT_3_FIS_get() => 0;
  public static int XS_DID_MK4TYPE_MT_3_MPU_get() => 0;
  public static int XS_DID_MK4TYPE_MT_400_get() => 0;
  public static int XS_DID_MK4TYPE_MT_500_get() => 0;
  public static int XS_DID_MK4TYPE_MT_600_get() => 0;
  public static int XS_DID_MK4TYPE_MT_700_get() => 0;
  public static int XS_DID_MK4TYPE_MT_710_RANGE_START_get() => 0;
  public static int XS_DID_MK4TYPE_MT_800_get() => 0;
  public static int XS_DID_MK4TYPE_MT_900_get() => 0;
  public static int XS_DID_TYPE_AWINDA_DONGLE_get() => 0;
  public static int XS_DID_TYPE_AWINDA_get() => 0;
  public static int XS_DID_TYPE_AWINDA_OEM_get() => 0;
  public static int XS_DID_TYPE_AWINDA_STATION_get() => 0;
  public static int XS_DID_TYPE_FIS1100EVK_get() => 0;
  public static int XS_DID_TYPE_MASK_get() => 0;
  public static int XS_DID_TYPE_MTIX_RS232_get() => 0;
  public static int XS_DID_TYPE_MTIX_RS422_get() => 0;
  public static int XS_DID_TYPE_MTIX_RS485_get() => 0;
  public static int XS_DID_TYPE_MTW1_get() => 0;
  public static int XS_DID_TYPE_MTW2_get() => 0;
  public static int XS_DID_TYPE_MTX2_get() => 0;
  public static int XS_DID_TYPE_MTX_XBUS_get() => 0;
  public static int XS_DID_TYPE_SYNCSTATION_get() => 0;
  public static int XS_DID_TYPE_XBUS_MASTER_get() => 0;
  public static int XS_DID_TYPEH_AWINDAMASTER_get() => 0;
  public static int XS_DID_TYPEH_BODYPACK_get() => 0;
  public static int XS_DID_TYPEH_FAIRCHILD_DEVICE_get() => 0;
  public static int XS_DID_TYPEH_INTERNAL_get() => 0;
  public static int XS_DID_TYPEH_MASK_get() => 0;
  public static int XS_DID_TYPEH_MT_X00_get() => 0;
  public static int XS_DID_TYPEH_MT_X0_get() => 0;
  public static int XS_DID_TYPEH_MT_X_FIS_get() => 0;
  public static int XS_DID_TYPEH_MT_X_MPU_get() => 0;
  public static int XS_DID_TYPEH_MTI_MTX_get() => 0;
  public static int XS_DID_TYPEH_MTIG_get() => 0;
  public static int XS_DID_TYPEH_MTX2_MTW2_get() => 0;
  public static int XS_DID_TYPEH_SHIFT_get() => 0;
  public static int XS_DID_TYPEH_XM_get() => 0;
  public static int XS_DID_TYPEL_BUS_MASTER_get() => 0;
  public static int XS_DID_TYPEL_DONGLE_get() => 0;
  public static int XS_DID_TYPEL_FIS1100EVK_get() => 0;
  public static int XS_DID_TYPEL_MASK_get() => 0;
  public static int XS_DID_TYPEL_MULTI_get() => 0;
  public static int XS_DID_TYPEL_OEM_get() => 0;
  public static int XS_DID_TYPEL_RS232_get() => 0;
  public static int XS_DID_TYPEL_RS422_get() => 0;
  public static int XS_DID_TYPEL_RS485_get() => 0;
  public static int XS_DID_TYPEL_RS485XM_get() => 0;
  public static int XS_DID_TYPEL_SHIFT_get() => 0;
  public static int XS_DID_TYPEL_STATION_get() => 0;
  public static int XS_DID_TYPEL_SYNCSTATION_get() => 0;
  public static int XS_DID_TYPEL_WIRELESS_get() => 0;
  public static int XS_DONOTSTORE_get() => 0;
  public static int XS_EXTLENCODE_get() => 0;
  public static int XS_EXTOUTPUTMODE_DISABLED_get() => 0;
  public static int XS_EXTOUTPUTMODE_EULER_get() => 0;
  public static int XS_FILE_LAST_FRAME_get() => 0;
  public static int XS_IND_BID_get() => 0;
  public static int XS_IND_DATA0_get() => 0;
  public static int XS_IND_DATAEXT0_get() => 0;
  public static int XS_IND_LEN_get() => 0;
  public static int XS_IND_LENEXTH_get() => 0;
  public static int XS_IND_LENEXTL_get() => 0;
  public static int XS_IND_MID_get() => 0;
  public static int XS_IND_PREAMBLE_get() => 0;
  public static int XS_INITTRACKMODE_DISABLED_get() => 0;
  public static int XS_INITTRACKMODE_ENABLED_get() => 0;
  public static int XS_INVALIDSETTINGVALUE_get() => 0;
  public static int XS_LEN_ALIGNMENTROTATION_get() => 0;
  public static int XS_LEN_AMD_get() => 0;
  public static int XS_LEN_AVAILABLEFILTERPROFILES_get() => 0;
  public static int XS_LEN_BAUDRATE_get() => 0;
  public static int XS_LEN_BTDISABLE_get() => 0;
  public static int XS_LEN_BUFFERSIZE_get() => 0;
  public static int XS_LEN_BUSPWR_get() => 0;
  public static int XS_LEN_CALIB_ACCDATA_get() => 0;
  public static int XS_LEN_CALIB_GYRDATA_get() => 0;
  public static int XS_LEN_CALIB_MAGDATA_get() => 0;
  public static int XS_LEN_CALIBDATA_FLT_get() => 0;
  public static int XS_LEN_CALIBDATA_get() => 0;
  public static int XS_LEN_CHECKSUM_get() => 0;
  public static int XS_LEN_CLIENTPRIORITY_get() => 0;
  public static int XS_LEN_CLIENTUSAGE_get() => 0;
  public static int XS_LEN_CONFIGURATION_get() => 0;
  public static int XS_LEN_DATALENGTH_get() => 0;
  public static int XS_LEN_DEVICEID_get() => 0;
  public static int XS_LEN_ERRORMODE_get() => 0;
  public static int XS_LEN_EXTOUTPUTMODE_get() => 0;
  public static int XS_LEN_FILTERPROFILEFULL_get() => 0;
  public static int XS_LEN_FILTERPROFILELABEL_get() => 0;
  public static int XS_LEN_FILTERPROFILELABEL_TERM_get() => 0;
  public static int XS_LEN_FILTERSETTINGS_get() => 0;
  public static int XS_LEN_FIRMWAREREV_get() => 0;
  public static int XS_LEN_FLOAT_get() => 0;
  public static int XS_LEN_GPSLEVERARM_get() => 0;
  public static int XS_LEN_GPSSTATUS_get() => 0;
  public static int XS_LEN_GRAVITYMAGNITUDE_get() => 0;
  public static int XS_LEN_HEADING_get() => 0;
  public static int XS_LEN_INFOREQUEST_get() => 0;
  public static int XS_LEN_INITBUSRESULTS_get() => 0;
  public static int XS_LEN_INITTRACKMODE_get() => 0;
  public static int XS_LEN_LATLONALT_get() => 0;
  public static int XS_LEN_LOCATIONID_get() => 0;
  public static int XS_LEN_MAGNETICFIELD_get() => 0;
  public static int XS_LEN_MSGEXTHEADER_get() => 0;
  public static int XS_LEN_MSGEXTHEADERCS_get() => 0;
  public static int XS_LEN_MSGHEADER_get() => 0;
  public static int XS_LEN_MSGHEADERCS_get() => 0;
  public static int XS_LEN_OBJECTALIGNMENT_get() => 0;
  public static int XS_LEN_OPMODE_get() => 0;
  public static int XS_LEN_ORIENT_EULERDATA_FLT_get() => 0;
  public static int XS_LEN_ORIENT_EULERDATA_get() => 0;
  public static int XS_LEN_ORIENT_MATRIXSTA_FLT_get() => 0;
  public static int XS_LEN_ORIENT_MATRIXSTA_get() => 0;
  public static int XS_LEN_ORIENT_QUATDATA_FLT_get() => 0;
  public static int XS_LEN_ORIENT_QUATDATA_get() => 0;
  public static int XS_LEN_OUTPUTMODE_get() => 0;
  public static int XS_LEN_OUTPUTSETTINGS_get() => 0;
  public static int XS_LEN_OUTPUTSKIPFACTOR_get() => 0;
  public static int XS_LEN_PERIOD_get() => 0;
  public static int XS_LEN_PROCESSINGFLAGS_get() => 0;
  public static int XS_LEN_PRODUCTCODE_get() => 0;
  public static int XS_LEN_RAWDATA_get() => 0;
  public static int XS_LEN_REQFILTERPROFILEACK_get() => 0;
  public static int XS_LEN_RESETORIENTATION_get() => 0;
  public static int XS_LEN_SAMPLECNT_get() => 0;
  public static int XS_LEN_SETFILTERPROFILE_get() => 0;
  public static int XS_LEN_SETINPUTTRIGGER_get() => 0;
  public static int XS_LEN_SETNOROTATION_get() => 0;
  public static int XS_LEN_SETOUTPUTTRIGGER_get() => 0;
  public static int XS_LEN_STOREFILTERSTATE_get() => 0;
  public static int XS_LEN_SYNCINMODE_get() => 0;
  public static int XS_LEN_SYNCINOFFSET_get() => 0;
  public static int XS_LEN_SYNCINSKIPFACTOR_get() => 0;
  public static int XS_LEN_SYNCMODE_get() => 0;
  public static int XS_LEN_SYNCOUTMODE_get() => 0;
  public static int XS_LEN_SYNCOUTOFFSET_get() => 0;
  public static int XS_LEN_SYNCOUTPULSEWIDTH_get() => 0;
  public static int XS_LEN_SYNCOUTSKIPFACTOR_get() => 0;
  public static int XS_LEN_TEMPDATA_FLT_get() => 0;
  public static int XS_LEN_TEMPDATA_get() => 0;
  public static int XS_LEN_TRANSMITDELAY_get() => 0;
  public static int XS_LEN_TRANSPORTMODE_get() => 0;
  public static int XS_LEN_UNSIGINT_get() => 0;
  public static int XS_LEN_UNSIGSHORT_get() => 0;
  public static int XS_LEN_UTCTIME_get() => 0;
  public static int XS_LEN_WIRELESSCONFIG_get() => 0;
  public static int XS_LEN_XMERRORMODE_get() => 0;
  public static int XS_LEN_XMPWROFF_get() => 0;
  public static int XS_MAX_FILENAME_LENGTH_get() => 0;
  public static int XS_MAX_FILTERPROFILES_get() => 0;
  public static int XS_MAX_FILTERPROFILES_IN_MT_get() => 0;
  public static int XS_MAX_OUTPUTCONFIGURATIONS_get() => 0;
  public static int XS_MAX_VPORTNAME_LEN_get() => 0;
  public static int XS_MAXDATALEN_get() => 0;
  public static int XS_MAXGARBAGE_get() => 0;
  public static int XS_MAXMSGLEN_get() => 0;
  public static int XS_MAXSHORTDATALEN_get() => 0;
  public static int XS_MAXSHORTMSGLEN_get() => 0;
  public static int XS_PARAM_FILTER_GAIN_get() => 0;
  public static int XS_PARAM_FILTER_RHO_get() => 0;
  public static int XS_PARAM_ROTLOCAL_get() => 0;
  public static int XS_PARAM_ROTSENSOR_get() => 0;
  public static int XS_PARAM_SYNCIN_MODE_get() => 0;
  public static int XS_PARAM_SYNCIN_OFFSET_get() => 0;
  public static int XS_PARAM_SYNCIN_SKIPFACTOR_get() => 0;
  public static int XS_PARAM_SYNCOUT_MODE_get() => 0;
  public static int XS_PARAM_SYNCOUT_OFFSET_get() => 0;
  public static int XS_PARAM_SYNCOUT_PULSEWIDTH_get() => 0;
  public static int XS_PARAM_SYNCOUT_SKIPFACTOR_get() => 0;
  public static int XS_PERIOD_100HZ_get() => 0;
  public static int XS_PERIOD_10HZ_get() => 0;
  public static int XS_PERIOD_11520HZ_get() => 0;
  public static int XS_PERIOD_1152HZ_get() => 0;
  public static int XS_PERIOD_1200HZ_get() => 0;
  public static int XS_PERIOD_120HZ_get() => 0;
  public static int XS_PERIOD_1280HZ_get() => 0;
  public static int XS_PERIOD_128HZ_get() => 0;
  public static int XS_PERIOD_12HZ_get() => 0;
  public static int XS_PERIOD_1440HZ_get() => 0;
  public static int XS_PERIOD_144HZ_get() => 0;
  public static int XS_PERIOD_150HZ_get() => 0;
  public static int XS_PERIOD_1536HZ_get() => 0;
  public static int XS_PERIOD_15HZ_get() => 0;
  public static int XS_PERIOD_1600HZ_get() => 0;
  public static int XS_PERIOD_160HZ_get() => 0;
  public static int XS_PERIOD_16HZ_get() => 0;
  public static int XS_PERIOD_1800HZ_get() => 0;
  public static int XS_PERIOD_180HZ_get() => 0;
  public static int XS_PERIOD_18HZ_get() => 0;
  public static int XS_PERIOD_1920HZ_get() => 0;
  public static int XS_PERIOD_192HZ_get() => 0;
  public static int XS_PERIOD_200HZ_get() => 0;
  public static int XS_PERIOD_20HZ_get() => 0;
  public static int XS_PERIOD_225HZ_get() => 0;
  public static int XS_PERIOD_2304HZ_get() => 0;
  public static int XS_PERIOD_2400HZ_get() => 0;
  public static int XS_PERIOD_240HZ_get() => 0;
  public static int XS_PERIOD_24HZ_get() => 0;
  public static int XS_PERIOD_2560HZ_get() => 0;
  public static int XS_PERIOD_256HZ_get() => 0;
  public static int XS_PERIOD_25HZ_get() => 0;
  public static int XS_PERIOD_2880HZ_get() => 0;
  public static int XS_PERIOD_288HZ_get() => 0;
  public static int XS_PERIOD_300HZ_get() => 0;
  public static int XS_PERIOD_30HZ_get() => 0;
  public static int XS_PERIOD_3200HZ_get() => 0;
  public static int XS_PERIOD_320HZ_get() => 0;
  public static int XS_PERIOD_32HZ_get() => 0;
  public static int XS_PERIOD_3600HZ_get() => 0;
  public static int XS_PERIOD_360HZ_get() => 0;
  public static int XS_PERIOD_36HZ_get() => 0;
  public static int XS_PERIOD_3840HZ_get() => 0;
  public static int XS_PERIOD_384HZ_get() => 0;
  public static int XS_PERIOD_400HZ_get() => 0;
  public static int XS_PERIOD_40HZ_get() => 0;
  public static int XS_PERIOD_450HZ_get() => 0;
  public static int XS_PERIOD_45HZ_get() => 0;
  public static int XS_PERIOD_4608HZ_get() => 0;
  public static int XS_PERIOD_4800HZ_get() => 0;
  public static int XS_PERIOD_480HZ_get() => 0;
  public static int XS_PERIOD_48HZ_get() => 0;
  public static int XS_PERIOD_50HZ_get() => 0;
  public static int XS_PERIOD_512HZ_get() => 0;
  public static int XS_PERIOD_5760HZ_get() => 0;
  public static int XS_PERIOD_576HZ_get() => 0;
  public static int XS_PERIOD_600HZ_get() => 0;
  public static int XS_PERIOD_60HZ_get() => 0;
  public static int XS_PERIOD_6400HZ_get() => 0;
  public static int XS_PERIOD_640HZ_get() => 0;
  public static int XS_PERIOD_64HZ_get() => 0;
  public static int XS_PERIOD_7200HZ_get() => 0;
  public static int XS_PERIOD_720HZ_get() => 0;
  public static int XS_PERIOD_72HZ_get() => 0;
  public static int XS_PERIOD_75HZ_get() => 0;
  public static int XS_PERIOD_7680HZ_get() => 0;
  public static int XS_PERIOD_768HZ_get() => 0;
  public static int XS_PERIOD_800HZ_get() => 0;
  public static int XS_PERIOD_80HZ_get() => 0;
  public static int XS_PERIOD_900HZ_get() => 0;
  public static int XS_PERIOD_90HZ_get() => 0;
  public static int XS_PERIOD_9600HZ_get() => 0;
  public static int XS_PERIOD_960HZ_get() => 0;
  public static int XS_PERIOD_96HZ_get() => 0;
  public static int XS_PREAMBLE_get() => 0;
  public static int XS_RSSI_MAX_get() => 0;
  public static int XS_RSSI_UNKNOWN_get() => 0;
  public static int XS_SELFTEST_OK_get() => 0;
  public static int XS_SENDRAWSTRING_DEFAULT_get() => 0;
  public static int XS_SENDRAWSTRING_INIT_get() => 0;
  public static int XS_SENDRAWSTRING_SEND_get() => 0;
  public static int XS_STORE_get() => 0;
  public static double XS_SYNC_CLOCK_NS_TO_TICKS_get() => 0;
  public static double XS_SYNC_CLOCK_TICKS_TO_NS_get() => 0;
  public static double XS_SYNC_CLOCK_TICKS_TO_US_get() => 0;
  public static double XS_SYNC_CLOCK_US_TO_TICKS_get() => 0;
  public static double XS_SYNC_CLOCKFREQMHZ_get() => 0;
  public static int XS_SYNCIN_DISABLED_get() => 0;
  public static int XS_SYNCIN_EDGE_BOTH_get() => 0;
  public static int XS_SYNCIN_EDGE_FALLING_get() => 0;
  public static int XS_SYNCIN_EDGE_MASK_get() => 0;
  public static int XS_SYNCIN_EDGE_RISING_get() => 0;
  public static int XS_SYNCIN_TYPE_CLOCK_get() => 0;
  public static int XS_SYNCIN_TYPE_DOSAMPLING_get() => 0;
  public static int XS_SYNCIN_TYPE_MASK_get() => 0;
  public static int XS_SYNCIN_TYPE_SENDLASTDATA_get() => 0;
  public static int XS_SYNCOUT_DISABLED_get() => 0;
  public static int XS_SYNCOUT_POL_MASK_get() => 0;
  public static int XS_SYNCOUT_POL_NEG_get() => 0;
  public static int XS_SYNCOUT_POL_POS_get() => 0;
  public static int XS_SYNCOUT_TYPE_MASK_get() => 0;
  public static int XS_SYNCOUT_TYPE_PULSE_get() => 0;
  public static int XS_SYNCOUT_TYPE_TOGGLE_get() => 0;
  public static int XS_TO_DEFAULT_get() => 0;
  public static int XS_TO_INIT_get() => 0;
  public static int XS_TO_RETRY_get() => 0;
  public static void xsAlignedFree(HandleRef jarg1) { }
  /// <summary>
  /// The allocation functions (xsAlignedMalloc, xsMalloc, xsRealloc) return a zero pointer instead
  /// of memory, and the matching free functions do nothing.
  /// </summary>
  public static IntPtr xsAlignedMalloc(uint jarg1) => IntPtr.Zero;
  public static IntPtr xsAlignedRealloc(HandleRef jarg1, uint jarg2) => IntPtr.Zero;
  public static IntPtr XsArray_allocCount_get() => IntPtr.Zero;
  public static void XsArray_allocCount_set(HandleRef jarg1) { }
  public static IntPtr XsArray_freeCount_get() => IntPtr.Zero;
  public static void XsArray_freeCount_set(HandleRef jarg1) { }
  /// <summary>
  /// A zero pointer, so XsCalibratedData.m_acc, m_gyr and m_mag are null here, whereas the
  /// library's calibrated data always holds these vectors.
  /// </summary>
  public static IntPtr XsCalibratedData_m_acc_get(HandleRef jarg1) => IntPtr.Zero;
  public static IntPtr XsCalibratedData_m_gyr_get(HandleRef jarg1) => IntPtr.Zero;
  public static IntPtr XsCalibratedData_m_mag_get(HandleRef jarg1) => IntPtr.Zero;
  /// <summary>
  /// Nothing is registered, so no callback method of an XsCallback is ever called from the native
  /// side.
  /// </summary>
  public static void XsCallback_director_connect(HandleRef jarg1, XsCallback.SwigDelegateXsCallback_0 jarg2, XsCallback.SwigDelegateXsCallback_1 jarg3, XsCallback.SwigDelegateXsCallback_2 jarg4, XsCallback.SwigDelegateXsCallback_3 jarg5, XsCallback.SwigDelegateXsCallback_4 jarg6, XsCallback.SwigDelegateXsCallback_5 jarg7, XsCallback.SwigDelegateXsCallback_6 jarg8, XsCallback.SwigDelegateXsCallback_7 jarg9, XsCallback.SwigDelegateXsCallback_8 jarg10, XsCallback.SwigDelegateXsCallback_9 jarg11, XsCallback.SwigDelegateXsCallback_10 jarg12, XsCallback.SwigDelegateXsCallback_11 jarg13, XsCallback.SwigDelegateXsCallback_12 jarg14, XsCallback.SwigDelegateXsCallback_13 jarg15, XsCallback.SwigDelegateXsCallback_14 jarg16, XsCallback.SwigDelegateXsCallback_15 jarg17) { }
  public static void XsCallback_onAllLiveDataAvailable(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onAllLiveDataAvailableSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onAllRecordingDataAvailable(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onAllRecordingDataAvailableSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onConnectivityChanged(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsCallback_onConnectivityChangedSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsCallback_onDataUnavailable(HandleRef jarg1, HandleRef jarg2, long jarg3) { }
  public static void XsCallback_onDataUnavailableSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, long jarg3) { }
  public static void XsCallback_onDeviceStateChanged(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4) { }
  public static void XsCallback_onDeviceStateChangedSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4) { }
  public static void XsCallback_onError(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsCallback_onErrorSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsCallback_onInfoResponse(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsCallback_onInfoResponseSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsCallback_onLiveDataAvailable(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onLiveDataAvailableSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onMessageReceivedFromDevice(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onMessageReceivedFromDeviceSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onMessageSentToDevice(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onMessageSentToDeviceSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onMissedPackets(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4, int jarg5) { }
  public static void XsCallback_onMissedPacketsSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4, int jarg5) { }
  public static void XsCallback_onNonDataMessage(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onNonDataMessageSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onProgressUpdated(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4, HandleRef jarg5) { }
  public static void XsCallback_onProgressUpdatedSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, int jarg3, int jarg4, HandleRef jarg5) { }
  public static void XsCallback_onRecordingDataAvailable(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onRecordingDataAvailableSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) { }
  public static void XsCallback_onWakeupReceived(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsCallback_onWakeupReceivedSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2) { }
  public static int XsCallback_onWriteMessageToLogFile(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) => 0;
  public static int XsCallback_onWriteMessageToLogFileSwigExplicitXsCallback(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) => 0;
  public static IntPtr XsCallback_SWIGUpcast(IntPtr jarg1) => jarg1;
  /// <summary>
  /// Does nothing, because no port is ever opened here.
  /// </summary>
  public static void XsControl_closePort(HandleRef jarg1, HandleRef jarg2) { }
  /// <summary>
  /// Always a zero pointer, so XsControl.device returns null for every device id.
  /// </summary>
  public static IntPtr XsControl_device(HandleRef jarg1, HandleRef jarg2) => IntPtr.Zero;
  /// <summary>
  /// Always false: no port can be opened, whatever port info is passed.
  /// </summary>
  public static bool XsControl_openPort(HandleRef jarg1, HandleRef jarg2) => false;
  public static double XsDataPacket_altitude(HandleRef jarg1) => 0;
  public static double XsDataPacket_altitudeMsl(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_analogIn1Data(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_analogIn2Data(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_awindaSnapshot(HandleRef jarg1) => NewObject();
  /// <summary>
  /// Data getters return a fresh handle that holds no data, and the numeric getters return 0,
  /// instead of the packet's contents.
  /// </summary>
  public static IntPtr XsDataPacket_calibratedAcceleration(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_calibratedData(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_calibratedGyroscopeData(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_calibratedMagneticField(HandleRef jarg1) => NewObject();
  public static void XsDataPacket_clear__SWIG_0(HandleRef jarg1, int jarg2) { }
  public static void XsDataPacket_clear__SWIG_1(HandleRef jarg1) { }
  /// <summary>
  /// Every contains query is false, so code that checks before reading finds no data in any packet.
  /// </summary>
  public static bool XsDataPacket_containsAltitude(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsAltitudeMsl(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsAnalogIn1Data(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsAnalogIn2Data(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsAwindaSnapshot(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsCalibratedAcceleration(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsCalibratedData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsCalibratedGyroscopeData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsCalibratedMagneticField(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsDetailedStatus(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsFrameRange(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsFreeAcceleration(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsFullSnapshot(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsGpsPvtData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsLatitudeLongitude(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsOrientation(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsPacketCounter(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsPacketCounter8(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsPositionLLA(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsPressure(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsPressureAge(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawAcceleration(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawBlob(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGnssPvtData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGnssSatInfo(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGpsDop(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGpsSol(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGpsSvInfo(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGpsTimeUtc(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGyroscopeData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawGyroscopeTemperatureData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawMagneticField(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRawTemperature(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsRssi(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsSampleTime64(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsSampleTimeCoarse(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsSampleTimeFine(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsSdiData(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsStatus(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsStoredDeviceId(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsTemperature(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsTriggerIndication(HandleRef jarg1, int jarg2) => false;
  public static bool XsDataPacket_containsUtcTime(HandleRef jarg1) => false;
  public static bool XsDataPacket_containsVelocity(HandleRef jarg1) => false;
  public static int XsDataPacket_coordinateSystemOrientation(HandleRef jarg1) => 0;
  public static int XsDataPacket_coordinateSystemVelocity(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_d_get(HandleRef jarg1) => IntPtr.Zero;
  public static void XsDataPacket_d_set(HandleRef jarg1, HandleRef jarg2) { }
  public static int XsDataPacket_dataFormat(HandleRef jarg1, int jarg2) => 0;
  public static IntPtr XsDataPacket_deviceId(HandleRef jarg1) => NewObject();
  /// <summary>
  /// Gives false although every contains query is false; the library reports a packet without items
  /// as empty.
  /// </summary>
  public static bool XsDataPacket_empty(HandleRef jarg1) => false;
  public static IntPtr XsDataPacket_frameRange(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_freeAcceleration(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_fullSnapshot(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_gpsPvtData(HandleRef jarg1) => NewObject();
  public static bool XsDataPacket_isAwindaSnapshotARetransmission(HandleRef jarg1) => false;
  public static ushort XsDataPacket_itemCount(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_latitudeLongitude(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_m_deviceId_get(HandleRef jarg1) => IntPtr.Zero;
  public static void XsDataPacket_m_deviceId_set(HandleRef jarg1, HandleRef jarg2) { }
  public static long XsDataPacket_m_packetId_get(HandleRef jarg1) => 0;
  public static void XsDataPacket_m_packetId_set(HandleRef jarg1, long jarg2) { }
  public static IntPtr XsDataPacket_m_toa_get(HandleRef jarg1) => IntPtr.Zero;
  public static void XsDataPacket_m_toa_set(HandleRef jarg1, HandleRef jarg2) { }
  public static IntPtr XsDataPacket_merge__SWIG_0(HandleRef jarg1, HandleRef jarg2, bool jarg3) => NewObject();
  public static IntPtr XsDataPacket_merge__SWIG_1(HandleRef jarg1, HandleRef jarg2) => NewObject();
  public static IntPtr XsDataPacket_orientationEuler__SWIG_0(HandleRef jarg1, int jarg2) => NewObject();
  public static IntPtr XsDataPacket_orientationEuler__SWIG_1(HandleRef jarg1) => NewObject();
  public static int XsDataPacket_orientationIdentifier(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_orientationMatrix__SWIG_0(HandleRef jarg1, int jarg2) => NewObject();
  public static IntPtr XsDataPacket_orientationMatrix__SWIG_1(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_orientationQuaternion__SWIG_0(HandleRef jarg1, int jarg2) => NewObject();
  public static IntPtr XsDataPacket_orientationQuaternion__SWIG_1(HandleRef jarg1) => NewObject();
  public static ushort XsDataPacket_packetCounter(HandleRef jarg1) => 0;
  public static byte XsDataPacket_packetCounter8(HandleRef jarg1) => 0;
  public static long XsDataPacket_packetId(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_positionLLA(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_pressure(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawAcceleration(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawAccelerationConverted(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawBlob(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawData(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGnssPvtData(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGnssSatInfo(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGpsDop(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGpsSol(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGpsSvInfo(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGpsTimeUtc(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGyroscopeData(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGyroscopeDataConverted(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGyroscopeTemperatureData(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawGyroscopeTemperatureDataConverted(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawMagneticField(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_rawMagneticFieldConverted(HandleRef jarg1) => NewObject();
  public static ushort XsDataPacket_rawTemperature(HandleRef jarg1) => 0;
  public static int XsDataPacket_rssi(HandleRef jarg1) => 0;
  public static ulong XsDataPacket_sampleTime64(HandleRef jarg1) => 0;
  public static uint XsDataPacket_sampleTimeCoarse(HandleRef jarg1) => 0;
  public static uint XsDataPacket_sampleTimeFine(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_sdiData(HandleRef jarg1) => NewObject();
  public static void XsDataPacket_setAltitude(HandleRef jarg1, double jarg2) { }
  public static void XsDataPacket_setAltitudeMsl(HandleRef jarg1, double jarg2) { }
  public static void XsDataPacket_setAnalogIn1Data(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setAnalogIn2Data(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setAwindaSnapshot(HandleRef jarg1, HandleRef jarg2, bool jarg3) { }
  public static void XsDataPacket_setCalibratedAcceleration(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setCalibratedData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setCalibratedGyroscopeData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setCalibratedMagneticField(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setDeviceId(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setFrameRange(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setFreeAcceleration(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setFullSnapshot(HandleRef jarg1, HandleRef jarg2, bool jarg3) { }
  public static void XsDataPacket_setGpsPvtData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setLatitudeLongitude(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setMessage(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setOrientationEuler(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsDataPacket_setOrientationMatrix(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsDataPacket_setOrientationQuaternion(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static void XsDataPacket_setPacketCounter(HandleRef jarg1, ushort jarg2) { }
  public static void XsDataPacket_setPacketCounter8(HandleRef jarg1, byte jarg2) { }
  public static void XsDataPacket_setPacketId(HandleRef jarg1, long jarg2) { }
  public static void XsDataPacket_setPositionLLA(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setPressure(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawAcceleration(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawBlob(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGnssPvtData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGnssSatInfo(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGpsDop(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGpsSol(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGpsSvInfo(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGpsTimeUtc(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGyroscopeData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawGyroscopeTemperatureData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawMagneticField(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setRawTemperature(HandleRef jarg1, ushort jarg2) { }
  public static void XsDataPacket_setRssi(HandleRef jarg1, int jarg2) { }
  public static void XsDataPacket_setSampleTime64(HandleRef jarg1, ulong jarg2) { }
  public static void XsDataPacket_setSampleTimeCoarse(HandleRef jarg1, uint jarg2) { }
  public static void XsDataPacket_setSampleTimeFine(HandleRef jarg1, uint jarg2) { }
  public static void XsDataPacket_setSdiData(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setStatus(HandleRef jarg1, uint jarg2) { }
  public static void XsDataPacket_setStatusByte(HandleRef jarg1, byte jarg2) { }
  public static void XsDataPacket_setStoredDeviceId(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setTemperature(HandleRef jarg1, double jarg2) { }
  public static void XsDataPacket_setTimeOfArrival(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setTriggerIndication(HandleRef jarg1, int jarg2, HandleRef jarg3) { }
  public static void XsDataPacket_setUtcTime(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDataPacket_setVelocity(HandleRef jarg1, HandleRef jarg2, int jarg3) { }
  public static uint XsDataPacket_status(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_storedDeviceId(HandleRef jarg1) => NewObject();
  public static void XsDataPacket_swap(HandleRef jarg1, HandleRef jarg2) { }
  public static double XsDataPacket_temperature(HandleRef jarg1) => 0;
  public static IntPtr XsDataPacket_timeOfArrival(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_toMessage(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_triggerIndication(HandleRef jarg1, int jarg2) => NewObject();
  public static IntPtr XsDataPacket_utcTime(HandleRef jarg1) => NewObject();
  public static IntPtr XsDataPacket_velocity__SWIG_0(HandleRef jarg1, int jarg2) => NewObject();
  public static IntPtr XsDataPacket_velocity__SWIG_1(HandleRef jarg1) => NewObject();
  public static int XsDataPacket_velocityIdentifier(HandleRef jarg1) => 0;
  public static bool XsDevice_abortFlushing(HandleRef jarg1) => false;
  public static bool XsDevice_abortLoadLogFile(HandleRef jarg1) => false;
  public static double XsDevice_accelerometerRange(HandleRef jarg1) => 0;
  public static bool XsDevice_acceptConnection(HandleRef jarg1) => false;
  public static int XsDevice_accessControlMode(HandleRef jarg1) => 0;
  /// <summary>
  /// Adding or removing callback handlers has no effect: no handler is ever called.
  /// </summary>
  public static void XsDevice_addCallbackHandler__SWIG_0(HandleRef jarg1, HandleRef jarg2, bool jarg3) { }
  public static void XsDevice_addCallbackHandler__SWIG_1(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDevice_addRef(HandleRef jarg1) { }
  public static IntPtr XsDevice_alignmentRotationMatrix(HandleRef jarg1, int jarg2) => NewObject();
  public static IntPtr XsDevice_alignmentRotationQuaternion(HandleRef jarg1, int jarg2) => NewObject();
  public static int XsDevice_applyConfigFile(HandleRef jarg1, HandleRef jarg2) => 0;
  public static bool XsDevice_areOptionsEnabled(HandleRef jarg1, int jarg2) => false;
  public static IntPtr XsDevice_availableOnboardFilterProfiles(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_availableXdaFilterProfiles(HandleRef jarg1) => NewObject();
  public static int XsDevice_batteryLevel(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_batteryLevelTime(HandleRef jarg1) => NewObject();
  public static int XsDevice_baudRate(HandleRef jarg1) => 0;
  public static int XsDevice_busId(HandleRef jarg1) => 0;
  public static int XsDevice_cacheSize(HandleRef jarg1) => 0;
  public static int XsDevice_childCount(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_children(HandleRef jarg1) => NewObject();
  public static void XsDevice_clearCallbackHandlers__SWIG_0(HandleRef jarg1, bool jarg2) { }
  public static void XsDevice_clearCallbackHandlers__SWIG_1(HandleRef jarg1) { }
  public static bool XsDevice_closeLogFile(HandleRef jarg1) => false;
  public static IntPtr XsDevice_componentsInformation(HandleRef jarg1) => NewObject();
  public static int XsDevice_connectivityState(HandleRef jarg1) => 0;
  public static int XsDevice_createConfigFile(HandleRef jarg1, HandleRef jarg2) => 0;
  public static int XsDevice_createLogFile(HandleRef jarg1, HandleRef jarg2) => 0;
  public static IntPtr XsDevice_currentAccessControlList(HandleRef jarg1) => NewObject();
  public static int XsDevice_dataLength(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_deviceAtBusId(HandleRef jarg1, int jarg2) => IntPtr.Zero;
  public static IntPtr XsDevice_deviceAtBusIdConst(HandleRef jarg1, int jarg2) => IntPtr.Zero;
  public static IntPtr XsDevice_deviceConfiguration(HandleRef jarg1) => NewObject();
  /// <summary>
  /// The handle holds no value, so XsDeviceId_toInt on it gives 0 instead of the device's id.
  /// </summary>
  public static IntPtr XsDevice_deviceId(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_deviceMode(HandleRef jarg1) => NewObject();
  public static int XsDevice_deviceOptionFlags(HandleRef jarg1) => 0;
  public static int XsDevice_deviceState(HandleRef jarg1) => 0;
  public static bool XsDevice_disableProtocol(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_disableRadio(HandleRef jarg1) => false;
  public static int XsDevice_droppedPacketCount(HandleRef jarg1) => 0;
  public static bool XsDevice_enableProtocol(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_enableRadio(HandleRef jarg1, int jarg2) => false;
  public static int XsDevice_errorMode(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_findDevice(HandleRef jarg1, HandleRef jarg2) => IntPtr.Zero;
  public static IntPtr XsDevice_findDeviceConst(HandleRef jarg1, HandleRef jarg2) => IntPtr.Zero;
  public static IntPtr XsDevice_firmwareVersion(HandleRef jarg1) => NewObject();
  public static void XsDevice_flushInputBuffers(HandleRef jarg1) { }
  public static IntPtr XsDevice_getDataPacketByIndex(HandleRef jarg1, uint jarg2) => NewObject();
  /// <summary>
  /// No packets are ever queued here, so the count is 0, while takeFirstDataPacketInQueue still
  /// hands out a fresh handle with no data.
  /// </summary>
  public static uint XsDevice_getDataPacketCount(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_getDeviceFromLocationId(HandleRef jarg1, ushort jarg2) => IntPtr.Zero;
  /// <summary>
  /// Every device command in this block (gotoConfig, gotoMeasurement, the set functions and so on)
  /// returns false, reporting failure instead of acting on a device.
  /// </summary>
  public static bool XsDevice_gotoConfig(HandleRef jarg1) => false;
  public static bool XsDevice_gotoMeasurement(HandleRef jarg1) => false;
  public static double XsDevice_gravityMagnitude(HandleRef jarg1) => 0;
  public static double XsDevice_gyroscopeRange(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_hardwareVersion(HandleRef jarg1) => NewObject();
  public static bool XsDevice_hasDataEnabled(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_hasProcessedDataEnabled(HandleRef jarg1, int jarg2) => false;
  public static double XsDevice_headingOffset(HandleRef jarg1) => 0;
  public static bool XsDevice_initializeFilter(HandleRef jarg1) => false;
  public static IntPtr XsDevice_initialPositionLLA(HandleRef jarg1) => NewObject();
  public static bool XsDevice_isBlueToothEnabled(HandleRef jarg1) => false;
  public static bool XsDevice_isBusPowerEnabled(HandleRef jarg1) => false;
  public static bool XsDevice_isCompatibleSyncSetting(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) => false;
  public static bool XsDevice_isContainerDevice(HandleRef jarg1) => false;
  public static bool XsDevice_isDualOutputEnabled(HandleRef jarg1) => false;
  public static bool XsDevice_isFixedGravityEnabled(HandleRef jarg1) => false;
  public static bool XsDevice_isInitialBiasUpdateEnabled(HandleRef jarg1) => false;
  public static bool XsDevice_isInitialized(HandleRef jarg1) => false;
  public static bool XsDevice_isInLegacyMode(HandleRef jarg1) => false;
  public static bool XsDevice_isInStringOutputMode(HandleRef jarg1) => false;
  public static bool XsDevice_isInSyncStationMode(HandleRef jarg1) => false;
  public static bool XsDevice_isMasterDevice(HandleRef jarg1) => false;
  public static bool XsDevice_isMeasuring(HandleRef jarg1) => false;
  public static bool XsDevice_isMotionTracker(HandleRef jarg1) => false;
  public static bool XsDevice_isOperational(HandleRef jarg1) => false;
  public static bool XsDevice_isProtocolEnabled(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_isRadioEnabled(HandleRef jarg1) => false;
  public static bool XsDevice_isReadingFromFile(HandleRef jarg1) => false;
  public static bool XsDevice_isRecording(HandleRef jarg1) => false;
  public static bool XsDevice_isSyncMaster(HandleRef jarg1) => false;
  public static bool XsDevice_isSyncSlave(HandleRef jarg1) => false;
  public static IntPtr XsDevice_labMagneticField(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_lastAvailableLiveData(HandleRef jarg1) => NewObject();
  public static short XsDevice_lastKnownRssi(HandleRef jarg1) => 0;
  public static int XsDevice_lastResult(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_lastResultText(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_latLonAlt(HandleRef jarg1) => NewObject();
  public static bool XsDevice_loadLogFile(HandleRef jarg1) => false;
  public static int XsDevice_locationId(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_logFileName(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_logFileReadPosition(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_logFileSize(HandleRef jarg1) => NewObject();
  public static bool XsDevice_makeOperational(HandleRef jarg1) => false;
  public static IntPtr XsDevice_master(HandleRef jarg1) => IntPtr.Zero;
  public static int XsDevice_maximumUpdateRate(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_objectAlignment(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_onboardFilterProfile(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_outputConfiguration(HandleRef jarg1) => NewObject();
  public static int XsDevice_outputMode(HandleRef jarg1) => 0;
  public static int XsDevice_outputSettings(HandleRef jarg1) => 0;
  public static ushort XsDevice_outputSkipFactor(HandleRef jarg1) => 0;
  public static int XsDevice_packetErrorRate(HandleRef jarg1) => 0;
  public static int XsDevice_peekMessageId(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_portInfo(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_portName(HandleRef jarg1) => NewObject();
  public static int XsDevice_portNumber(HandleRef jarg1) => 0;
  public static bool XsDevice_powerDown(HandleRef jarg1) => false;
  public static IntPtr XsDevice_processedOutputConfiguration(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_productCode(HandleRef jarg1) => NewObject();
  public static int XsDevice_radioChannel(HandleRef jarg1) => 0;
  public static int XsDevice_recordingQueueLength(HandleRef jarg1) => 0;
  public static uint XsDevice_refCounter(HandleRef jarg1) => 0;
  public static bool XsDevice_reinitialize(HandleRef jarg1) => false;
  public static bool XsDevice_rejectConnection(HandleRef jarg1) => false;
  public static int XsDevice_rejectReason(HandleRef jarg1) => 0;
  public static void XsDevice_removeCallbackHandler__SWIG_0(HandleRef jarg1, HandleRef jarg2, bool jarg3) { }
  public static void XsDevice_removeCallbackHandler__SWIG_1(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDevice_removeRef(HandleRef jarg1) { }
  public static bool XsDevice_reopenPort__SWIG_0(HandleRef jarg1, bool jarg2, bool jarg3) => false;
  public static bool XsDevice_reopenPort__SWIG_1(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_replaceFilterProfile(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3) => false;
  public static bool XsDevice_requestBatteryLevel(HandleRef jarg1) => false;
  public static bool XsDevice_requestData(HandleRef jarg1) => false;
  public static bool XsDevice_reset(HandleRef jarg1) => false;
  public static bool XsDevice_resetDroppedPacketCount(HandleRef jarg1) => false;
  public static bool XsDevice_resetLogFileReadPosition(HandleRef jarg1) => false;
  public static bool XsDevice_resetOrientation(HandleRef jarg1, int jarg2) => false;
  public static void XsDevice_restartFilter(HandleRef jarg1) { }
  public static bool XsDevice_restoreFactoryDefaults(HandleRef jarg1) => false;
  public static ushort XsDevice_rs485TransmissionDelay(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_runSelfTest(HandleRef jarg1) => NewObject();
  public static ushort XsDevice_samplePeriod(HandleRef jarg1) => 0;
  public static bool XsDevice_sendCustomMessage__SWIG_0(HandleRef jarg1, HandleRef jarg2, bool jarg3, HandleRef jarg4, int jarg5) => false;
  public static bool XsDevice_sendCustomMessage__SWIG_1(HandleRef jarg1, HandleRef jarg2, bool jarg3, HandleRef jarg4) => false;
  public static bool XsDevice_sendRawMessage(HandleRef jarg1, HandleRef jarg2) => false;
  public static int XsDevice_serialBaudRate(HandleRef jarg1) => 0;
  public static bool XsDevice_setAccessControlMode(HandleRef jarg1, int jarg2, HandleRef jarg3) => false;
  public static bool XsDevice_setAlignmentRotationMatrix(HandleRef jarg1, int jarg2, HandleRef jarg3) => false;
  public static bool XsDevice_setAlignmentRotationQuaternion(HandleRef jarg1, int jarg2, HandleRef jarg3) => false;
  public static bool XsDevice_setBlueToothEnabled(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_setBusPowerEnabled(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_setDeviceAccepted(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setDeviceMode(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setDeviceOptionFlags(HandleRef jarg1, int jarg2, int jarg3) => false;
  public static bool XsDevice_setDeviceRejected(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setDualOutputEnabled(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_setErrorMode(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_setFixedGravityEnabled(HandleRef jarg1, bool jarg2) => false;
  public static void XsDevice_setGotoConfigOnClose(HandleRef jarg1, bool jarg2) { }
  public static bool XsDevice_setGravityMagnitude(HandleRef jarg1, double jarg2) => false;
  public static bool XsDevice_setHeadingOffset(HandleRef jarg1, double jarg2) => false;
  public static bool XsDevice_setInitialBiasUpdateEnabled(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_setInitialPositionLLA(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setLabMagneticField(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setLatLonAlt(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setLocationId(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_setNoRotation(HandleRef jarg1, ushort jarg2) => false;
  public static bool XsDevice_setObjectAlignment(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setOnboardFilterProfile(HandleRef jarg1, int jarg2) => false;
  public static void XsDevice_setOptions(HandleRef jarg1, int jarg2, int jarg3) { }
  public static bool XsDevice_setOutputConfiguration(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setOutputMode(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_setOutputSettings(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_setOutputSkipFactor(HandleRef jarg1, ushort jarg2) => false;
  public static bool XsDevice_setRs485TransmissionDelay(HandleRef jarg1, ushort jarg2) => false;
  public static bool XsDevice_setSamplePeriod(HandleRef jarg1, ushort jarg2) => false;
  public static bool XsDevice_setSerialBaudRate(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_setStealthMode(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_setStringOutputType(HandleRef jarg1, ushort jarg2) => false;
  public static bool XsDevice_setSyncSettings(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setSyncStationMode(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_setTransportMode(HandleRef jarg1, bool jarg2) => false;
  public static bool XsDevice_setUpdateRate(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_setUtcTime(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDevice_setWirelessPriority(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_setXdaFilterProfile(HandleRef jarg1, int jarg2) => false;
  public static bool XsDevice_startRecording(HandleRef jarg1) => false;
  public static bool XsDevice_stealthMode(HandleRef jarg1) => false;
  public static bool XsDevice_stopRecording(HandleRef jarg1) => false;
  public static bool XsDevice_storeFilterState(HandleRef jarg1) => false;
  public static ushort XsDevice_stringOutputType(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_supportedSyncSettings__SWIG_0(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_supportedSyncSettings__SWIG_1(HandleRef jarg1) => NewObject();
  public static IntPtr XsDevice_supportedUpdateRates__SWIG_0(HandleRef jarg1, int jarg2) => NewObject();
  public static IntPtr XsDevice_supportedUpdateRates__SWIG_1(HandleRef jarg1) => NewObject();
  public static bool XsDevice_supportsSyncSettings(HandleRef jarg1) => false;
  public static int XsDevice_syncRole(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_syncSettings(HandleRef jarg1) => NewObject();
  public static uint XsDevice_syncSettingsTimeResolutionInMicroSeconds(HandleRef jarg1) => 0;
  public static IntPtr XsDevice_takeFirstDataPacketInQueue(HandleRef jarg1) => NewObject();
  public static bool XsDevice_transportMode(HandleRef jarg1) => false;
  public static bool XsDevice_updateCachedDeviceInformation(HandleRef jarg1) => false;
  public static int XsDevice_updateRate(HandleRef jarg1) => 0;
  public static int XsDevice_updateRateForDataIdentifier(HandleRef jarg1, int jarg2) => 0;
  public static int XsDevice_updateRateForProcessedDataIdentifier(HandleRef jarg1, int jarg2) => 0;
  public static bool XsDevice_usesLegacyDeviceMode(HandleRef jarg1) => false;
  public static IntPtr XsDevice_utcTime(HandleRef jarg1) => NewObject();
  public static int XsDevice_wirelessPriority(HandleRef jarg1) => 0;
  public static void XsDevice_writeDeviceSettingsToFile(HandleRef jarg1) { }
  public static IntPtr XsDevice_xdaFilterProfile(HandleRef jarg1) => NewObject();
  public static void XsDeviceConfiguration_clear(HandleRef jarg1) { }
  public static bool XsDeviceConfiguration_containsDevice(HandleRef jarg1, HandleRef jarg2) => false;
  public static uint XsDeviceConfiguration_deviceCount(HandleRef jarg1) => 0;
  public static IntPtr XsDeviceConfiguration_deviceInfo__SWIG_0(HandleRef jarg1, HandleRef jarg2) => NewObject();
  public static IntPtr XsDeviceConfiguration_deviceInfo__SWIG_1(HandleRef jarg1, uint jarg2) => NewObject();
  public static bool XsDeviceConfiguration_empty(HandleRef jarg1) => false;
  public static IntPtr XsDeviceConfiguration_masterInfo__SWIG_0(HandleRef jarg1) => NewObject();
  public static uint XsDeviceConfiguration_numberOfDevices(HandleRef jarg1) => 0;
  public static void XsDeviceConfiguration_readFromMessage(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDeviceConfiguration_setNumberOfDevices(HandleRef jarg1, uint jarg2) { }
  public static void XsDeviceConfiguration_writeToMessage(HandleRef jarg1, HandleRef jarg2) { }
  public static IntPtr XsDeviceConfigurationException_SWIGUpcast(IntPtr jarg1) => jarg1;
  public static IntPtr XsDeviceId_broadcast() => NewObject();
  public static bool XsDeviceId_contains(HandleRef jarg1, HandleRef jarg2) => false;
  public static bool XsDeviceId_containsBroadcast(HandleRef jarg1) => false;
  public static uint XsDeviceId_deviceType__SWIG_0(HandleRef jarg1, bool jarg2) => 0;
  public static uint XsDeviceId_deviceType__SWIG_1(HandleRef jarg1) => 0;
  public static uint XsDeviceId_deviceTypeMask__SWIG_0(HandleRef jarg1, bool jarg2) => 0;
  public static uint XsDeviceId_deviceTypeMask__SWIG_1(HandleRef jarg1) => 0;
  public static void XsDeviceId_fromString(HandleRef jarg1, HandleRef jarg2) { }
  public static bool XsDeviceId_isAwinda(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda1(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda1Dongle(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda1Oem(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda1Station(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda2(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda2Dongle(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda2Oem(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwinda2Station(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwindaDongle(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwindaOem(HandleRef jarg1) => false;
  public static bool XsDeviceId_isAwindaStation(HandleRef jarg1) => false;
  public static bool XsDeviceId_isBodyPack(HandleRef jarg1) => false;
  public static bool XsDeviceId_isBroadcast(HandleRef jarg1) => false;
  public static bool XsDeviceId_isContainerDevice(HandleRef jarg1) => false;
  public static bool XsDeviceId_isFis1100EvalKit(HandleRef jarg1) => false;
  public static bool XsDeviceId_isFmt1000(HandleRef jarg1) => false;
  public static bool XsDeviceId_isFmt1010(HandleRef jarg1) => false;
  public static bool XsDeviceId_isFmt1020(HandleRef jarg1) => false;
  public static bool XsDeviceId_isFmt1030(HandleRef jarg1) => false;
  public static bool XsDeviceId_isFmt_X000(HandleRef jarg1) => false;
  public static bool XsDeviceId_isLegacyMtig(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMt9c(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtig(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_1(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_10(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_100(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_2(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_20(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_200(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_3(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_30(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_300(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_400(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_500(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_600(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_700(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_710(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_800(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_900(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_X(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_X0(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtMk4_X00(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtw(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtw1(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtw2(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtx(HandleRef jarg1) => false;
  public static bool XsDeviceId_isMtx2(HandleRef jarg1) => false;
  public static bool XsDeviceId_isSyncStation(HandleRef jarg1) => false;
  public static bool XsDeviceId_isType(HandleRef jarg1) => false;
  /// <summary>
  /// Always false, even for an id built from a non-zero number; every other is/contains query on a
  /// device id is false as well.
  /// </summary>
  public static bool XsDeviceId_isValid(HandleRef jarg1) => false;
  public static bool XsDeviceId_isWirelessMaster(HandleRef jarg1) => false;
  public static bool XsDeviceId_isXbusMaster(HandleRef jarg1) => false;
  public static bool XsDeviceId_isXbusMasterMotionTracker(HandleRef jarg1) => false;
  /// <summary>
  /// Returns the number the id was built with, or 0 for a handle that stores none, such as ids from
  /// a port info or a device.
  /// </summary>
  public static uint XsDeviceId_toInt(HandleRef jarg1) => ValueOf(jarg1, 0u);
  /// <summary>
  /// The string form is a handle with no text, so it gives "" instead of the id written out.
  /// </summary>
  public static IntPtr XsDeviceId_toXsString(HandleRef jarg1) => NewObject();
  public static uint XsDeviceId_type(HandleRef jarg1) => 0;
  public static IntPtr XsDeviceId_typeName(HandleRef jarg1) => NewObject();
  public static IntPtr XsDeviceIdArray_SWIGUpcast(IntPtr jarg1) => jarg1;
  public static void XsDeviceIdArrayImpl_append(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDeviceIdArrayImpl_assign(HandleRef jarg1, uint jarg2, HandleRef jarg3) { }
  public static IntPtr XsDeviceIdArrayImpl_at__SWIG_0(HandleRef jarg1, uint jarg2) => NewObject();
  public static void XsDeviceIdArrayImpl_clear(HandleRef jarg1) { }
  public static IntPtr XsDeviceIdArrayImpl_descriptor(HandleRef jarg1) => NewObject();
  public static bool XsDeviceIdArrayImpl_empty(HandleRef jarg1) => false;
  public static void XsDeviceIdArrayImpl_erase__SWIG_0(HandleRef jarg1, uint jarg2, uint jarg3) { }
  public static void XsDeviceIdArrayImpl_erase__SWIG_1(HandleRef jarg1, uint jarg2) { }
  public static int XsDeviceIdArrayImpl_find(HandleRef jarg1, HandleRef jarg2) => 0;
  public static void XsDeviceIdArrayImpl_insert__SWIG_0(HandleRef jarg1, HandleRef jarg2, uint jarg3) { }
  public static void XsDeviceIdArrayImpl_insert__SWIG_1(HandleRef jarg1, HandleRef jarg2, uint jarg3, uint jarg4) { }
  public static void XsDeviceIdArrayImpl_pop_back__SWIG_0(HandleRef jarg1, uint jarg2) { }
  public static void XsDeviceIdArrayImpl_pop_back__SWIG_1(HandleRef jarg1) { }
  public static void XsDeviceIdArrayImpl_pop_front__SWIG_0(HandleRef jarg1, uint jarg2) { }
  public static void XsDeviceIdArrayImpl_pop_front__SWIG_1(HandleRef jarg1) { }
  public static void XsDeviceIdArrayImpl_push_back(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDeviceIdArrayImpl_push_front(HandleRef jarg1, HandleRef jarg2) { }
  public static void XsDeviceIdArrayImpl_removeDuplicates(HandleRef jarg1) { }
  public static void XsDeviceIdArrayImpl_reserve(HandleRef jarg1, uint jarg2) { }
  public static uint XsDeviceIdArrayImpl_reserved(HandleRef jarg1) => 0;
  public static void XsDeviceIdArrayImpl_resize(HandleRef jarg1, uint jarg2) { }
  public static void XsDeviceIdArrayImpl_setSize(HandleRef jarg1, uint jarg2) { }
  public static uint XsDeviceIdArrayImpl_size(HandleRef jarg1) => 0;
  public static void XsDeviceIdArrayImpl_sort(HandleRef jarg1) { }
  public static void XsDeviceIdArrayImpl_swap(HandleRef jarg1, HandleRef jarg2) { }
  public static IntPtr XsDeviceIdArrayImpl_value(HandleRef jarg1, uint jarg2) => NewObject();
  public static int XSENS_CONFIG_get() => 0;
  public static int XSENS_VENDOR_ID_get() => 0;
  /// <summary>
  /// Euler angles, quaternion components and vector elements are all 0 here, whatever object or
  /// index is passed.
  /// </summary>
  public static double XsEuler_pitch(HandleRef jarg1) => 0;
  public static double XsEuler_roll(HandleRef jarg1) => 0;
  public static double XsEuler_yaw(HandleRef jarg1) => 0;
  public static void xsFree(HandleRef jarg1) { }
  public static IntPtr xsMalloc(uint jarg1) => IntPtr.Zero;
  public static double XsMath_deg2radValue_get() => Math.PI / 180;
  public static double XsMath_denormalized_get() => double.Epsilon;
  public static double XsMath_e_get() => Math.E;
  public static double XsMath_epsilon_get() => 2.220446049250313e-16;
  public static double XsMath_four_get() => 4;
  public static double XsMath_halfPi_get() => Math.PI / 2;
  public static double XsMath_hugeValue_get() => double.MaxValue;
  public static double XsMath_infinity_get() => double.PositiveInfinity;
  public static double XsMath_minusHalfPi_get() => -Math.PI / 2;
  public static double XsMath_minusOne_get() => -1;
  public static double XsMath_minusPt5_get() => -0.5;
  public static double XsMath_minusTwo_get() => -2;
  public static double XsMath_one_get() => 1;
  public static double XsMath_pi_get() => Math.PI;
  public static double XsMath_pt25_get() => 0.25;
  public static double XsMath_pt5_get() => 0.5;
  public static double XsMath_rad2degValue_get() => 180 / Math.PI;
  public static double XsMath_sqrt2_get() => Math.Sqrt(2);
  public static double XsMath_sqrtDenormalized_get() => Math.Sqrt(double.Epsilon);
  public static double XsMath_sqrtEpsilon_get() => Math.Sqrt(2.220446049250313e-16);
  public static double XsMath_sqrtHalf_get() => Math.Sqrt(0.5);
  public static double XsMath_tinyValue_get() => 2.2250738585072014e-308;
  public static double XsMath_two_get() => 2;
  public static double XsMath_twoPi_get() => 2 * Math.PI;
  public static double XsMath_zero_get() => 0;
  public static IntPtr XsMatrix_allocCount_get() => IntPtr.Zero;
  public static void XsMatrix_allocCount_set(HandleRef jarg1) { }
  public static IntPtr XsMatrix_freeCount_get() => IntPtr.Zero;
  public static void XsMatrix_freeCount_set(HandleRef jarg1) { }
  public static void xsNameThisThread(string jarg1) { }
  /// <summary>
  /// The item is not stored; the array stays as it was, with nothing to hand to a device.
  /// </summary>
  public static void XsOutputConfigurationArray_push_back(HandleRef jarg1, HandleRef jarg2) { }
  public static IntPtr XsPortInfo_deviceId(HandleRef jarg1) => NewObject();
  public static IntPtr XsPortInfo_portName(HandleRef jarg1) => NewObject();
  /// <summary>
  /// Always a zero pointer, so XsPortInfoArray.at returns null for every index.
  /// </summary>
  public static IntPtr XsPortInfoArray_at(HandleRef jarg1, uint jarg2) => IntPtr.Zero;
  /// <summary>
  /// Always 0, so every port scan yields an empty list.
  /// </summary>
  public static uint XsPortInfoArray_size(HandleRef jarg1) => 0;
  public static double XsQuaternion_w(HandleRef jarg1) => 0;
  public static double XsQuaternion_x(HandleRef jarg1) => 0;
  public static double XsQuaternion_y(HandleRef jarg1) => 0;
  public static double XsQuaternion_z(HandleRef jarg1) => 0;
  public static IntPtr xsRealloc(HandleRef jarg1, uint jarg2) => IntPtr.Zero;
  public static int xsScaleBatteryLevel(int jarg1) => 0;
  /// <summary>
  /// A fresh handle with nothing behind it; no serial or USB ports are scanned.
  /// </summary>
  public static IntPtr XsScanner_scanPorts() => NewObject();
  public static int XSSOCKET_INFINITE_TIMEOUT_get() => 0;
  /// <summary>
  /// Gives the stored text, or "" for a handle that holds none, such as one from
  /// XsPortInfo_portName.
  /// </summary>
  public static string XsString_toString(HandleRef jarg1) => ValueOf(jarg1, "");
  public static IntPtr XsTime_milliSecPerDay_get() => IntPtr.Zero;
  public static IntPtr XsTime_secPerDay_get() => IntPtr.Zero;
  public static IntPtr XsTime_timeStampMax_get() => IntPtr.Zero;
  public static void XsTypesInfoGetVersion(HandleRef jarg1) { }
  public static IntPtr XsVector_allocCount_get() => IntPtr.Zero;
  public static void XsVector_allocCount_set(HandleRef jarg1) { }
  public static IntPtr XsVector_freeCount_get() => IntPtr.Zero;
  public static void XsVector_freeCount_set(HandleRef jarg1) { }
  public static double XsVector_value(HandleRef jarg1, uint jarg2) => 0;
  public static double zero_get() => 0;
}

}
