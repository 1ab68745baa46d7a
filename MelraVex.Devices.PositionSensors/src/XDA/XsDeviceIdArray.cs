namespace XDA {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Typed array of device ids. Every list operation lives in the Impl base, which wraps the same
/// native object through an upcast pointer.
/// </summary>
public class XsDeviceIdArray : XsDeviceIdArrayImpl {
  private HandleRef swigCPtr;

  /// <summary>
  /// The upcast pointer goes to the base, which holds the ownership flag. This class keeps the
  /// derived pointer.
  /// </summary>
  internal XsDeviceIdArray(IntPtr cPtr, bool cMemoryOwn) : base(xsensdeviceapiPINVOKE.XsDeviceIdArray_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static new HandleRef getCPtr(XsDeviceIdArray obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~XsDeviceIdArray() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The flag is shared with the base. Clearing it before the delete makes the base.Dispose
        // call below only zero its handle and never delete again.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_XsDeviceIdArray(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // The base runs last, after the derived object has already been freed.
      base.Dispose();
    }
  }

/// <summary>
/// <para>Initialize the specified array with the specified count and value</para> 
/// </summary>
public XsDeviceIdArray(uint sz, XsDeviceId src) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArray__SWIG_0(sz, XsDeviceId.getCPtr(src)), true) {
}

/// <summary>
/// <para>Initialize the specified array with the specified count</para> 
/// </summary>
public XsDeviceIdArray(uint sz) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArray__SWIG_1(sz), true) {
}

/// <summary>
/// <para>Initialize the specified array as empty</para> 
/// </summary>
public XsDeviceIdArray() : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArray__SWIG_2(), true) {
}

/// <summary>
/// <para>Copy constructor</para> 
/// </summary>
public XsDeviceIdArray(XsDeviceIdArray other) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArray__SWIG_3(XsDeviceIdArray.getCPtr(other)), true) {
  // A failed native copy throws here instead of on a later call.
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Initialize the array from the specified items and count, using the specified XsDataFlags.</para> 
/// </summary>
public XsDeviceIdArray(XsDeviceId arg0, uint sz, XsDataFlags flags) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArray__SWIG_4(XsDeviceId.getCPtr(arg0), sz, (int)flags), true) {
}

/// <summary>
/// <para>Initialize the array from the specified items and count.</para> 
/// </summary>
public XsDeviceIdArray(XsDeviceId arg0, uint sz) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArray__SWIG_5(XsDeviceId.getCPtr(arg0), sz), true) {
}
}

}
