/*
 * Wraps one native device object behind a HandleRef and forwards each call to a matching entry in
 * xsensdeviceapiPINVOKE, with the stored handle as the first argument. Results come back in three
 * shapes. Plain values and enum casts are returned directly. Wrappers built with ownership true
 * take over a newly returned native object. Device pointers are wrapped without ownership, or
 * returned as null when the native side returns zero. Calls that pass other wrapper objects check
 * SWIGPendingException afterwards and rethrow what the native call recorded. Dispose or the
 * finalizer deletes the native object only while swigCMemOwn is set, then zeroes the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace XDA {
public class XsDevice : IDisposable {
  /// <summary>
  /// Pairs this wrapper with its native pointer. Passing a HandleRef instead of a bare IntPtr keeps
  /// this object reachable until each P/Invoke call returns, so the finalizer cannot run and delete
  /// the native object in the middle of a call. It is set once in the constructor and replaced by a
  /// zero handle in Dispose.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True while this wrapper must delete the native object. Dispose clears it before calling
  /// delete_XsDevice, so the delete runs at most once even if Dispose is reached again. It is
  /// protected, so derived wrappers can read or change ownership.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Internal, so only code in this assembly can wrap a raw pointer, and cMemoryOwn decides whether
  /// Dispose deletes it. The pointer is not checked, so IntPtr.Zero gives a wrapper whose Dispose
  /// releases nothing.
  /// </summary>
  internal XsDevice(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Yields the handle used when an XsDevice is an argument to a native call. A null wrapper maps
  /// to a zero handle with no owner, so passing null causes no NullReferenceException here.
  /// </summary>
  internal static HandleRef getCPtr(XsDevice obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization. It takes the
  /// same ownership path, so an owned native object is still released when an undisposed wrapper is
  /// collected.
  /// </summary>
  ~XsDevice() {
    Dispose();
  }

  public virtual void Dispose() {
    // Locking on this instance means that two Dispose calls on the same object cannot both get
    // past the handle check and reach delete_XsDevice.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // A non-owning wrapper, for example one made with cMemoryOwn false, only forgets the
        // pointer here, and the native object is left alone.
        if (swigCMemOwn) {
          // Cleared before the delete, so a repeated or re-entrant Dispose sees no ownership and
          // skips the native delete.
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_XsDevice(swigCPtr);
        }
        // With the handle zeroed, later Dispose calls do nothing. The other methods still pass
        // this zero handle to the native side unchanged, since none of them checks it.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Called whether or not anything was released, so once Dispose has run the finalizer never
      // runs.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// addRef, removeRef and refCounter act on a reference count kept natively. That count is
  /// separate from swigCMemOwn: Dispose neither reads it nor changes it.
  /// </summary>
  public void addRef() {
    xsensdeviceapiPINVOKE.XsDevice_addRef(swigCPtr);
  }

  public void removeRef() {
    xsensdeviceapiPINVOKE.XsDevice_removeRef(swigCPtr);
  }

  /// <summary>
  /// Returns the native count as uint, read fresh on each call.
  /// </summary>
  public uint refCounter() {
    uint ret = xsensdeviceapiPINVOKE.XsDevice_refCounter(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The result is built with cMemoryOwn false, so disposing it never deletes the native device,
  /// and a zero pointer from the native side becomes null. It is an opaque pointer type rather than
  /// an XsDevice, and the public constructor at the end of this class accepts that type.
  /// </summary>
  public SWIGTYPE_p_XsDevice master() {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsDevice_master(swigCPtr);
    SWIGTYPE_p_XsDevice ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Wraps the result the same way as master: non-owning, and null on zero. If the native call
  /// recorded a pending exception, it is thrown here and the wrapper already built in ret is simply
  /// discarded.
  /// </summary>
  public SWIGTYPE_p_XsDevice findDevice(XsDeviceId deviceid) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsDevice_findDevice(swigCPtr, XsDeviceId.getCPtr(deviceid));
    SWIGTYPE_p_XsDevice ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(cPtr, false);
    // Pending is checked straight after the native call, so an exception recorded there surfaces
    // from this method as a .NET exception. Most methods here that pass a wrapper argument through
    // getCPtr repeat this check. The callback-handler methods and the public constructor do not.
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same wrapping and exception check as findDevice. Only the native entry point differs.
  /// </summary>
  public SWIGTYPE_p_XsDevice findDeviceConst(XsDeviceId deviceid) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsDevice_findDeviceConst(swigCPtr, XsDeviceId.getCPtr(deviceid));
    SWIGTYPE_p_XsDevice ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(cPtr, false);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The int is returned exactly as the native side reports it.
  /// </summary>
  public int busId() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_busId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The returned native XsDeviceId is wrapped with ownership true, so each call yields a new
  /// wrapper that deletes its own native object on Dispose.
  /// </summary>
  public XsDeviceId deviceId() {
    XsDeviceId ret = new XsDeviceId(xsensdeviceapiPINVOKE.XsDevice_deviceId(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Owned wrapper around an opaque native version object. Disposing it frees that copy only, not
  /// anything belonging to the device.
  /// </summary>
  public SWIGTYPE_p_XsVersion firmwareVersion() {
    SWIGTYPE_p_XsVersion ret = new SWIGTYPE_p_XsVersion(xsensdeviceapiPINVOKE.XsDevice_firmwareVersion(swigCPtr), true);
    return ret;
  }

  public bool isMasterDevice() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isMasterDevice(swigCPtr);
    return ret;
  }

  public bool isContainerDevice() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isContainerDevice(swigCPtr);
    return ret;
  }

  public bool isInitialized() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isInitialized(swigCPtr);
    return ret;
  }

  /// <summary>
  /// busid is forwarded without a range check, and a zero pointer from the native side becomes
  /// null. The wrapper is non-owning, so disposing it leaves the device alive.
  /// </summary>
  public SWIGTYPE_p_XsDevice deviceAtBusIdConst(int busid) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsDevice_deviceAtBusIdConst(swigCPtr, busid);
    SWIGTYPE_p_XsDevice ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Same wrapping as deviceAtBusIdConst, but it calls its own native entry point.
  /// </summary>
  public SWIGTYPE_p_XsDevice deviceAtBusId(int busid) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsDevice_deviceAtBusId(swigCPtr, busid);
    SWIGTYPE_p_XsDevice ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(cPtr, false);
    return ret;
  }
  
  /// <summary>
  /// Returns nothing, so whether the native side accepted the flag cannot be observed from here.
  /// </summary>
  public void setGotoConfigOnClose(bool gotoConfigOnClose) {
    xsensdeviceapiPINVOKE.XsDevice_setGotoConfigOnClose(swigCPtr, gotoConfigOnClose);
  }

  /// <summary>
  /// The native int status is cast to XsResultValue without validation, so a code the enum does not
  /// name still comes back as an unnamed XsResultValue value. The pending check runs after the
  /// cast, so a recorded exception takes precedence over the status.
  /// </summary>
  public XsResultValue createLogFile(XsString filename) {
    XsResultValue ret = (XsResultValue)xsensdeviceapiPINVOKE.XsDevice_createLogFile(swigCPtr, XsString.getCPtr(filename));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Reports success as a bool only. For detail, lastResult and lastResultText can be read after
  /// the call.
  /// </summary>
  public bool closeLogFile() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_closeLogFile(swigCPtr);
    return ret;
  }

  public bool isMeasuring() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isMeasuring(swigCPtr);
    return ret;
  }

  public bool isRecording() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isRecording(swigCPtr);
    return ret;
  }

  public bool isReadingFromFile() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isReadingFromFile(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Has no return value, so a failure can only be seen through lastResult.
  /// </summary>
  public void restartFilter() {
    xsensdeviceapiPINVOKE.XsDevice_restartFilter(swigCPtr);
  }

  public XsResultValue lastResult() {
    // Cast from a native int without validation, the same way as in createLogFile.
    XsResultValue ret = (XsResultValue)xsensdeviceapiPINVOKE.XsDevice_lastResult(swigCPtr);
    return ret;
  }

  public XsString lastResultText() {
    // Each call returns a new owned XsString, which frees its native string on Dispose.
    XsString ret = new XsString(xsensdeviceapiPINVOKE.XsDevice_lastResultText(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// recordingQueueLength and cacheSize return native ints unchanged. No negative or out-of-range
  /// value is filtered here.
  /// </summary>
  public int recordingQueueLength() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_recordingQueueLength(swigCPtr);
    return ret;
  }

  public int cacheSize() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_cacheSize(swigCPtr);
    return ret;
  }

  public XsDeviceState deviceState() {
    // deviceState is cast from int. A value outside XsDeviceState's named members still converts,
    // because C# enum casts do not check.
    XsDeviceState ret = (XsDeviceState)xsensdeviceapiPINVOKE.XsDevice_deviceState(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Static, so no device handle is passed and the answer depends only on the deviceId argument. No
  /// XsDevice instance is needed to call it.
  /// </summary>
  public static bool supportsSyncSettings(XsDeviceId deviceId) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_supportsSyncSettings(XsDeviceId.getCPtr(deviceId));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// All three wrapper arguments reach the native call as pointers, and a recorded exception is
  /// rethrown before the bool is returned.
  /// </summary>
  public static bool isCompatibleSyncSetting(XsDeviceId deviceId, XsSyncSetting setting1, XsSyncSetting setting2) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isCompatibleSyncSetting(XsDeviceId.getCPtr(deviceId), XsSyncSetting.getCPtr(setting1), XsSyncSetting.getCPtr(setting2));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Static like supportsSyncSettings. The uint is returned unscaled, exactly as the native side
  /// produces it.
  /// </summary>
  public static uint syncSettingsTimeResolutionInMicroSeconds(XsDeviceId deviceId) {
    uint ret = xsensdeviceapiPINVOKE.XsDevice_syncSettingsTimeResolutionInMicroSeconds(XsDeviceId.getCPtr(deviceId));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// This overload passes chain explicitly. The one below calls a separate native entry point
  /// without it, so the value used in that case is decided natively.
  /// </summary>
  public void clearCallbackHandlers(bool chain) {
    xsensdeviceapiPINVOKE.XsDevice_clearCallbackHandlers__SWIG_0(swigCPtr, chain);
  }

  public void clearCallbackHandlers() {
    xsensdeviceapiPINVOKE.XsDevice_clearCallbackHandlers__SWIG_1(swigCPtr);
  }

  /// <summary>
  /// Only cb's native pointer is passed, and no pending-exception check follows. This class keeps
  /// no reference to cb, so nothing here holds it alive after the call returns.
  /// </summary>
  public void addCallbackHandler(XsCallbackPlainC cb, bool chain) {
    xsensdeviceapiPINVOKE.XsDevice_addCallbackHandler__SWIG_0(swigCPtr, XsCallbackPlainC.getCPtr(cb), chain);
  }

  /// <summary>
  /// Uses a separate native entry point with no chain argument. Any default for chain is chosen
  /// natively.
  /// </summary>
  public void addCallbackHandler(XsCallbackPlainC cb) {
    xsensdeviceapiPINVOKE.XsDevice_addCallbackHandler__SWIG_1(swigCPtr, XsCallbackPlainC.getCPtr(cb));
  }

  /// <summary>
  /// Takes the same XsCallbackPlainC pointer that was passed to addCallbackHandler. As with adding,
  /// there is no pending-exception check.
  /// </summary>
  public void removeCallbackHandler(XsCallbackPlainC cb, bool chain) {
    xsensdeviceapiPINVOKE.XsDevice_removeCallbackHandler__SWIG_0(swigCPtr, XsCallbackPlainC.getCPtr(cb), chain);
  }

  public void removeCallbackHandler(XsCallbackPlainC cb) {
    xsensdeviceapiPINVOKE.XsDevice_removeCallbackHandler__SWIG_1(swigCPtr, XsCallbackPlainC.getCPtr(cb));
  }

  /// <summary>
  /// Returns a new owned wrapper on each call. Changing it affects only that returned object.
  /// </summary>
  public XsDeviceConfiguration deviceConfiguration() {
    XsDeviceConfiguration ret = new XsDeviceConfiguration(xsensdeviceapiPINVOKE.XsDevice_deviceConfiguration(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The native int is returned with no range check or scaling.
  /// </summary>
  public int batteryLevel() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_batteryLevel(swigCPtr);
    return ret;
  }

  /// <summary>
  /// XsDataIdentifier is cast to int for marshalling. The same cast is used by every method here
  /// that takes a data identifier.
  /// </summary>
  public int updateRateForDataIdentifier(XsDataIdentifier dataType) {
    int ret = xsensdeviceapiPINVOKE.XsDevice_updateRateForDataIdentifier(swigCPtr, (int)dataType);
    return ret;
  }

  /// <summary>
  /// Separate native entry point from updateRateForDataIdentifier, with the same int marshalling of
  /// dataType.
  /// </summary>
  public int updateRateForProcessedDataIdentifier(XsDataIdentifier dataType) {
    int ret = xsensdeviceapiPINVOKE.XsDevice_updateRateForProcessedDataIdentifier(swigCPtr, (int)dataType);
    return ret;
  }

  /// <summary>
  /// Overload with a data identifier. The parameterless one below calls a different native entry
  /// point, and each result is an owned XsIntArray.
  /// </summary>
  public XsIntArray supportedUpdateRates(XsDataIdentifier dataType) {
    XsIntArray ret = new XsIntArray(xsensdeviceapiPINVOKE.XsDevice_supportedUpdateRates__SWIG_0(swigCPtr, (int)dataType), true);
    return ret;
  }

  public XsIntArray supportedUpdateRates() {
    XsIntArray ret = new XsIntArray(xsensdeviceapiPINVOKE.XsDevice_supportedUpdateRates__SWIG_1(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Returned as a plain int with no check here.
  /// </summary>
  public int maximumUpdateRate() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_maximumUpdateRate(swigCPtr);
    return ret;
  }

  /// <summary>
  /// hasDataEnabled and hasProcessedDataEnabled use separate native entry points, each taking
  /// dataType cast to int.
  /// </summary>
  public bool hasDataEnabled(XsDataIdentifier dataType) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_hasDataEnabled(swigCPtr, (int)dataType);
    return ret;
  }

  public bool hasProcessedDataEnabled(XsDataIdentifier dataType) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_hasProcessedDataEnabled(swigCPtr, (int)dataType);
    return ret;
  }

  /// <summary>
  /// productCode and portName each return a new owned XsString.
  /// </summary>
  public XsString productCode() {
    XsString ret = new XsString(xsensdeviceapiPINVOKE.XsDevice_productCode(swigCPtr), true);
    return ret;
  }

  public XsString portName() {
    XsString ret = new XsString(xsensdeviceapiPINVOKE.XsDevice_portName(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The port description comes back as an owned XsPortInfo wrapper.
  /// </summary>
  public XsPortInfo portInfo() {
    XsPortInfo ret = new XsPortInfo(xsensdeviceapiPINVOKE.XsDevice_portInfo(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// baudRate and serialBaudRate call different native entry points. Both cast the native int to
  /// XsBaudRate unchecked.
  /// </summary>
  public XsBaudRate baudRate() {
    XsBaudRate ret = (XsBaudRate)xsensdeviceapiPINVOKE.XsDevice_baudRate(swigCPtr);
    return ret;
  }

  public XsBaudRate serialBaudRate() {
    XsBaudRate ret = (XsBaudRate)xsensdeviceapiPINVOKE.XsDevice_serialBaudRate(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Owned opaque version wrapper, built the same way as firmwareVersion.
  /// </summary>
  public SWIGTYPE_p_XsVersion hardwareVersion() {
    SWIGTYPE_p_XsVersion ret = new SWIGTYPE_p_XsVersion(xsensdeviceapiPINVOKE.XsDevice_hardwareVersion(swigCPtr), true);
    return ret;
  }

  public int portNumber() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_portNumber(swigCPtr);
    return ret;
  }

  /// <summary>
  /// startRecording and stopRecording report success only as a bool.
  /// </summary>
  public bool startRecording() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_startRecording(swigCPtr);
    return ret;
  }

  public bool stopRecording() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_stopRecording(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Both flag sets are cast to int and sent in one call. How overlapping bits between enable and
  /// disable are resolved is left to the native side.
  /// </summary>
  public void setOptions(XsOption enable, XsOption disable) {
    xsensdeviceapiPINVOKE.XsDevice_setOptions(swigCPtr, (int)enable, (int)disable);
  }

  /// <summary>
  /// options is cast to int. The bool is whatever the native side reports for that combination of
  /// bits.
  /// </summary>
  public bool areOptionsEnabled(XsOption options) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_areOptionsEnabled(swigCPtr, (int)options);
    return ret;
  }

  public bool initializeFilter() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_initializeFilter(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Passes both messages by native pointer plus an int timeout. The three-argument overload below
  /// calls a different entry point that takes no timeout.
  /// </summary>
  public bool sendCustomMessage(XsMessage messageSend, bool waitForResult, XsMessage messageReceive, int timeout) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_sendCustomMessage__SWIG_0(swigCPtr, XsMessage.getCPtr(messageSend), waitForResult, XsMessage.getCPtr(messageReceive), timeout);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool sendCustomMessage(XsMessage messageSend, bool waitForResult, XsMessage messageReceive) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_sendCustomMessage__SWIG_1(swigCPtr, XsMessage.getCPtr(messageSend), waitForResult, XsMessage.getCPtr(messageReceive));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// A single message by pointer, followed by the usual pending-exception check.
  /// </summary>
  public bool sendRawMessage(XsMessage message) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_sendRawMessage(swigCPtr, XsMessage.getCPtr(message));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The XsBaudRate value is cast to int. Any value, named or not, is forwarded unchecked.
  /// </summary>
  public bool setSerialBaudRate(XsBaudRate baudrate) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setSerialBaudRate(swigCPtr, (int)baudrate);
    return ret;
  }

  public bool isMotionTracker() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isMotionTracker(swigCPtr);
    return ret;
  }

  /// <summary>
  /// outputMode and outputSettings cast native ints back to their enum types. Their setters cast
  /// the same enums to int.
  /// </summary>
  public XsOutputMode outputMode() {
    XsOutputMode ret = (XsOutputMode)xsensdeviceapiPINVOKE.XsDevice_outputMode(swigCPtr);
    return ret;
  }

  public bool setOutputMode(XsOutputMode mode) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setOutputMode(swigCPtr, (int)mode);
    return ret;
  }

  public XsOutputSettings outputSettings() {
    XsOutputSettings ret = (XsOutputSettings)xsensdeviceapiPINVOKE.XsDevice_outputSettings(swigCPtr);
    return ret;
  }

  public bool setOutputSettings(XsOutputSettings outputsettings) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setOutputSettings(swigCPtr, (int)outputsettings);
    return ret;
  }

  /// <summary>
  /// updateRate and setUpdateRate exchange a plain int rate with no range check here.
  /// </summary>
  public int updateRate() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_updateRate(swigCPtr);
    return ret;
  }

  public bool setUpdateRate(int rate) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setUpdateRate(swigCPtr, rate);
    return ret;
  }

  /// <summary>
  /// Cast from int, so combined flag bits come back as one XsDeviceOptionFlag value.
  /// </summary>
  public XsDeviceOptionFlag deviceOptionFlags() {
    XsDeviceOptionFlag ret = (XsDeviceOptionFlag)xsensdeviceapiPINVOKE.XsDevice_deviceOptionFlags(swigCPtr);
    return ret;
  }

  /// <summary>
  /// setFlags and clearFlags are cast to int and passed in one call, following the same pattern as
  /// setOptions.
  /// </summary>
  public bool setDeviceOptionFlags(XsDeviceOptionFlag setFlags, XsDeviceOptionFlag clearFlags) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setDeviceOptionFlags(swigCPtr, (int)setFlags, (int)clearFlags);
    return ret;
  }

  /// <summary>
  /// outputConfiguration and processedOutputConfiguration each return a new owned array from
  /// separate native entry points.
  /// </summary>
  public XsOutputConfigurationArray outputConfiguration() {
    XsOutputConfigurationArray ret = new XsOutputConfigurationArray(xsensdeviceapiPINVOKE.XsDevice_outputConfiguration(swigCPtr), true);
    return ret;
  }

  public XsOutputConfigurationArray processedOutputConfiguration() {
    XsOutputConfigurationArray ret = new XsOutputConfigurationArray(xsensdeviceapiPINVOKE.XsDevice_processedOutputConfiguration(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The array is passed by pointer and a recorded exception is rethrown. The bool reports whether
  /// the native side accepted the configuration.
  /// </summary>
  public bool setOutputConfiguration(XsOutputConfigurationArray config) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setOutputConfiguration(swigCPtr, XsOutputConfigurationArray.getCPtr(config));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool isInLegacyMode() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isInLegacyMode(swigCPtr);
    return ret;
  }

  public bool isInStringOutputMode() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isInStringOutputMode(swigCPtr);
    return ret;
  }

  public bool usesLegacyDeviceMode() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_usesLegacyDeviceMode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// stringOutputType, samplePeriod and outputSkipFactor use ushort, so only values 0 to 65535 can
  /// be passed or returned.
  /// </summary>
  public ushort stringOutputType() {
    ushort ret = xsensdeviceapiPINVOKE.XsDevice_stringOutputType(swigCPtr);
    return ret;
  }

  public bool setStringOutputType(ushort type) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setStringOutputType(swigCPtr, type);
    return ret;
  }

  public ushort samplePeriod() {
    ushort ret = xsensdeviceapiPINVOKE.XsDevice_samplePeriod(swigCPtr);
    return ret;
  }

  public bool setSamplePeriod(ushort period) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setSamplePeriod(swigCPtr, period);
    return ret;
  }

  public ushort outputSkipFactor() {
    ushort ret = xsensdeviceapiPINVOKE.XsDevice_outputSkipFactor(swigCPtr);
    return ret;
  }

  public bool setOutputSkipFactor(ushort skipFactor) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setOutputSkipFactor(swigCPtr, skipFactor);
    return ret;
  }

  /// <summary>
  /// Returns an owned XsDeviceMode. setDeviceMode below takes such a wrapper by pointer and checks
  /// for a pending exception.
  /// </summary>
  public XsDeviceMode deviceMode() {
    XsDeviceMode ret = new XsDeviceMode(xsensdeviceapiPINVOKE.XsDevice_deviceMode(swigCPtr), true);
    return ret;
  }

  public bool setDeviceMode(XsDeviceMode mode) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setDeviceMode(swigCPtr, XsDeviceMode.getCPtr(mode));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returned unchanged as a native int.
  /// </summary>
  public int dataLength() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_dataLength(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each call returns a new owned array of the device's sync settings.
  /// </summary>
  public XsSyncSettingArray syncSettings() {
    XsSyncSettingArray ret = new XsSyncSettingArray(xsensdeviceapiPINVOKE.XsDevice_syncSettings(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The array goes by pointer, followed by the pending-exception check.
  /// </summary>
  public bool setSyncSettings(XsSyncSettingArray settingList) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setSyncSettings(swigCPtr, XsSyncSettingArray.getCPtr(settingList));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
  
  public bool isSyncMaster() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isSyncMaster(swigCPtr);
    return ret;
  }

  public bool isSyncSlave() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isSyncSlave(swigCPtr);
    return ret;
  }

  /// <summary>
  /// This instance overload queries through the device handle and has no pending check. The static
  /// overload below takes a deviceId instead of a handle, and it is the only one of the two that
  /// rethrows a pending exception.
  /// </summary>
  public XsSyncSettingArray supportedSyncSettings() {
    XsSyncSettingArray ret = new XsSyncSettingArray(xsensdeviceapiPINVOKE.XsDevice_supportedSyncSettings__SWIG_0(swigCPtr), true);
    return ret;
  }

  public static XsSyncSettingArray supportedSyncSettings(XsDeviceId deviceId) {
    XsSyncSettingArray ret = new XsSyncSettingArray(xsensdeviceapiPINVOKE.XsDevice_supportedSyncSettings__SWIG_1(XsDeviceId.getCPtr(deviceId)), true);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
	
	/// <summary>
	/// gotoMeasurement and gotoConfig each report success as a bool from their native entry points.
	/// </summary>
	public bool gotoMeasurement() {
		bool ret = xsensdeviceapiPINVOKE.XsDevice_gotoMeasurement(swigCPtr);
		return ret;
	}

	public bool gotoConfig() {
		bool ret = xsensdeviceapiPINVOKE.XsDevice_gotoConfig(swigCPtr);
		return ret;
	}

  /// <summary>
  /// restoreFactoryDefaults and reset return a native bool with nothing else checked here.
  /// </summary>
  public bool restoreFactoryDefaults() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_restoreFactoryDefaults(swigCPtr);
    return ret;
  }

	public bool reset() {
		bool ret = xsensdeviceapiPINVOKE.XsDevice_reset(swigCPtr);
		return ret;
	}

	/// <summary>
	/// Two flags are passed. The overload below omits skipDeviceIdCheck and calls a separate native
	/// entry point, where the value used is decided.
	/// </summary>
	public bool reopenPort(bool gotoConfig, bool skipDeviceIdCheck) {
		bool ret = xsensdeviceapiPINVOKE.XsDevice_reopenPort__SWIG_0(swigCPtr, gotoConfig, skipDeviceIdCheck);
		return ret;
	}

	public bool reopenPort(bool gotoConfig) {
		bool ret = xsensdeviceapiPINVOKE.XsDevice_reopenPort__SWIG_1(swigCPtr, gotoConfig);
		return ret;
	}

	/// <summary>
	/// Returns void, so its outcome is visible only through lastResult or lastResultText.
	/// </summary>
	public void writeDeviceSettingsToFile() {
		xsensdeviceapiPINVOKE.XsDevice_writeDeviceSettingsToFile(swigCPtr);
	}

  public void flushInputBuffers() {
    xsensdeviceapiPINVOKE.XsDevice_flushInputBuffers(swigCPtr);
  }

  /// <summary>
  /// syncRole is cast from the native int, like the other enum results.
  /// </summary>
  public XsSyncRole syncRole() {
    XsSyncRole ret = (XsSyncRole)xsensdeviceapiPINVOKE.XsDevice_syncRole(swigCPtr);
    return ret;
  }

  public bool loadLogFile() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_loadLogFile(swigCPtr);
    return ret;
  }

  public bool abortLoadLogFile() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_abortLoadLogFile(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Each call returns a new owned XsString holding the log file name.
  /// </summary>
  public XsString logFileName() {
    XsString ret = new XsString(xsensdeviceapiPINVOKE.XsDevice_logFileName(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// droppedPacketCount returns the native int. resetDroppedPacketCount further down calls its own
  /// entry point.
  /// </summary>
  public int droppedPacketCount() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_droppedPacketCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The reset method is cast to int and forwarded.
  /// </summary>
  public bool resetOrientation(XsResetMethod resetmethod) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_resetOrientation(swigCPtr, (int)resetmethod);
    return ret;
  }

  /// <summary>
  /// peekMessageId casts the native int to XsXbusMessageId without validation.
  /// </summary>
  public XsXbusMessageId peekMessageId() {
    XsXbusMessageId ret = (XsXbusMessageId)xsensdeviceapiPINVOKE.XsDevice_peekMessageId(swigCPtr);
    return ret;
  }

  public bool resetLogFileReadPosition() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_resetLogFileReadPosition(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns an owned opaque wrapper around a native 64-bit value rather than a C# long. This class
  /// offers no way to read the number out of it.
  /// </summary>
  public SWIGTYPE_p___int64 logFileSize() {
    SWIGTYPE_p___int64 ret = new SWIGTYPE_p___int64(xsensdeviceapiPINVOKE.XsDevice_logFileSize(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Built the same way as logFileSize.
  /// </summary>
  public SWIGTYPE_p___int64 logFileReadPosition() {
    SWIGTYPE_p___int64 ret = new SWIGTYPE_p___int64(xsensdeviceapiPINVOKE.XsDevice_logFileReadPosition(swigCPtr), true);
    return ret;
  }

  public bool updateCachedDeviceInformation() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_updateCachedDeviceInformation(swigCPtr);
    return ret;
  }

  /// <summary>
  /// enableProtocol, disableProtocol and isProtocolEnabled each cast XsProtocolType to int.
  /// </summary>
  public bool enableProtocol(XsProtocolType protocol) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_enableProtocol(swigCPtr, (int)protocol);
    return ret;
  }

  public bool disableProtocol(XsProtocolType protocol) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_disableProtocol(swigCPtr, (int)protocol);
    return ret;
  }

  public bool isProtocolEnabled(XsProtocolType protocol) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isProtocolEnabled(swigCPtr, (int)protocol);
    return ret;
  }

  public bool resetDroppedPacketCount() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_resetDroppedPacketCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The native int is cast to XsConnectivityState unchecked.
  /// </summary>
  public XsConnectivityState connectivityState() {
    XsConnectivityState ret = (XsConnectivityState)xsensdeviceapiPINVOKE.XsDevice_connectivityState(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The returned XsDevicePtrArray wrapper is owned, so its Dispose frees the native array object.
  /// The ownership of the devices it refers to is not set here.
  /// </summary>
  public XsDevicePtrArray children() {
    XsDevicePtrArray ret = new XsDevicePtrArray(xsensdeviceapiPINVOKE.XsDevice_children(swigCPtr), true);
    return ret;
  }

  public int childCount() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_childCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// channel is forwarded as an int with no range check here.
  /// </summary>
  public bool enableRadio(int channel) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_enableRadio(swigCPtr, channel);
    return ret;
  }

  public bool disableRadio() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_disableRadio(swigCPtr);
    return ret;
  }

  public int radioChannel() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_radioChannel(swigCPtr);
    return ret;
  }

  public bool isRadioEnabled() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isRadioEnabled(swigCPtr);
    return ret;
  }

  /// <summary>
  /// makeOperational and isOperational call separate native entry points.
  /// </summary>
  public bool makeOperational() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_makeOperational(swigCPtr);
    return ret;
  }

  public bool isOperational() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isOperational(swigCPtr);
    return ret;
  }

  public bool isInSyncStationMode() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isInSyncStationMode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// setSyncStationMode and setStealthMode each pass a bool and return the native result.
  /// </summary>
  public bool setSyncStationMode(bool enabled) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setSyncStationMode(swigCPtr, enabled);
    return ret;
  }

  public bool stealthMode() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_stealthMode(swigCPtr);
    return ret;
  }

  public bool setStealthMode(bool enabled) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setStealthMode(swigCPtr, enabled);
    return ret;
  }

  public bool abortFlushing() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_abortFlushing(swigCPtr);
    return ret;
  }

  /// <summary>
  /// setDeviceAccepted and setDeviceRejected pass deviceId by pointer and rethrow any recorded
  /// exception.
  /// </summary>
  public bool setDeviceAccepted(XsDeviceId deviceId) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setDeviceAccepted(swigCPtr, XsDeviceId.getCPtr(deviceId));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool setDeviceRejected(XsDeviceId deviceId) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setDeviceRejected(swigCPtr, XsDeviceId.getCPtr(deviceId));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// mode is cast to int and initialList goes by pointer, then the pending-exception check follows.
  /// </summary>
  public bool setAccessControlMode(XsAccessControlMode mode, XsDeviceIdArray initialList) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setAccessControlMode(swigCPtr, (int)mode, XsDeviceIdArray.getCPtr(initialList));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public XsAccessControlMode accessControlMode() {
    XsAccessControlMode ret = (XsAccessControlMode)xsensdeviceapiPINVOKE.XsDevice_accessControlMode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns a new owned array on each call.
  /// </summary>
  public XsDeviceIdArray currentAccessControlList() {
    XsDeviceIdArray ret = new XsDeviceIdArray(xsensdeviceapiPINVOKE.XsDevice_currentAccessControlList(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// acceptConnection and rejectConnection take no arguments besides the handle.
  /// </summary>
  public bool acceptConnection() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_acceptConnection(swigCPtr);
    return ret;
  }

  public bool rejectConnection() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_rejectConnection(swigCPtr);
    return ret;
  }

  public int wirelessPriority() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_wirelessPriority(swigCPtr);
    return ret;
  }

  /// <summary>
  /// priority is forwarded as an int, unchecked on this side.
  /// </summary>
  public bool setWirelessPriority(int priority) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setWirelessPriority(swigCPtr, priority);
    return ret;
  }

  public XsRejectReason rejectReason() {
    XsRejectReason ret = (XsRejectReason)xsensdeviceapiPINVOKE.XsDevice_rejectReason(swigCPtr);
    return ret;
  }

  public bool requestBatteryLevel() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_requestBatteryLevel(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Returns a new owned XsTimeStamp. requestBatteryLevel above returns only a bool, and the level
  /// itself is read through batteryLevel.
  /// </summary>
  public XsTimeStamp batteryLevelTime() {
    XsTimeStamp ret = new XsTimeStamp(xsensdeviceapiPINVOKE.XsDevice_batteryLevelTime(swigCPtr), true);
    return ret;
  }

  public bool setTransportMode(bool transportModeEnabled) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setTransportMode(swigCPtr, transportModeEnabled);
    return ret;
  }

  public bool transportMode() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_transportMode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The native value is marshalled as a 16-bit signed short.
  /// </summary>
  public short lastKnownRssi() {
    short ret = xsensdeviceapiPINVOKE.XsDevice_lastKnownRssi(swigCPtr);
    return ret;
  }

  public int packetErrorRate() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_packetErrorRate(swigCPtr);
    return ret;
  }

  public bool isBlueToothEnabled() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isBlueToothEnabled(swigCPtr);
    return ret;
  }

  /// <summary>
  /// setBlueToothEnabled, setDualOutputEnabled and setBusPowerEnabled each forward one bool.
  /// </summary>
  public bool setBlueToothEnabled(bool enabled) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setBlueToothEnabled(swigCPtr, enabled);
    return ret;
  }

  public bool isDualOutputEnabled() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isDualOutputEnabled(swigCPtr);
    return ret;
  }

  public bool setDualOutputEnabled(bool enabled) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setDualOutputEnabled(swigCPtr, enabled);
    return ret;
  }

  public bool isBusPowerEnabled() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isBusPowerEnabled(swigCPtr);
    return ret;
  }

  public bool setBusPowerEnabled(bool enabled) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setBusPowerEnabled(swigCPtr, enabled);
    return ret;
  }

  public bool powerDown() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_powerDown(swigCPtr);
    return ret;
  }

  public XsErrorMode errorMode() {
    XsErrorMode ret = (XsErrorMode)xsensdeviceapiPINVOKE.XsDevice_errorMode(swigCPtr);
    return ret;
  }

  /// <summary>
  /// setErrorMode casts the enum to int, and errorMode casts the native int back.
  /// </summary>
  public bool setErrorMode(XsErrorMode errormode) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setErrorMode(swigCPtr, (int)errormode);
    return ret;
  }

  /// <summary>
  /// The double is passed straight through, with no unit conversion or range check.
  /// </summary>
  public bool setHeadingOffset(double offset) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setHeadingOffset(swigCPtr, offset);
    return ret;
  }

  public double headingOffset() {
    double ret = xsensdeviceapiPINVOKE.XsDevice_headingOffset(swigCPtr);
    return ret;
  }

  /// <summary>
  /// setLocationId and locationId use int, but getDeviceFromLocationId below takes a ushort.
  /// </summary>
  public bool setLocationId(int id) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setLocationId(swigCPtr, id);
    return ret;
  }

  public int locationId() {
    int ret = xsensdeviceapiPINVOKE.XsDevice_locationId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// locId is a ushort, so an int location id needs an explicit cast. For example, 70000 cast with
  /// (ushort) becomes 4464 (70000 − 65536). A zero pointer from the native side becomes null, and
  /// the wrapper is non-owning.
  /// </summary>
  public SWIGTYPE_p_XsDevice getDeviceFromLocationId(ushort locId) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsDevice_getDeviceFromLocationId(swigCPtr, locId);
    SWIGTYPE_p_XsDevice ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Returns a new owned XsMatrix. setObjectAlignment below passes a matrix by pointer with a
  /// pending check.
  /// </summary>
  public XsMatrix objectAlignment() {
    XsMatrix ret = new XsMatrix(xsensdeviceapiPINVOKE.XsDevice_objectAlignment(swigCPtr), true);
    return ret;
  }

  public bool setObjectAlignment(XsMatrix matrix) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setObjectAlignment(swigCPtr, XsMatrix.getCPtr(matrix));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// labMagneticField, latLonAlt and initialPositionLLA each return a new owned XsVector. Their
  /// setters take one by pointer.
  /// </summary>
  public XsVector labMagneticField() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDevice_labMagneticField(swigCPtr), true);
    return ret;
  }

  public bool setLabMagneticField(XsVector magfield) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setLabMagneticField(swigCPtr, XsVector.getCPtr(magfield));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public double gravityMagnitude() {
    double ret = xsensdeviceapiPINVOKE.XsDevice_gravityMagnitude(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The double magnitude is forwarded unchanged.
  /// </summary>
  public bool setGravityMagnitude(double mag) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setGravityMagnitude(swigCPtr, mag);
    return ret;
  }

  public XsVector latLonAlt() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDevice_latLonAlt(swigCPtr), true);
    return ret;
  }

  public bool setLatLonAlt(XsVector lla) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setLatLonAlt(swigCPtr, XsVector.getCPtr(lla));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public XsVector initialPositionLLA() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDevice_initialPositionLLA(swigCPtr), true);
    return ret;
  }

  public bool setInitialPositionLLA(XsVector lla) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setInitialPositionLLA(swigCPtr, XsVector.getCPtr(lla));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Returns a new owned XsUtcTime. setUtcTime takes one by pointer and checks for a pending
  /// exception.
  /// </summary>
  public XsUtcTime utcTime() {
    XsUtcTime ret = new XsUtcTime(xsensdeviceapiPINVOKE.XsDevice_utcTime(swigCPtr), true);
    return ret;
  }

  public bool setUtcTime(XsUtcTime time) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setUtcTime(swigCPtr, XsUtcTime.getCPtr(time));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Only a bool comes back, and the reason for a failure would have to be read from lastResult.
  /// </summary>
  public bool reinitialize() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_reinitialize(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The getter returns an owned XsFilterProfile, but setXdaFilterProfile takes a plain int
  /// profileType rather than a profile object.
  /// </summary>
  public XsFilterProfile xdaFilterProfile() {
    XsFilterProfile ret = new XsFilterProfile(xsensdeviceapiPINVOKE.XsDevice_xdaFilterProfile(swigCPtr), true);
    return ret;
  }

  public bool setXdaFilterProfile(int profileType) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setXdaFilterProfile(swigCPtr, profileType);
    return ret;
  }

  /// <summary>
  /// The onboard pair follows the same shape: the getter returns an owned profile and the setter
  /// takes an int.
  /// </summary>
  public XsFilterProfile onboardFilterProfile() {
    XsFilterProfile ret = new XsFilterProfile(xsensdeviceapiPINVOKE.XsDevice_onboardFilterProfile(swigCPtr), true);
    return ret;
  }

  public bool setOnboardFilterProfile(int profileType) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setOnboardFilterProfile(swigCPtr, profileType);
    return ret;
  }

  /// <summary>
  /// Both profiles go by pointer, followed by the pending-exception check.
  /// </summary>
  public bool replaceFilterProfile(XsFilterProfile profileCurrent, XsFilterProfile profileNew) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_replaceFilterProfile(swigCPtr, XsFilterProfile.getCPtr(profileCurrent), XsFilterProfile.getCPtr(profileNew));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// availableOnboardFilterProfiles and availableXdaFilterProfiles each return a new owned array.
  /// </summary>
  public XsFilterProfileArray availableOnboardFilterProfiles() {
    XsFilterProfileArray ret = new XsFilterProfileArray(xsensdeviceapiPINVOKE.XsDevice_availableOnboardFilterProfiles(swigCPtr), true);
    return ret;
  }

  public XsFilterProfileArray availableXdaFilterProfiles() {
    XsFilterProfileArray ret = new XsFilterProfileArray(xsensdeviceapiPINVOKE.XsDevice_availableXdaFilterProfiles(swigCPtr), true);
    return ret;
  }

	/// <summary>
	/// accelerometerRange and gyroscopeRange return native doubles unchanged.
	/// </summary>
	public double accelerometerRange() {
		double ret = xsensdeviceapiPINVOKE.XsDevice_accelerometerRange(swigCPtr);
		return ret;
	}

	public double gyroscopeRange() {
		double ret = xsensdeviceapiPINVOKE.XsDevice_gyroscopeRange(swigCPtr);
		return ret;
	}

  /// <summary>
  /// duration is a ushort, so at most 65535 can be passed.
  /// </summary>
  public bool setNoRotation(ushort duration) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setNoRotation(swigCPtr, duration);
    return ret;
  }

  /// <summary>
  /// The ushort getter and setter pair exchange the delay value unchanged.
  /// </summary>
  public ushort rs485TransmissionDelay() {
    ushort ret = xsensdeviceapiPINVOKE.XsDevice_rs485TransmissionDelay(swigCPtr);
    return ret;
  }

  public bool setRs485TransmissionDelay(ushort delay) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setRs485TransmissionDelay(swigCPtr, delay);
    return ret;
  }

  /// <summary>
  /// Returns a new owned XsSelfTestResult.
  /// </summary>
  public XsSelfTestResult runSelfTest() {
    XsSelfTestResult ret = new XsSelfTestResult(xsensdeviceapiPINVOKE.XsDevice_runSelfTest(swigCPtr), true);
    return ret;
  }

  public bool requestData() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_requestData(swigCPtr);
    return ret;
  }

  public bool storeFilterState() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_storeFilterState(swigCPtr);
    return ret;
  }

  /// <summary>
  /// index is not checked against getDataPacketCount on this side, so staying within that count is
  /// up to the caller. Each call returns a new owned XsDataPacket.
  /// </summary>
  public XsDataPacket getDataPacketByIndex(uint index) {
    XsDataPacket ret = new XsDataPacket(xsensdeviceapiPINVOKE.XsDevice_getDataPacketByIndex(swigCPtr, index), true);
    return ret;
  }

  public uint getDataPacketCount() {
    uint ret = xsensdeviceapiPINVOKE.XsDevice_getDataPacketCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// lastAvailableLiveData and takeFirstDataPacketInQueue call separate native entry points. Each
  /// returns a new owned XsDataPacket that frees its native copy on Dispose.
  /// </summary>
  public XsDataPacket lastAvailableLiveData() {
    XsDataPacket ret = new XsDataPacket(xsensdeviceapiPINVOKE.XsDevice_lastAvailableLiveData(swigCPtr), true);
    return ret;
  }

  public XsDataPacket takeFirstDataPacketInQueue() {
    XsDataPacket ret = new XsDataPacket(xsensdeviceapiPINVOKE.XsDevice_takeFirstDataPacketInQueue(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The initial-bias and fixed-gravity getters and setters each pass or return a single bool.
  /// </summary>
  public bool isInitialBiasUpdateEnabled() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isInitialBiasUpdateEnabled(swigCPtr);
    return ret;
  }

  public bool setInitialBiasUpdateEnabled(bool enable) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setInitialBiasUpdateEnabled(swigCPtr, enable);
    return ret;
  }

  public bool isFixedGravityEnabled() {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_isFixedGravityEnabled(swigCPtr);
    return ret;
  }

  public bool setFixedGravityEnabled(bool enable) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setFixedGravityEnabled(swigCPtr, enable);
    return ret;
  }

	/// <summary>
	/// createConfigFile and applyConfigFile cast the native status to XsResultValue and rethrow any
	/// recorded exception after that cast.
	/// </summary>
	public XsResultValue createConfigFile(XsString filename) {
		XsResultValue ret = (XsResultValue)xsensdeviceapiPINVOKE.XsDevice_createConfigFile(swigCPtr, XsString.getCPtr(filename));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
	}

  public XsResultValue applyConfigFile(XsString filename) {
    XsResultValue ret = (XsResultValue)xsensdeviceapiPINVOKE.XsDevice_applyConfigFile(swigCPtr, XsString.getCPtr(filename));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// frame is cast to int and the matrix goes by pointer. The quaternion setter below follows the
  /// same pattern.
  /// </summary>
  public bool setAlignmentRotationMatrix(XsAlignmentFrame frame, XsMatrix matrix) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setAlignmentRotationMatrix(swigCPtr, (int)frame, XsMatrix.getCPtr(matrix));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// alignmentRotationMatrix and alignmentRotationQuaternion return new owned wrappers for the
  /// requested frame.
  /// </summary>
  public XsMatrix alignmentRotationMatrix(XsAlignmentFrame frame) {
    XsMatrix ret = new XsMatrix(xsensdeviceapiPINVOKE.XsDevice_alignmentRotationMatrix(swigCPtr, (int)frame), true);
    return ret;
  }

  public bool setAlignmentRotationQuaternion(XsAlignmentFrame frame, XsQuaternion quat) {
    bool ret = xsensdeviceapiPINVOKE.XsDevice_setAlignmentRotationQuaternion(swigCPtr, (int)frame, XsQuaternion.getCPtr(quat));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public XsQuaternion alignmentRotationQuaternion(XsAlignmentFrame frame) {
    XsQuaternion ret = new XsQuaternion(xsensdeviceapiPINVOKE.XsDevice_alignmentRotationQuaternion(swigCPtr, (int)frame), true);
    return ret;
  }

  /// <summary>
  /// Returns a new owned XsByteArray of raw bytes, with no parsing here.
  /// </summary>
  public XsByteArray componentsInformation() {
    XsByteArray ret = new XsByteArray(xsensdeviceapiPINVOKE.XsDevice_componentsInformation(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The only public constructor. It hands p's pointer to new_XsDevice and owns whatever pointer
  /// comes back, so this wrapper's Dispose calls delete_XsDevice on that result. p is only read for
  /// its pointer and keeps its own ownership setting. No pending-exception check follows this
  /// native call.
  /// </summary>
  public XsDevice(SWIGTYPE_p_XsDevice p) : this(xsensdeviceapiPINVOKE.new_XsDevice(SWIGTYPE_p_XsDevice.getCPtr(p)), true) {
  }
}
}
