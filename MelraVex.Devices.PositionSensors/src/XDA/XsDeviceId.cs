namespace XDA {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// <para>Represents the id assigned to a Mt-Device and other internal defines.</para> 
/// </summary>
public class XsDeviceId : IDisposable {
  /// <summary>
  /// Each instance owns its native id unless it was created as a view, as array at() results are.
  /// </summary>
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal XsDeviceId(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(XsDeviceId obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~XsDeviceId() {
    Dispose();
  }

  /// <summary>
  /// <para>Clean resources.</para> 
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_XsDeviceId(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

/// <summary>
/// <para>Initialize the specified array to contain the specified device ID</para> 
/// </summary>
public XsDeviceId(uint deviceId) : this(xsensdeviceapiPINVOKE.new_XsDeviceId__SWIG_0(deviceId), true) {
}

/// <summary>
/// <para>Construct a default device ID</para> 
/// </summary>
public XsDeviceId() : this(xsensdeviceapiPINVOKE.new_XsDeviceId__SWIG_1(), true) {
}

/// <summary>
/// <para>Copy constructor</para> 
/// </summary>
public XsDeviceId(XsDeviceId other) : this(xsensdeviceapiPINVOKE.new_XsDeviceId__SWIG_2(XsDeviceId.getCPtr(other)), true) {
  // If the native copy fails, the stored error is thrown here. The constructed wrapper is then
  // never handed back to the caller.
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Return the internal representation of DeviceId.</para> 
/// </summary>
public uint toInt() {
  uint ret = xsensdeviceapiPINVOKE.XsDeviceId_toInt(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return a  human-readable XsString representation of the DeviceId</para> 
/// </summary>
public XsString toXsString() {
  // The string is a new native object owned by the caller, so dispose it when done.
  XsString ret = new XsString(xsensdeviceapiPINVOKE.XsDeviceId_toXsString(swigCPtr), true);
  return ret;
}

/// <summary>
/// <para>Set the DeviceID given a textual string.</para> 
/// </summary>
public void fromString(XsString s) {
  xsensdeviceapiPINVOKE.XsDeviceId_fromString(swigCPtr, XsString.getCPtr(s));
  // An unparsable string is reported through the pending error and rethrown here.
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Return true if the DeviceID is valid.</para> 
/// </summary>
public bool isValid() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isValid(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Xbus Master.</para> 
/// </summary>
public bool isXbusMaster() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isXbusMaster(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of a Awinda Station device.</para> 
/// </summary>
public bool isAwinda1() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda1(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of a Awinda 2 Station device.</para> 
/// </summary>
public bool isAwinda2() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda2(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda device.</para> 
/// </summary>
public bool isAwinda() {
  // Family-level check. isAwinda1 and isAwinda2 separate the generations.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for a Motion Tracker belonging to an Xbus.</para> 
/// </summary>
public bool isXbusMasterMotionTracker() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isXbusMasterMotionTracker(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of a wireless MTw Motion Tracker device.</para> 
/// </summary>
public bool isMtw1() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtw1(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of a wireless 2nd gen MTw2 Motion Tracker device.</para> 
/// </summary>
public bool isMtw2() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtw2(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of a wireless MTw Motion Tracker device.</para> 
/// </summary>
public bool isMtw() {
  // Family-level check. isMtw1 and isMtw2 separate the generations.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtw(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an MT9-C Motion Tracker</para> 
/// </summary>
public bool isMt9c() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMt9c(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of a legacy MTi-G motion tracker</para> 
/// </summary>
public bool isLegacyMtig() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isLegacyMtig(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of an MTi-G motion tracker</para> 
/// </summary>
public bool isMtig() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtig(swigCPtr);
  return ret;
}

/// <summary>
/// <para >Returns true if the Device ID is a device Id of an MkIV Motion Tracker device</para> 
/// </summary>
public bool isMtMk4() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-X device</para> 
/// </summary>
public bool isMtMk4_X() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_X(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-1 device</para> 
/// </summary>
public bool isMtMk4_1() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_1(swigCPtr);
  return ret;
}

/// <summary>
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-2 device</para> 
/// </summary>
public bool isMtMk4_2() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_2(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-3 device</para> 
/// </summary>
public bool isMtMk4_3() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_3(swigCPtr);
  return ret;
}

/// <summary>
/// <para >Returns true if the Motion Tracker device is of Motion Tracker MTi-X0 kind.</para> 
/// </summary>
public bool isMtMk4_X0() {
  // Covers the MTi-X0 kind. isMtMk4_10, _20 and _30 test the individual models.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_X0(swigCPtr);
  return ret;
}

/// <summary>
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-10 device.</para> 
/// </summary>
public bool isMtMk4_10() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_10(swigCPtr);
  return ret;
}

/// <summary>
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-20 device.</para> 
/// </summary>
public bool isMtMk4_20() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_20(swigCPtr);
  return ret;
}

/// <summary>
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-30 device.</para> 
/// </summary>
public bool isMtMk4_30() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_30(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Motion Tracker device is of Motion Tracker MTi-X00 kind.</para> 
/// </summary>
public bool isMtMk4_X00() {
  // Covers the MTi-X00 kind. The numbered checks below test the individual models.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_X00(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-100 device.</para> 
/// </summary>
public bool isMtMk4_100() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_100(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-200 device.</para> 
/// </summary>
public bool isMtMk4_200() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_200(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-300 device.</para> 
/// </summary>
public bool isMtMk4_300() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_300(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-400 device.</para> 
/// </summary>
public bool isMtMk4_400() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_400(swigCPtr);
  return ret;
}

/// <summary>
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-500 device.</para> 
/// </summary>
public bool isMtMk4_500() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_500(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-600 device.</para> 
/// </summary>
public bool isMtMk4_600() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_600(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-700 device.</para> 
/// </summary>
public bool isMtMk4_700() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_700(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-710 device.</para> 
/// </summary>
public bool isMtMk4_710() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_710(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-800 device.</para> 
/// </summary>
public bool isMtMk4_800() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_800(swigCPtr);
  return ret;
}

/// <summary >
/// <para >Returns true if the Device ID is a device Id of an Motion Tracker MTi-900 device.</para> 
/// </summary>
public bool isMtMk4_900() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtMk4_900(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of an MTx2 Motion Tracker device.</para> 
/// </summary>
public bool isMtx2() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtx2(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of a MTX Motion Tracker device.</para> 
/// </summary>
public bool isMtx() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isMtx(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for a wireless Master.</para> 
/// </summary>
public bool isWirelessMaster() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isWirelessMaster(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda Station.</para> 
/// </summary>
public bool isAwinda1Station() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda1Station(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda Dongle.</para> 
/// </summary>
public bool isAwinda1Dongle() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda1Dongle(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda OEM.</para> 
/// </summary>
public bool isAwinda1Oem() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda1Oem(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda 2  Station.</para> 
/// </summary>
public bool isAwinda2Station() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda2Station(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda 2 Dongle.</para> 
/// </summary>
public bool isAwinda2Dongle() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda2Dongle(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda 2 OEM.</para> 
/// </summary>
public bool isAwinda2Oem() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwinda2Oem(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda Station.</para> 
/// </summary>
public bool isAwindaStation() {
  // Generation-independent check. isAwinda1Station and isAwinda2Station are the specific ones.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwindaStation(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda Dongle.</para> 
/// </summary>
public bool isAwindaDongle() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwindaDongle(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an Awinda OEM.</para> 
/// </summary>
public bool isAwindaOem() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isAwindaOem(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for an sync Station.</para> 
/// </summary>
public bool isSyncStation() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isSyncStation(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for a Body Pack.</para> 
/// </summary>
public bool isBodyPack() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isBodyPack(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the DeviceID is for FIS-1100 Evaluation Kit.</para> 
/// </summary>
public bool isFis1100EvalKit() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isFis1100EvalKit(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of an FMT-X000 device.</para> 
/// </summary>
public bool isFmt_X000() {
  // Covers the FMT-X000 kind. isFmt1000 through isFmt1030 test the individual models.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isFmt_X000(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of an FMT-1000 device.</para> 
/// </summary>
public bool isFmt1000() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isFmt1000(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of an FMT-1010 device.</para> 
/// </summary>
public bool isFmt1010() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isFmt1010(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of an FMT-1020 device.</para> 
/// </summary>
public bool isFmt1020() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isFmt1020(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the Device ID is a device Id of an FMT-1030 device.</para> 
/// </summary>
public bool isFmt1030() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isFmt1030(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Returns true if the DeviceID is that of a container device.</para> 
/// </summary>
public bool isContainerDevice() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isContainerDevice(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return true if the device contains the broadcast device id</para> 
/// </summary>
public bool containsBroadcast() {
  // Differs from isBroadcast: this asks whether the id covers the broadcast id, not whether it
  // equals it.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_containsBroadcast(swigCPtr);
  return ret;
}

/// <summary>
/// <para>returns true if this device id is the broadcast device id</para> 
/// </summary>
public bool isBroadcast() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isBroadcast(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return the broadcast device id</para> 
/// </summary>
public static XsDeviceId broadcast() {
  // Each call returns a new owned instance, so callers must dispose every one they obtain.
  XsDeviceId ret = new XsDeviceId(xsensdeviceapiPINVOKE.XsDeviceId_broadcast(), true);
  return ret;
}

/// <summary>
/// <para>check if this device ID contains a different, or derived, device ID</para> 
/// </summary>
public bool contains(XsDeviceId other) {
  // A null argument reaches native code as a zero handle. Errors come back through the pending
  // error.
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_contains(swigCPtr, XsDeviceId.getCPtr(other));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  return ret;
}

/// <summary>
/// <para>check if the device ID has a type</para> 
/// </summary>
public bool isType() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceId_isType(swigCPtr);
  return ret;
}

/// <summary>
/// <para>return the type part of the device ID</para> 
/// </summary>
public uint type() {
  uint ret = xsensdeviceapiPINVOKE.XsDeviceId_type(swigCPtr);
  return ret;
}

/// <summary>
/// <para>detect the actual device type, returns 0 if not recognized</para> 
/// </summary>
public uint deviceType(bool detailed) {
  // A result of 0 means the type was not recognised. Treat it as unknown, not as a valid type.
  uint ret = xsensdeviceapiPINVOKE.XsDeviceId_deviceType__SWIG_0(swigCPtr, detailed);
  return ret;
}

/// <summary>
/// <para>detect the actual device type, returns 0 if not recognized</para> 
/// </summary>
public uint deviceType() {
  // Without the flag, the native default detail level is used.
  uint ret = xsensdeviceapiPINVOKE.XsDeviceId_deviceType__SWIG_1(swigCPtr);
  return ret;
}

/// <summary>
/// <para>returns the bitmask that describes the device</para> 
/// </summary>
public uint deviceTypeMask(bool detailed) {
  // The mask depends on detailed, so masks from the two overloads may differ for the same id.
  uint ret = xsensdeviceapiPINVOKE.XsDeviceId_deviceTypeMask__SWIG_0(swigCPtr, detailed);
  return ret;
}

/// <summary>
/// <para>returns the bitmask that describes the device</para> 
/// </summary>
public uint deviceTypeMask() {
  uint ret = xsensdeviceapiPINVOKE.XsDeviceId_deviceTypeMask__SWIG_1(swigCPtr);
  return ret;
}

/// <summary>
/// <para>detect the type of the device and return as a string</para> 
/// </summary>
public XsString typeName() {
  // The name is an owned native string that the caller must dispose.
  XsString ret = new XsString(xsensdeviceapiPINVOKE.XsDeviceId_typeName(swigCPtr), true);
  return ret;
}
}

}
