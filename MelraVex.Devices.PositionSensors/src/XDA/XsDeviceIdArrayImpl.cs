namespace XDA {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Every element accessor either copies, as value does, or hands out a view, as at does. See those
/// methods for who owns what.
/// </summary>
public class XsDeviceIdArrayImpl : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal XsDeviceIdArrayImpl(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null array is passed as a zero handle, for example to append or swap.
  /// </summary>
  internal static HandleRef getCPtr(XsDeviceIdArrayImpl obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~XsDeviceIdArrayImpl() {
    Dispose();
  }

  /// <summary>
  /// <para>Clean resources.</para> 
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before the delete, so the finalizer and a repeated Dispose cannot
        // free the array twice.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_XsDeviceIdArrayImpl(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

/// <summary>
/// <para>Initialize the specified array with the specified count and value</para> 
/// </summary>
public XsDeviceIdArrayImpl(uint count, XsDeviceId src) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArrayImpl__SWIG_0(count, XsDeviceId.getCPtr(src)), true) {
}

/// <summary>
/// <para>Initialize the specified array with the specified count</para> 
/// </summary>
public XsDeviceIdArrayImpl(uint count) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArrayImpl__SWIG_1(count), true) {
}

/// <summary>
/// <para>Initialize the specified array as empty</para> 
/// </summary>
public XsDeviceIdArrayImpl() : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArrayImpl__SWIG_2(), true) {
}

/// <summary>
/// <para>Copy constructor</para> 
/// </summary>
public XsDeviceIdArrayImpl(XsDeviceIdArrayImpl other) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArrayImpl__SWIG_3(XsDeviceIdArrayImpl.getCPtr(other)), true) {
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Initialize the array from the specified items and count, using the specified XsDataFlags.</para> 
/// </summary>
public XsDeviceIdArrayImpl(XsDeviceId arg0, uint sz, XsDataFlags flags) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArrayImpl__SWIG_4(XsDeviceId.getCPtr(arg0), sz, (int)flags), true) {
}

/// <summary>
/// <para>Initialize the array from the specified items and count.</para> 
/// </summary>
public XsDeviceIdArrayImpl(XsDeviceId arg0, uint sz) : this(xsensdeviceapiPINVOKE.new_XsDeviceIdArrayImpl__SWIG_5(XsDeviceId.getCPtr(arg0), sz), true) {
}

/// <summary>
/// <para>Clear all entries from the array</para> 
/// </summary>
public void clear() {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_clear(swigCPtr);
}

/// <summary>
/// <para>Reserve the specified amount of entries in the array</para> 
/// </summary>
public void reserve(uint count) {
    // Reserving changes capacity only. size() stays the same.
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_reserve(swigCPtr, count);
}

/// <summary>
/// <para>Return the reserved size for the array</para> 
/// </summary>
public uint reserved() {
  uint ret = xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_reserved(swigCPtr);
  return ret;
}

public SWIGTYPE_p_XsArrayDescriptor descriptor() {
  // The descriptor is a non-owning view that is never freed by this wrapper.
  SWIGTYPE_p_XsArrayDescriptor ret = new SWIGTYPE_p_XsArrayDescriptor(xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_descriptor(swigCPtr), false);
  return ret;
}

/// <summary>
/// <para>Return element at index by value</para> 
/// </summary>
public XsDeviceId value(uint index) {
  // Returns an owned copy that stays valid after the array changes or is disposed.
  XsDeviceId ret = new XsDeviceId(xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_value(swigCPtr, index), true);
  return ret;
}

/// <summary>
/// <para>Return element at index</para> 
/// </summary>
public XsDeviceId at(uint index) {
  // Returns a non-owning view of the element in place. Insert, erase, resize or Dispose on the
  // array may leave it pointing at stale memory, so copy it with value() if it must outlive them.
  XsDeviceId ret = new XsDeviceId(xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_at__SWIG_0(swigCPtr, index), false);
  return ret;
}

