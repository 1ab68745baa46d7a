/*
 * Wraps a native exception object, keeping its own handle next to the upcast pointer held by the
 * base XsException; Dispose deletes the native object only when owned, then zeroes the handle and
 * chains to the base.
 */
namespace XDA {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// <para> XsDeviceConfiguration exception.</para> 
/// </summary>
public class XsDeviceConfigurationException : XsException {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted to its own type, while this class keeps the raw one.
  /// </summary>
  internal XsDeviceConfigurationException(IntPtr cPtr, bool cMemoryOwn) : base(xsensdeviceapiPINVOKE.XsDeviceConfigurationException_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static new HandleRef getCPtr(XsDeviceConfigurationException obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~XsDeviceConfigurationException() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // The inherited ownership flag is cleared before base.Dispose runs below.
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_XsDeviceConfigurationException(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

/// <summary>
/// <para>Constructor</para> 
/// </summary>
public XsDeviceConfigurationException() : this(xsensdeviceapiPINVOKE.new_XsDeviceConfigurationException(), true) {
}
}

}
