/*
 * Wraps a native data-packet object in a managed class and forwards each method, through the
 * stored handle, to a static interop class. Most data items come as a trio: a getter that returns
 * a plain value or a new wrapper, a contains check, and a setter that passes a value or a
 * wrapper's handle down. Wrappers returned by the getters own their native memory and free it on
 * Dispose, while merge and the field-style properties return non-owning wrappers. Methods that
 * pass a wrapper argument, apart from the property setters, check a pending-exception slot
 * afterwards and rethrow in managed code whatever the native call recorded. Ownership and the
 * handle are shared between the constructors, Dispose and the finalizer, and Dispose zeroes the
 * handle.
 */
using System;
using System.Runtime.InteropServices;

namespace XDA {
public class XsDataPacket : IDisposable {
  /// <summary>
  /// Native address paired with this wrapper. HandleRef keeps the wrapper reachable until a native
  /// call that uses the address returns, so the finalizer cannot free the packet in the middle of
  /// that call. Dispose resets it to zero, and a later Dispose uses that zero to find there is
  /// nothing left to release.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True when Dispose must delete the native packet. The public constructors set it true and merge
  /// sets it false. It is protected, so a derived wrapper can read it or clear it.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts an existing native pointer and does not copy it. cMemoryOwn decides whether Dispose
  /// later deletes the pointer, so pass true only when nothing else frees that memory. Otherwise
  /// the same packet is deleted twice.
  /// </summary>
  internal XsDataPacket(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Gives the handle used in native calls. A null wrapper becomes a zero handle rather than
  /// throwing NullReferenceException, so a null argument to a setter, swap, merge or the copy
  /// constructor reaches the native side as a zero pointer.
  /// </summary>
  internal static HandleRef getCPtr(XsDataPacket obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only when Dispose was never called, because Dispose suppresses finalization. It takes the
  /// same path as an explicit Dispose, so an owned packet is still deleted when the GC collects a
  /// wrapper that was forgotten.
  /// </summary>
  ~XsDataPacket() {
    Dispose();
  }

  /// <summary>
  /// Can be called more than once. The first call deletes the native packet if it is owned and
  /// zeroes the handle. Later calls see the zero handle, skip the delete and only suppress
  /// finalization again.
  /// </summary>
  public virtual void Dispose() {
    // Locking on the instance serialises concurrent Dispose calls on one wrapper. The ownership
    // test, the delete and the handle reset therefore happen as one step, and the delete is issued
    // at most once.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the delete. A later call can then never reach the delete
          // again, even before the handle has been reset.
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_XsDataPacket(swigCPtr);
        }
        // The handle is zeroed for non-owned wrappers too, such as the one merge returns. Methods
        // called on a disposed wrapper then pass a zero pointer and never an address the wrapper
        // no longer controls.
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // Reached on every path, including the path where the handle was already zero. Once Dispose
      // has run, the finalizer is skipped for owning and non-owning wrappers alike.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Builds a new owned native packet from msg's handle. A null msg reaches the native constructor
  /// as a zero handle, through getCPtr.
  /// </summary>
  public XsDataPacket(XsMessage msg) : this(xsensdeviceapiPINVOKE.new_XsDataPacket__SWIG_0(XsMessage.getCPtr(msg)), true) {
  }

  /// <summary>
  /// Creates a new owned native packet without arguments. Whether empty() reports true for it is
  /// decided natively.
  /// </summary>
  public XsDataPacket() : this(xsensdeviceapiPINVOKE.new_XsDataPacket__SWIG_1(), true) {
  }

  /// <summary>
  /// Owns the pointer returned by the native copy call. A recorded exception is rethrown only after
  /// the chained constructor has stored the handle with ownership true, so the finalizer still
  /// deletes that packet when the half-built wrapper is collected.
  /// </summary>
  public XsDataPacket(XsDataPacket pack) : this(xsensdeviceapiPINVOKE.new_XsDataPacket__SWIG_2(XsDataPacket.getCPtr(pack)), true) {
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both native packets are handed to the native call. The managed handles and ownership flags of
  /// the two wrappers stay untouched, so each wrapper still deletes only its own pointer.
  /// </summary>
  public void swap(XsDataPacket other) {
    xsensdeviceapiPINVOKE.XsDataPacket_swap(swigCPtr, XsDataPacket.getCPtr(other));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The enum crosses the boundary as its underlying int. This overload and the parameterless clear
  /// below take no wrapper argument and have no pending-exception check.
  /// </summary>
  public void clear(XsDataIdentifier id) {
    xsensdeviceapiPINVOKE.XsDataPacket_clear__SWIG_0(swigCPtr, (int)id);
  }

  public void clear() {
    xsensdeviceapiPINVOKE.XsDataPacket_clear__SWIG_1(swigCPtr);
  }

  public bool empty() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_empty(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Wraps the returned pointer with ownership true, so the caller's wrapper deletes it on Dispose
  /// or on finalization. The m_deviceId property works differently: its view deletes nothing.
  /// </summary>
  public XsDeviceId deviceId() {
    XsDeviceId ret = new XsDeviceId(xsensdeviceapiPINVOKE.XsDataPacket_deviceId(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// The count arrives as a ushort, so it ranges from 0 to 65535.
  /// </summary>
  public ushort itemCount() {
    ushort ret = xsensdeviceapiPINVOKE.XsDataPacket_itemCount(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Passes msg's handle to the native packet. If the native call records an exception, Retrieve
  /// hands it back here and it is thrown as a managed exception before the method returns.
  /// </summary>
  public void setMessage(XsMessage msg) {
    xsensdeviceapiPINVOKE.XsDataPacket_setMessage(swigCPtr, XsMessage.getCPtr(msg));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns an owned message wrapper. Every toMessage call allocates a separate wrapper that needs
  /// its own Dispose or finalization.
  /// </summary>
  public XsMessage toMessage() {
    XsMessage ret = new XsMessage(xsensdeviceapiPINVOKE.XsDataPacket_toMessage(swigCPtr), true);
    return ret;
  }

  public void setDeviceId(XsDeviceId id) {
    xsensdeviceapiPINVOKE.XsDataPacket_setDeviceId(swigCPtr, XsDeviceId.getCPtr(id));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Converts in both directions through int. Casting an int to an enum never throws in C#, so a
  /// returned value outside the declared XsDataIdentifier members comes back as a plain numeric
  /// enum value.
  /// </summary>
  public XsDataIdentifier dataFormat(XsDataIdentifier id) {
    XsDataIdentifier ret = (XsDataIdentifier)xsensdeviceapiPINVOKE.XsDataPacket_dataFormat(swigCPtr, (int)id);
    return ret;
  }

  /// <summary>
  /// The raw getter yields an XsUShortVector and the converted getter an XsVector. Each getter
  /// builds a new owning wrapper, so reading both allocates two native-backed objects.
  /// </summary>
  public XsUShortVector rawAcceleration() {
    XsUShortVector ret = new XsUShortVector(xsensdeviceapiPINVOKE.XsDataPacket_rawAcceleration(swigCPtr), true);
    return ret;
  }

  public XsVector rawAccelerationConverted() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_rawAccelerationConverted(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Call the contains check before a getter. This class does not define what a getter returns when
  /// the item is missing; that is left to the native side.
  /// </summary>
  public bool containsRawAcceleration() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawAcceleration(swigCPtr);
    return ret;
  }

  /// <summary>
  /// A wrapper-typed setter, so it ends with the pending-exception check. A null vec arrives
  /// natively as a zero handle.
  /// </summary>
  public void setRawAcceleration(XsUShortVector vec) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawAcceleration(swigCPtr, XsUShortVector.getCPtr(vec));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Follows the same raw, converted, contains and set pattern as the acceleration group above,
  /// with the same ownership rules for the returned vectors.
  /// </summary>
  public XsUShortVector rawGyroscopeData() {
    XsUShortVector ret = new XsUShortVector(xsensdeviceapiPINVOKE.XsDataPacket_rawGyroscopeData(swigCPtr), true);
    return ret;
  }

  public XsVector rawGyroscopeDataConverted() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_rawGyroscopeDataConverted(swigCPtr), true);
    return ret;
  }

  public bool containsRawGyroscopeData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGyroscopeData(swigCPtr);
    return ret;
  }

  public void setRawGyroscopeData(XsUShortVector vec) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGyroscopeData(swigCPtr, XsUShortVector.getCPtr(vec));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Even the gyroscope temperature data comes as a vector pair, raw ushort and converted, unlike
  /// the single ushort from rawTemperature below.
  /// </summary>
  public XsUShortVector rawGyroscopeTemperatureData() {
    XsUShortVector ret = new XsUShortVector(xsensdeviceapiPINVOKE.XsDataPacket_rawGyroscopeTemperatureData(swigCPtr), true);
    return ret;
  }

  public XsVector rawGyroscopeTemperatureDataConverted() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_rawGyroscopeTemperatureDataConverted(swigCPtr), true);
    return ret;
  }

  public bool containsRawGyroscopeTemperatureData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGyroscopeTemperatureData(swigCPtr);
    return ret;
  }

  public void setRawGyroscopeTemperatureData(XsUShortVector vec) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGyroscopeTemperatureData(swigCPtr, XsUShortVector.getCPtr(vec));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same raw, converted, contains and set pattern as the other raw sensor groups.
  /// </summary>
  public XsUShortVector rawMagneticField() {
    XsUShortVector ret = new XsUShortVector(xsensdeviceapiPINVOKE.XsDataPacket_rawMagneticField(swigCPtr), true);
    return ret;
  }

  public XsVector rawMagneticFieldConverted() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_rawMagneticFieldConverted(swigCPtr), true);
    return ret;
  }

  public bool containsRawMagneticField() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawMagneticField(swigCPtr);
    return ret;
  }

  public void setRawMagneticField(XsUShortVector vec) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawMagneticField(swigCPtr, XsUShortVector.getCPtr(vec));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returned by value as a ushort, from 0 to 65535. No wrapper is created and nothing needs
  /// disposing.
  /// </summary>
  public ushort rawTemperature() {
    ushort ret = xsensdeviceapiPINVOKE.XsDataPacket_rawTemperature(swigCPtr);
    return ret;
  }

  public bool containsRawTemperature() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawTemperature(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Value setters like this one pass the number straight through and have no pending-exception
  /// check, so only wrapper-typed setters can rethrow a native error.
  /// </summary>
  public void setRawTemperature(ushort temp) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawTemperature(swigCPtr, temp);
  }

  /// <summary>
  /// Returns an owned XsScrData wrapper. The contains and set methods below follow the usual shape.
  /// </summary>
  public XsScrData rawData() {
    XsScrData ret = new XsScrData(xsensdeviceapiPINVOKE.XsDataPacket_rawData(swigCPtr), true);
    return ret;
  }

  public bool containsRawData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawData(swigCPtr);
    return ret;
  }

  public void setRawData(XsScrData data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawData(swigCPtr, XsScrData.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns an owned XsVector wrapper, one of three calibrated items read separately here.
  /// calibratedData further down reads them as one XsCalibratedData.
  /// </summary>
  public XsVector calibratedAcceleration() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_calibratedAcceleration(swigCPtr), true);
    return ret;
  }

  public bool containsCalibratedAcceleration() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsCalibratedAcceleration(swigCPtr);
    return ret;
  }

  public void setCalibratedAcceleration(XsVector vec) {
    xsensdeviceapiPINVOKE.XsDataPacket_setCalibratedAcceleration(swigCPtr, XsVector.getCPtr(vec));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsVector calibratedGyroscopeData() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_calibratedGyroscopeData(swigCPtr), true);
    return ret;
  }