/// <summary>
/// <para>Insert a single item at the specified index</para> 
/// </summary>
public void insert(XsDeviceId item, uint index) {
  xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_insert__SWIG_0(swigCPtr, XsDeviceId.getCPtr(item), index);
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Insert count item[s] at the specified index</para> 
/// </summary>
public void insert(XsDeviceId items, uint index, uint count) {
  // items is read as count consecutive ids. This overload has no pending-error check.
  xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_insert__SWIG_1(swigCPtr, XsDeviceId.getCPtr(items), index, count);
}

/// <summary>
/// <para>Append the single item behind the array</para> 
/// </summary>
public void push_back(XsDeviceId item) {
  xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_push_back(swigCPtr, XsDeviceId.getCPtr(item));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Remove the specified number of items from the end of the array</para> 
/// </summary>
public void pop_back(uint count) {
    // count is passed through unchecked.
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_pop_back__SWIG_0(swigCPtr, count);
}

/// <summary>
/// <para>Remove the last item from the array</para> 
/// </summary>
public void pop_back() {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_pop_back__SWIG_1(swigCPtr);
}

/// <summary>
/// <para>Insert a single item before the array</para> 
/// </summary>
public void push_front(XsDeviceId item) {
  xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_push_front(swigCPtr, XsDeviceId.getCPtr(item));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Remove the specified number of items from the beginning of the array</para> 
/// </summary>
public void pop_front(uint count) {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_pop_front__SWIG_0(swigCPtr, count);
}

/// <summary>
/// <para>Remove the first item from the array</para> 
/// </summary>
public void pop_front() {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_pop_front__SWIG_1(swigCPtr);
}

/// <summary>
/// <para>Return the amount of items in the array</para> 
/// </summary>
public uint size() {
  uint ret = xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_size(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Erase the specified amount of items starting at the specified index</para> 
/// </summary>
public void erase(uint index, uint count) {
    // index and count are not range-checked here.
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_erase__SWIG_0(swigCPtr, index, count);
}

/// <summary>
/// <para>Erase one item at the specified index</para> 
/// </summary>
public void erase(uint index) {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_erase__SWIG_1(swigCPtr, index);
}

/// <summary>
/// <para>Resize the array and assign all contents</para> 
/// </summary>
public void assign(uint count, XsDeviceId src) {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_assign(swigCPtr, count, XsDeviceId.getCPtr(src));
}

/// <summary>
/// <para>Resize to contain count entries, new entries are default initialized or copies of the last item if already available</para> 
/// </summary>
public void resize(uint count) {
    // Growing fills new slots with default ids or copies of the last item. Shrinking drops entries
    // from the end.
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_resize(swigCPtr, count);
}

/// <summary>
/// <para>Deprecated: Replaced by XsDeviceIdArray::resize</para> 
/// </summary>
public void setSize(uint count) {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_setSize(swigCPtr, count);
}

/// <summary>
/// <para>Append an array to the end of this one</para> 
/// </summary>
public void append(XsDeviceIdArrayImpl other) {
  // A failure, such as one caused by a null argument, comes back through the pending error and is
  // thrown here.
  xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_append(swigCPtr, XsDeviceIdArrayImpl.getCPtr(other));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Check for empty array</para> 
/// </summary>
public bool empty() {
  bool ret = xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_empty(swigCPtr);
  return ret;
}

/// <summary>
/// <para>Swap the entire contents and properties of this container with its argument</para> 
/// </summary>
public void swap(XsDeviceIdArrayImpl other) {
  // The whole contents and properties are exchanged, so earlier at() views now refer to the other
  // container.
  xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_swap(swigCPtr, XsDeviceIdArrayImpl.getCPtr(other));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
}

/// <summary>
/// <para>Find the first location of item, if not found, return -1</para> 
/// </summary>
public int find(XsDeviceId needle) {
  // Returns -1 when the id is absent, which is why the result is a signed int. Check it before
  // converting it to a uint index.
  int ret = xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_find(swigCPtr, XsDeviceId.getCPtr(needle));
  if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  return ret;
}

/// <summary>
/// <para>Erase all duplicate entries from this container</para> 
/// </summary>
public void removeDuplicates() {
    // Removes repeated ids.
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_removeDuplicates(swigCPtr);
}

/// <summary>
/// <para>Sort the contents of this array</para> 
/// </summary>
public void sort() {
    xsensdeviceapiPINVOKE.XsDeviceIdArrayImpl_sort(swigCPtr);
}
}

}
