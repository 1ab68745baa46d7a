namespace XDA {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Describes a device configuration.
/// </summary>
public class XsDeviceConfiguration : IDisposable {
  /// <summary>
  /// The HandleRef keeps this wrapper reachable for the length of each native call, so the
  /// finalizer cannot free the native configuration while a call is still using it.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only when this wrapper must delete the native object. Wrappers built with false are
  /// views, and disposing them never deletes anything.
  /// </summary>
  protected bool swigCMemOwn;

  internal XsDeviceConfiguration(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(XsDeviceConfiguration obj) {
    // A null wrapper is passed to native code as a zero handle. How that is handled is up to each
    // native entry point.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~XsDeviceConfiguration() {
    Dispose();
  }

  /// <summary>
  /// <para>Clean resources.</para> 
  /// </summary>
  public virtual void Dispose() {
    // Locking serialises an explicit Dispose with the finalizer, so the native delete runs at most
    // once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete, so a repeated Dispose finds nothing to free.
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_XsDeviceConfiguration(swigCPtr);
        }
        // The handle is zeroed even for non-owning views. Any later call on this wrapper passes a
        // zero handle.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

/// <summary>
/// <para>Initialize device configuration with one or more dummy entries</para> 
/// </summary>
public XsDeviceConfiguration(ushort numberOfDevs) : this(xsensdeviceapiPINVOKE.new_XsDeviceConfiguration__SWIG_0(numberOfDevs), true) {
}

/// <summary>
/// <para>Construct an empty configuration</para> 
/// </summary>
public XsDeviceConfiguration() : this(xsensdeviceapiPINVOKE.new_XsDeviceConfiguration__SWIG_1(), true) {
}

/// <summary>
/// <para>Copy constructor</para> 
/// </summary>
public XsDeviceConfiguration(XsDeviceConfiguration other) : this(xsensdeviceapiPINVOKE.new_XsDeviceConfiguration__SWIG_2(XsDeviceConfiguration.getCPtr(other)), true) {
  // The native layer parks its errors instead of throwing across the boundary. Without this check,
  // a failed copy would surface on some later, unrelated call.
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>clear configuration</para> 
/// </summary>
public void clear() {
    xsensdeviceapiPINVOKE.XsDeviceConfiguration_clear(swigCPtr);
}

/// <summary>
/// <para>check if configuration is empty</para> 
/// </summary>
public bool empty() {
    bool ret = xsensdeviceapiPINVOKE.XsDeviceConfiguration_empty(swigCPtr);
    return ret;
}

/// <summary>
/// <para>read configuration from message, this replaces the current configuration</para> 
/// </summary>
public void readFromMessage(XsMessage msg) {
    xsensdeviceapiPINVOKE.XsDeviceConfiguration_readFromMessage(swigCPtr, XsMessage.getCPtr(msg));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>write configuration to message, the message is emptied first</para> 
/// </summary>
public void writeToMessage(XsMessage msg) {
  xsensdeviceapiPINVOKE.XsDeviceConfiguration_writeToMessage(swigCPtr, XsMessage.getCPtr(msg));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Return true if the configuration contains the specified device id.</para> 
/// </summary>
public bool containsDevice(XsDeviceId deviceId) {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceConfiguration_containsDevice(swigCPtr, XsDeviceId.getCPtr(deviceId));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  return ret;
}

/// <summary>
/// <para>Return the device information of the Motion Tracker specified by the device id.</para> 
/// </summary>
public XsMtDeviceConfiguration deviceInfo(XsDeviceId deviceId) {
  // The result is built with ownership false, so disposing it never frees the native entry. Keep
  // this configuration alive for as long as the result is used.
  XsMtDeviceConfiguration ret = new XsMtDeviceConfiguration(xsensdeviceapiPINVOKE.XsDeviceConfiguration_deviceInfo__SWIG_0(swigCPtr, XsDeviceId.getCPtr(deviceId)), false);
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  return ret;
}

/// <summary>
/// <para>Return the device information of the specified Motion Tracker.</para> 
/// </summary>
public XsMtDeviceConfiguration deviceInfo(uint busId) {
  // Same non-owning view as the id overload. This overload has no pending-error check after the
  // call.
  XsMtDeviceConfiguration ret = new XsMtDeviceConfiguration(xsensdeviceapiPINVOKE.XsDeviceConfiguration_deviceInfo__SWIG_1(swigCPtr, busId), false);
  return ret;
}

/// <summary>
/// <para>Return the device information of the Master.</para> 
/// </summary>
public XsMasterDeviceConfiguration masterInfo() {
  // The master view is also non-owning and depends on this configuration staying alive.
  XsMasterDeviceConfiguration ret = new XsMasterDeviceConfiguration(xsensdeviceapiPINVOKE.XsDeviceConfiguration_masterInfo__SWIG_0(swigCPtr), false);
  return ret;
}

/// <summary>
/// <para>Set the number of devices, useful for getting back a freshly constructed XsDeviceConfiguration to a state where the deviceInfo() calls can be made directly</para> 
/// </summary>
public void setNumberOfDevices(uint count) {
  // The count comes from the caller and is not checked here.
  xsensdeviceapiPINVOKE.XsDeviceConfiguration_setNumberOfDevices(swigCPtr, count);
}

/// <summary>
/// <para>Deprecated: Replaced by XsDeviceConfiguration::deviceCount()</para> 
/// </summary>
public uint numberOfDevices() {
  uint ret = xsensdeviceapiPINVOKE.XsDeviceConfiguration_numberOfDevices(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Return the number of devices, including those of the Master (if any)</para> 
/// </summary>
public uint deviceCount() {
  uint ret = xsensdeviceapiPINVOKE.XsDeviceConfiguration_deviceCount(swigCPtr);
  return ret;
}
}

}