  public bool containsCalibratedGyroscopeData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsCalibratedGyroscopeData(swigCPtr);
    return ret;
  }

  public void setCalibratedGyroscopeData(XsVector vec) {
    xsensdeviceapiPINVOKE.XsDataPacket_setCalibratedGyroscopeData(swigCPtr, XsVector.getCPtr(vec));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsVector calibratedMagneticField() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_calibratedMagneticField(swigCPtr), true);
    return ret;
  }

  public bool containsCalibratedMagneticField() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsCalibratedMagneticField(swigCPtr);
    return ret;
  }

  public void setCalibratedMagneticField(XsVector vec) {
    xsensdeviceapiPINVOKE.XsDataPacket_setCalibratedMagneticField(swigCPtr, XsVector.getCPtr(vec));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A combined getter and setter beside the per-item calibrated accessors. Each has its own native
  /// entry point and its own contains check.
  /// </summary>
  public XsCalibratedData calibratedData() {
    XsCalibratedData ret = new XsCalibratedData(xsensdeviceapiPINVOKE.XsDataPacket_calibratedData(swigCPtr), true);
    return ret;
  }

  public bool containsCalibratedData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsCalibratedData(swigCPtr);
    return ret;
  }

  public void setCalibratedData(XsCalibratedData data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setCalibratedData(swigCPtr, XsCalibratedData.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The coordinate system is sent as an int. The parameterless overload below calls a different
  /// native entry point that takes no system argument at all.
  /// </summary>
  public XsQuaternion orientationQuaternion(XsDataIdentifier coordinateSystem) {
    XsQuaternion ret = new XsQuaternion(xsensdeviceapiPINVOKE.XsDataPacket_orientationQuaternion__SWIG_0(swigCPtr, (int)coordinateSystem), true);
    return ret;
  }

  public XsQuaternion orientationQuaternion() {
    XsQuaternion ret = new XsQuaternion(xsensdeviceapiPINVOKE.XsDataPacket_orientationQuaternion__SWIG_1(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// Sends the quaternion's handle together with the system as an int. A null data reaches the
  /// native side as a zero handle, and any exception recorded there is rethrown.
  /// </summary>
  public void setOrientationQuaternion(XsQuaternion data, XsDataIdentifier coordinateSystem) {
    xsensdeviceapiPINVOKE.XsDataPacket_setOrientationQuaternion(swigCPtr, XsQuaternion.getCPtr(data), (int)coordinateSystem);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Euler counterpart of the quaternion accessors, with the same overload split on whether a
  /// coordinate system is given.
  /// </summary>
  public XsEuler orientationEuler(XsDataIdentifier coordinateSystem) {
    XsEuler ret = new XsEuler(xsensdeviceapiPINVOKE.XsDataPacket_orientationEuler__SWIG_0(swigCPtr, (int)coordinateSystem), true);
    return ret;
  }

  public XsEuler orientationEuler() {
    XsEuler ret = new XsEuler(xsensdeviceapiPINVOKE.XsDataPacket_orientationEuler__SWIG_1(swigCPtr), true);
    return ret;
  }

  public void setOrientationEuler(XsEuler data, XsDataIdentifier coordinateSystem) {
    xsensdeviceapiPINVOKE.XsDataPacket_setOrientationEuler(swigCPtr, XsEuler.getCPtr(data), (int)coordinateSystem);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Matrix counterpart. The returned XsMatrix wrapper is owned by the caller like the other
  /// orientation results.
  /// </summary>
  public XsMatrix orientationMatrix(XsDataIdentifier coordinateSystem) {
    XsMatrix ret = new XsMatrix(xsensdeviceapiPINVOKE.XsDataPacket_orientationMatrix__SWIG_0(swigCPtr, (int)coordinateSystem), true);
    return ret;
  }

  public XsMatrix orientationMatrix() {
    XsMatrix ret = new XsMatrix(xsensdeviceapiPINVOKE.XsDataPacket_orientationMatrix__SWIG_1(swigCPtr), true);
    return ret;
  }

  public void setOrientationMatrix(XsMatrix data, XsDataIdentifier coordinateSystem) {
    xsensdeviceapiPINVOKE.XsDataPacket_setOrientationMatrix(swigCPtr, XsMatrix.getCPtr(data), (int)coordinateSystem);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// This class has no separate contains method per orientation format. This single check is all a
  /// caller has before using any of the three orientation getters.
  /// </summary>
  public bool containsOrientation() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsOrientation(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Both identifier getters cast a native int to XsDataIdentifier without range checking.
  /// </summary>
  public XsDataIdentifier orientationIdentifier() {
    XsDataIdentifier ret = (XsDataIdentifier)xsensdeviceapiPINVOKE.XsDataPacket_orientationIdentifier(swigCPtr);
    return ret;
  }

  public XsDataIdentifier coordinateSystemOrientation() {
    XsDataIdentifier ret = (XsDataIdentifier)xsensdeviceapiPINVOKE.XsDataPacket_coordinateSystemOrientation(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Owned XsSdiData wrapper, with the usual contains and set pair.
  /// </summary>
  public XsSdiData sdiData() {
    XsSdiData ret = new XsSdiData(xsensdeviceapiPINVOKE.XsDataPacket_sdiData(swigCPtr), true);
    return ret;
  }

  public bool containsSdiData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsSdiData(swigCPtr);
    return ret;
  }

  public void setSdiData(XsSdiData data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setSdiData(swigCPtr, XsSdiData.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A separate native accessor from deviceId and from the m_deviceId property. It returns an owned
  /// XsDeviceId wrapper.
  /// </summary>
  public XsDeviceId storedDeviceId() {
    XsDeviceId ret = new XsDeviceId(xsensdeviceapiPINVOKE.XsDataPacket_storedDeviceId(swigCPtr), true);
    return ret;
  }

  public bool containsStoredDeviceId() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsStoredDeviceId(swigCPtr);
    return ret;
  }

  public void setStoredDeviceId(XsDeviceId data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setStoredDeviceId(swigCPtr, XsDeviceId.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Status comes back as a uint. containsStatus and containsDetailedStatus below are two separate
  /// native checks, and the class has no separate getter for detailed status.
  /// </summary>
  public uint status() {
    uint ret = xsensdeviceapiPINVOKE.XsDataPacket_status(swigCPtr);
    return ret;
  }

  public bool containsStatus() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsStatus(swigCPtr);
    return ret;
  }

  public bool containsDetailedStatus() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsDetailedStatus(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Takes a full uint. setStatusByte below takes a single byte through its own native entry point.
  /// </summary>
  public void setStatus(uint data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setStatus(swigCPtr, data);
  }

  public void setStatusByte(byte data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setStatusByte(swigCPtr, data);
  }

  /// <summary>
  /// An 8-bit counter, from 0 to 255. packetCounter below is a separate 16-bit ushort, from 0 to
  /// 65535, with its own contains and set.
  /// </summary>
  public byte packetCounter8() {
    byte ret = xsensdeviceapiPINVOKE.XsDataPacket_packetCounter8(swigCPtr);
    return ret;
  }

  public bool containsPacketCounter8() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsPacketCounter8(swigCPtr);
    return ret;
  }

  public void setPacketCounter8(byte counter) {
    xsensdeviceapiPINVOKE.XsDataPacket_setPacketCounter8(swigCPtr, counter);
  }

  public ushort packetCounter() {
    ushort ret = xsensdeviceapiPINVOKE.XsDataPacket_packetCounter(swigCPtr);
    return ret;
  }

  public bool containsPacketCounter() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsPacketCounter(swigCPtr);
    return ret;
  }

  public void setPacketCounter(ushort counter) {
    xsensdeviceapiPINVOKE.XsDataPacket_setPacketCounter(swigCPtr, counter);
  }

  /// <summary>
  /// Three time fields of different widths: fine and coarse as uint, from 0 to 4294967295, and
  /// sampleTime64 as ulong. Each has its own contains check.
  /// </summary>
  public uint sampleTimeFine() {
    uint ret = xsensdeviceapiPINVOKE.XsDataPacket_sampleTimeFine(swigCPtr);
    return ret;
  }

  public bool containsSampleTimeFine() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsSampleTimeFine(swigCPtr);
    return ret;
  }

  public void setSampleTimeFine(uint counter) {
    xsensdeviceapiPINVOKE.XsDataPacket_setSampleTimeFine(swigCPtr, counter);
  }

  public uint sampleTimeCoarse() {
    uint ret = xsensdeviceapiPINVOKE.XsDataPacket_sampleTimeCoarse(swigCPtr);
    return ret;
  }

  public bool containsSampleTimeCoarse() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsSampleTimeCoarse(swigCPtr);
    return ret;
  }

  public void setSampleTimeCoarse(uint counter) {
    xsensdeviceapiPINVOKE.XsDataPacket_setSampleTimeCoarse(swigCPtr, counter);
  }

  /// <summary>
  /// The only 64-bit time accessor in the class. It is passed by value and needs no wrapper.
  /// </summary>
  public ulong sampleTime64() {
    ulong ret = xsensdeviceapiPINVOKE.XsDataPacket_sampleTime64(swigCPtr);
    return ret;
  }

  public bool containsSampleTime64() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsSampleTime64(swigCPtr);
    return ret;
  }

  public void setSampleTime64(ulong counter) {
    xsensdeviceapiPINVOKE.XsDataPacket_setSampleTime64(swigCPtr, counter);
  }

  /// <summary>
  /// Owned XsVector result. The setter's parameter is named g but is passed on like every other
  /// vector argument.
  /// </summary>
  public XsVector freeAcceleration() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_freeAcceleration(swigCPtr), true);
    return ret;
  }

  public bool containsFreeAcceleration() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsFreeAcceleration(swigCPtr);
    return ret;
  }

  public void setFreeAcceleration(XsVector g) {
    xsensdeviceapiPINVOKE.XsDataPacket_setFreeAcceleration(swigCPtr, XsVector.getCPtr(g));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A double here, unlike the ushort rawTemperature. The two are separate items with separate
  /// contains checks.
  /// </summary>
  public double temperature() {
    double ret = xsensdeviceapiPINVOKE.XsDataPacket_temperature(swigCPtr);
    return ret;
  }

  public bool containsTemperature() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsTemperature(swigCPtr);
    return ret;
  }

  public void setTemperature(double temp) {
    xsensdeviceapiPINVOKE.XsDataPacket_setTemperature(swigCPtr, temp);
  }

  /// <summary>
  /// Owned XsGpsPvtData wrapper. The setter rethrows native errors.
  /// </summary>
  public XsGpsPvtData gpsPvtData() {
    XsGpsPvtData ret = new XsGpsPvtData(xsensdeviceapiPINVOKE.XsDataPacket_gpsPvtData(swigCPtr), true);
    return ret;
  }

  public bool containsGpsPvtData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsGpsPvtData(swigCPtr);
    return ret;
  }

  public void setGpsPvtData(XsGpsPvtData data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setGpsPvtData(swigCPtr, XsGpsPvtData.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Owned XsPressure wrapper. containsPressureAge is its own native check, and this class has no
  /// separate age getter.
  /// </summary>
  public XsPressure pressure() {
    XsPressure ret = new XsPressure(xsensdeviceapiPINVOKE.XsDataPacket_pressure(swigCPtr), true);
    return ret;
  }

  public bool containsPressure() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsPressure(swigCPtr);
    return ret;
  }

  public bool containsPressureAge() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsPressureAge(swigCPtr);
    return ret;
  }

  public void setPressure(XsPressure data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setPressure(swigCPtr, XsPressure.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The two analog inputs use the same XsAnalogInData type through separate native entry points,
  /// indexed 1 and 2.
  /// </summary>
  public XsAnalogInData analogIn1Data() {
    XsAnalogInData ret = new XsAnalogInData(xsensdeviceapiPINVOKE.XsDataPacket_analogIn1Data(swigCPtr), true);
    return ret;
  }

  public bool containsAnalogIn1Data() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsAnalogIn1Data(swigCPtr);
    return ret;
  }

  public void setAnalogIn1Data(XsAnalogInData data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setAnalogIn1Data(swigCPtr, XsAnalogInData.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsAnalogInData analogIn2Data() {
    XsAnalogInData ret = new XsAnalogInData(xsensdeviceapiPINVOKE.XsDataPacket_analogIn2Data(swigCPtr), true);
    return ret;
  }

  public bool containsAnalogIn2Data() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsAnalogIn2Data(swigCPtr);
    return ret;
  }

  public void setAnalogIn2Data(XsAnalogInData data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setAnalogIn2Data(swigCPtr, XsAnalogInData.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Position and latitudeLongitude both come as owned XsVector wrappers. Each has its own contains
  /// check and setter.
  /// </summary>
  public XsVector positionLLA() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_positionLLA(swigCPtr), true);
    return ret;
  }

  public bool containsPositionLLA() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsPositionLLA(swigCPtr);
    return ret;
  }

  public void setPositionLLA(XsVector data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setPositionLLA(swigCPtr, XsVector.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsVector latitudeLongitude() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_latitudeLongitude(swigCPtr), true);
    return ret;
  }

  public bool containsLatitudeLongitude() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsLatitudeLongitude(swigCPtr);
    return ret;
  }

  public void setLatitudeLongitude(XsVector data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setLatitudeLongitude(swigCPtr, XsVector.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// altitude and altitudeMsl are separate double items. Their setters pass values directly and
  /// have no exception check.
  /// </summary>
  public double altitude() {
    double ret = xsensdeviceapiPINVOKE.XsDataPacket_altitude(swigCPtr);
    return ret;
  }

  public bool containsAltitude() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsAltitude(swigCPtr);
    return ret;
  }

  public void setAltitude(double data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setAltitude(swigCPtr, data);
  }

  public double altitudeMsl() {
    double ret = xsensdeviceapiPINVOKE.XsDataPacket_altitudeMsl(swigCPtr);
    return ret;
  }

  public bool containsAltitudeMsl() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsAltitudeMsl(swigCPtr);
    return ret;
  }

  public void setAltitudeMsl(double data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setAltitudeMsl(swigCPtr, data);
  }

  /// <summary>
  /// The velocity overloads split the same way as the orientation ones: with a coordinate system as
  /// an int, or through a separate entry point without one.
  /// </summary>
  public XsVector velocity(XsDataIdentifier coordinateSystem) {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_velocity__SWIG_0(swigCPtr, (int)coordinateSystem), true);
    return ret;
  }

  public XsVector velocity() {
    XsVector ret = new XsVector(xsensdeviceapiPINVOKE.XsDataPacket_velocity__SWIG_1(swigCPtr), true);
    return ret;
  }

  public bool containsVelocity() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsVelocity(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Sends the vector's handle together with the coordinate system as an int, then rethrows any
  /// recorded native exception.
  /// </summary>
  public void setVelocity(XsVector data, XsDataIdentifier coordinateSystem) {
    xsensdeviceapiPINVOKE.XsDataPacket_setVelocity(swigCPtr, XsVector.getCPtr(data), (int)coordinateSystem);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Both velocity identifier getters cast a native int to the enum without range checking.
  /// </summary>
  public XsDataIdentifier velocityIdentifier() {
    XsDataIdentifier ret = (XsDataIdentifier)xsensdeviceapiPINVOKE.XsDataPacket_velocityIdentifier(swigCPtr);
    return ret;
  }

  public XsDataIdentifier coordinateSystemVelocity() {
    XsDataIdentifier ret = (XsDataIdentifier)xsensdeviceapiPINVOKE.XsDataPacket_coordinateSystemVelocity(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Owned XsUtcTime wrapper, with the usual contains and set pair.
  /// </summary>
  public XsUtcTime utcTime() {
    XsUtcTime ret = new XsUtcTime(xsensdeviceapiPINVOKE.XsDataPacket_utcTime(swigCPtr), true);
    return ret;
  }

  public bool containsUtcTime() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsUtcTime(swigCPtr);
    return ret;
  }

  public void setUtcTime(XsUtcTime data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setUtcTime(swigCPtr, XsUtcTime.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Owned XsRange wrapper. The setter's argument is passed as a handle, and null becomes zero.
  /// </summary>
  public XsRange frameRange() {
    XsRange ret = new XsRange(xsensdeviceapiPINVOKE.XsDataPacket_frameRange(swigCPtr), true);
    return ret;
  }

  public bool containsFrameRange() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsFrameRange(swigCPtr);
    return ret;
  }

  public void setFrameRange(XsRange r) {
    xsensdeviceapiPINVOKE.XsDataPacket_setFrameRange(swigCPtr, XsRange.getCPtr(r));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A signed int, so the value can be negative. The setter passes it by value with no exception
  /// check.
  /// </summary>
  public int rssi() {
    int ret = xsensdeviceapiPINVOKE.XsDataPacket_rssi(swigCPtr);
    return ret;
  }

  public bool containsRssi() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRssi(swigCPtr);
    return ret;
  }

  public void setRssi(int r) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRssi(swigCPtr, r);
  }

  /// <summary>
  /// The raw satellite-receiver items from here on all follow the owned-getter, contains,
  /// wrapper-setter pattern. Each setter ends with the pending-exception check.
  /// </summary>
  public XsRawGpsDop rawGpsDop() {
    XsRawGpsDop ret = new XsRawGpsDop(xsensdeviceapiPINVOKE.XsDataPacket_rawGpsDop(swigCPtr), true);
    return ret;
  }

  public bool containsRawGpsDop() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGpsDop(swigCPtr);
    return ret;
  }

  public void setRawGpsDop(XsRawGpsDop raw) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGpsDop(swigCPtr, XsRawGpsDop.getCPtr(raw));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsRawGpsSol rawGpsSol() {
    XsRawGpsSol ret = new XsRawGpsSol(xsensdeviceapiPINVOKE.XsDataPacket_rawGpsSol(swigCPtr), true);
    return ret;
  }

  public bool containsRawGpsSol() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGpsSol(swigCPtr);
    return ret;
  }

  public void setRawGpsSol(XsRawGpsSol raw) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGpsSol(swigCPtr, XsRawGpsSol.getCPtr(raw));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsRawGpsTimeUtc rawGpsTimeUtc() {
    XsRawGpsTimeUtc ret = new XsRawGpsTimeUtc(xsensdeviceapiPINVOKE.XsDataPacket_rawGpsTimeUtc(swigCPtr), true);
    return ret;
  }

  public bool containsRawGpsTimeUtc() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGpsTimeUtc(swigCPtr);
    return ret;
  }

  public void setRawGpsTimeUtc(XsRawGpsTimeUtc raw) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGpsTimeUtc(swigCPtr, XsRawGpsTimeUtc.getCPtr(raw));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsRawGpsSvInfo rawGpsSvInfo() {
    XsRawGpsSvInfo ret = new XsRawGpsSvInfo(xsensdeviceapiPINVOKE.XsDataPacket_rawGpsSvInfo(swigCPtr), true);
    return ret;
  }

  public bool containsRawGpsSvInfo() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGpsSvInfo(swigCPtr);
    return ret;
  }

  public void setRawGpsSvInfo(XsRawGpsSvInfo raw) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGpsSvInfo(swigCPtr, XsRawGpsSvInfo.getCPtr(raw));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Same pattern for the raw GNSS items. Each uses its own wrapper type and native entry points.
  /// </summary>
  public XsRawGnssPvtData rawGnssPvtData() {
    XsRawGnssPvtData ret = new XsRawGnssPvtData(xsensdeviceapiPINVOKE.XsDataPacket_rawGnssPvtData(swigCPtr), true);
    return ret;
  }

  public bool containsRawGnssPvtData() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGnssPvtData(swigCPtr);
    return ret;
  }

  public void setRawGnssPvtData(XsRawGnssPvtData raw) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGnssPvtData(swigCPtr, XsRawGnssPvtData.getCPtr(raw));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsRawGnssSatInfo rawGnssSatInfo() {
    XsRawGnssSatInfo ret = new XsRawGnssSatInfo(xsensdeviceapiPINVOKE.XsDataPacket_rawGnssSatInfo(swigCPtr), true);
    return ret;
  }

  public bool containsRawGnssSatInfo() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawGnssSatInfo(swigCPtr);
    return ret;
  }

  public void setRawGnssSatInfo(XsRawGnssSatInfo raw) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawGnssSatInfo(swigCPtr, XsRawGnssSatInfo.getCPtr(raw));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns an owned XsSnapshot wrapper.
  /// </summary>
  public XsSnapshot fullSnapshot() {
    XsSnapshot ret = new XsSnapshot(xsensdeviceapiPINVOKE.XsDataPacket_fullSnapshot(swigCPtr), true);
    return ret;
  }

  public bool containsFullSnapshot() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsFullSnapshot(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The retransmission flag travels with the snapshot handle into the native setter.
  /// </summary>
  public void setFullSnapshot(XsSnapshot raw, bool retransmission) {
    xsensdeviceapiPINVOKE.XsDataPacket_setFullSnapshot(swigCPtr, XsSnapshot.getCPtr(raw), retransmission);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// A second snapshot item that uses the same XsSnapshot type as fullSnapshot but separate native
  /// entry points.
  /// </summary>
  public XsSnapshot awindaSnapshot() {
    XsSnapshot ret = new XsSnapshot(xsensdeviceapiPINVOKE.XsDataPacket_awindaSnapshot(swigCPtr), true);
    return ret;
  }

  public bool containsAwindaSnapshot() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsAwindaSnapshot(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Same call shape as setFullSnapshot, with the flag passed alongside the snapshot handle.
  /// </summary>
  public void setAwindaSnapshot(XsSnapshot raw, bool retransmission) {
    xsensdeviceapiPINVOKE.XsDataPacket_setAwindaSnapshot(swigCPtr, XsSnapshot.getCPtr(raw), retransmission);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The only retransmission query in this class. It concerns the item written by the setter just
  /// above.
  /// </summary>
  public bool isAwindaSnapshotARetransmission() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_isAwindaSnapshotARetransmission(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Wraps the returned pointer with ownership false. Disposing the result only zeroes its own
  /// handle and never deletes native memory, so the returned wrapper must not be used after its
  /// native owner is gone. The pending check runs after that wrapper is built.
  /// </summary>
  public XsDataPacket merge(XsDataPacket other, bool overwrite) {
    XsDataPacket ret = new XsDataPacket(xsensdeviceapiPINVOKE.XsDataPacket_merge__SWIG_0(swigCPtr, XsDataPacket.getCPtr(other), overwrite), false);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same non-owning result as the overload above, but through a separate native entry point that
  /// takes no overwrite flag.
  /// </summary>
  public XsDataPacket merge(XsDataPacket other) {
    XsDataPacket ret = new XsDataPacket(xsensdeviceapiPINVOKE.XsDataPacket_merge__SWIG_1(swigCPtr, XsDataPacket.getCPtr(other)), false);
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Passes the timestamp's handle and rethrows native errors. timeOfArrival returns an owned copy
  /// wrapper, while m_toa returns a non-owning view.
  /// </summary>
  public void setTimeOfArrival(XsTimeStamp t) {
    xsensdeviceapiPINVOKE.XsDataPacket_setTimeOfArrival(swigCPtr, XsTimeStamp.getCPtr(t));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public XsTimeStamp timeOfArrival() {
    XsTimeStamp ret = new XsTimeStamp(xsensdeviceapiPINVOKE.XsDataPacket_timeOfArrival(swigCPtr), true);
    return ret;
  }

  /// <summary>
  /// A long passed by value. The m_packetId property further down reaches a packet id through
  /// separate native entry points.
  /// </summary>
  public void setPacketId(long t) {
    xsensdeviceapiPINVOKE.XsDataPacket_setPacketId(swigCPtr, t);
  }

  public long packetId() {
    long ret = xsensdeviceapiPINVOKE.XsDataPacket_packetId(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Trigger data is keyed by triggerId, sent as an int. The contains and get methods below take
  /// the same identifier, so each trigger identifier is stored and queried on its own.
  /// </summary>
  public void setTriggerIndication(XsDataIdentifier triggerId, XsTriggerIndicationData triggerIndicationData) {
    xsensdeviceapiPINVOKE.XsDataPacket_setTriggerIndication(swigCPtr, (int)triggerId, XsTriggerIndicationData.getCPtr(triggerIndicationData));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool containsTriggerIndication(XsDataIdentifier triggerId) {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsTriggerIndication(swigCPtr, (int)triggerId);
    return ret;
  }

  public XsTriggerIndicationData triggerIndication(XsDataIdentifier triggerId) {
    XsTriggerIndicationData ret = new XsTriggerIndicationData(xsensdeviceapiPINVOKE.XsDataPacket_triggerIndication(swigCPtr, (int)triggerId), true);
    return ret;
  }

  /// <summary>
  /// Owned XsByteArray wrapper, with the usual contains and set pair.
  /// </summary>
  public XsByteArray rawBlob() {
    XsByteArray ret = new XsByteArray(xsensdeviceapiPINVOKE.XsDataPacket_rawBlob(swigCPtr), true);
    return ret;
  }

  public bool containsRawBlob() {
    bool ret = xsensdeviceapiPINVOKE.XsDataPacket_containsRawBlob(swigCPtr);
    return ret;
  }

  public void setRawBlob(XsByteArray data) {
    xsensdeviceapiPINVOKE.XsDataPacket_setRawBlob(swigCPtr, XsByteArray.getCPtr(data));
    if (xsensdeviceapiPINVOKE.SWIGPendingException.Pending) throw xsensdeviceapiPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The getter returns null for a zero pointer and otherwise a wrapper with ownership false. The
  /// setter sends the value's handle, or zero for null, and has no pending-exception check.
  /// </summary>
  public SWIGTYPE_p_DataPacketPrivate d {
    set {
      xsensdeviceapiPINVOKE.XsDataPacket_d_set(swigCPtr, SWIGTYPE_p_DataPacketPrivate.getCPtr(value));
    } 
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsDataPacket_d_get(swigCPtr);
      SWIGTYPE_p_DataPacketPrivate ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_DataPacketPrivate(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The getter yields a wrapper with ownership false, so its Dispose deletes nothing. That differs
  /// from deviceId(), whose result owns its memory.
  /// </summary>
  public XsDeviceId m_deviceId {
    set {
      xsensdeviceapiPINVOKE.XsDataPacket_m_deviceId_set(swigCPtr, XsDeviceId.getCPtr(value));
    } 
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsDataPacket_m_deviceId_get(swigCPtr);
      XsDeviceId ret = (cPtr == IntPtr.Zero) ? null : new XsDeviceId(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Same non-owning getter and unchecked setter as m_deviceId, with XsTimeStamp as the type.
  /// </summary>
  public XsTimeStamp m_toa {
    set {
      xsensdeviceapiPINVOKE.XsDataPacket_m_toa_set(swigCPtr, XsTimeStamp.getCPtr(value));
    } 
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsDataPacket_m_toa_get(swigCPtr);
      XsTimeStamp ret = (cPtr == IntPtr.Zero) ? null : new XsTimeStamp(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// A plain long read and written by value, so no wrapper is created and no ownership applies.
  /// </summary>
  public long m_packetId {
    set {
      xsensdeviceapiPINVOKE.XsDataPacket_m_packetId_set(swigCPtr, value);
    } 
    get {
      long ret = xsensdeviceapiPINVOKE.XsDataPacket_m_packetId_get(swigCPtr);
      return ret;
    } 
  }

}

}
