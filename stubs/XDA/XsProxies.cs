// Stand-in for the proxy classes and enums of Xsens's generated (SWIG) XDA binding that the repository
// lacks: exactly the types that MelraVex.Devices.PositionSensors/src/XDA and XsensPositionSensor name, each with only the members
// they call. As in SWIG's pattern a proxy holds a native pointer and reaches the native side through
// xsensdeviceapiPINVOKE (stubs/XDA/xsensdeviceapiPINVOKE.cs: no Xsens library, no device attached).
// Enum values are this stand-in's own; they never reach a native library.
namespace XDA {

using System;
using System.Runtime.InteropServices;

/// <summary>What each proxy below holds: the native pointer and whether the proxy owns it.</summary>
public abstract class XsObject : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal XsObject(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(XsObject obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~XsObject() {
    Dispose();
  }

  /// <summary>
  /// Every proxy frees itself through this one shared Dispose, which calls delete_object; that call
  /// only drops a stored value. SWIG's generated proxies each call their own class's delete_
  /// function, which frees the native object.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          xsensdeviceapiPINVOKE.delete_object(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}

public enum XsDataIdentifier { XDI_PacketCounter = 1, XDI_SampleTimeFine, XDI_Quaternion, XDI_Acceleration, XDI_RateOfTurn, XDI_MagneticField, XDI_StatusWord }
/// <summary>
/// XsResultValue, XsSyncRole and XsXbusMessageId have no members here, unlike the library's enums,
/// so their values can only be had by casts.
/// </summary>
public enum XsResultValue { }
public enum XsSyncRole { }
public enum XsXbusMessageId { }

public class XsCallbackPlainC : XsObject { internal XsCallbackPlainC(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsException : XsObject { internal XsException(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }

public class XsControl : XsObject {
  internal XsControl(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public XsControl() : this(xsensdeviceapiPINVOKE.new_XsControl(), true) { }
  public bool openPort(XsPortInfo portinfo) => xsensdeviceapiPINVOKE.XsControl_openPort(getCPtr(this), getCPtr(portinfo));
  public void closePort(XsPortInfo portinfo) => xsensdeviceapiPINVOKE.XsControl_closePort(getCPtr(this), getCPtr(portinfo));
  /// <summary>
  /// With this native side XsControl_device always gives a zero pointer, so this always returns
  /// null; the real call returns the device opened on a port.
  /// </summary>
  public SWIGTYPE_p_XsDevice device(XsDeviceId deviceId) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsControl_device(getCPtr(this), XsDeviceId.getCPtr(deviceId));
    return (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(cPtr, false);
  }
}

public class XsScanner {
  public static XsPortInfoArray scanPorts() => new XsPortInfoArray(xsensdeviceapiPINVOKE.XsScanner_scanPorts(), true);
}

public class XsPortInfoArray : XsObject {
  internal XsPortInfoArray(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public uint size() => xsensdeviceapiPINVOKE.XsPortInfoArray_size(getCPtr(this));
  public XsPortInfo at(uint index) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.XsPortInfoArray_at(getCPtr(this), index);
    return (cPtr == IntPtr.Zero) ? null : new XsPortInfo(cPtr, false);
  }
}

public class XsPortInfo : XsObject {
  internal XsPortInfo(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public XsPortInfo(XsString portname, XsBaudRate baudRate) : this(xsensdeviceapiPINVOKE.new_XsPortInfo(XsString.getCPtr(portname), (int)baudRate), true) { }
  /// <summary>
  /// The handle that the native side returns here holds no text, so toString() on the result gives
  /// an empty string instead of the port name.
  /// </summary>
  public XsString portName() => new XsString(xsensdeviceapiPINVOKE.XsPortInfo_portName(getCPtr(this)), true);
  /// <summary>
  /// The returned handle holds no value, so toInt() on it gives 0 instead of the port's device id.
  /// </summary>
  public XsDeviceId deviceId() => new XsDeviceId(xsensdeviceapiPINVOKE.XsPortInfo_deviceId(getCPtr(this)), true);
}

public class XsString : XsObject {
  internal XsString(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public XsString(string src) : this(xsensdeviceapiPINVOKE.new_XsString(src), true) { }
  public string toString() => xsensdeviceapiPINVOKE.XsString_toString(getCPtr(this));
}

public class XsVector : XsObject {
  internal XsVector(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public double value(uint index) => xsensdeviceapiPINVOKE.XsVector_value(getCPtr(this), index);
}

public class XsQuaternion : XsObject {
  internal XsQuaternion(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public double w() => xsensdeviceapiPINVOKE.XsQuaternion_w(getCPtr(this));
  public double x() => xsensdeviceapiPINVOKE.XsQuaternion_x(getCPtr(this));
  public double y() => xsensdeviceapiPINVOKE.XsQuaternion_y(getCPtr(this));
  public double z() => xsensdeviceapiPINVOKE.XsQuaternion_z(getCPtr(this));
}

public class XsEuler : XsObject {
  internal XsEuler(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public double roll() => xsensdeviceapiPINVOKE.XsEuler_roll(getCPtr(this));
  public double pitch() => xsensdeviceapiPINVOKE.XsEuler_pitch(getCPtr(this));
  public double yaw() => xsensdeviceapiPINVOKE.XsEuler_yaw(getCPtr(this));
}

public class XsCalibratedData : XsObject {
  internal XsCalibratedData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  /// <summary>
  /// Each of these three getters gives null here, because the native getters return a zero pointer;
  /// in the library the vectors are members of the calibrated data and are always there.
  /// </summary>
  public XsVector m_acc => Vector(xsensdeviceapiPINVOKE.XsCalibratedData_m_acc_get(getCPtr(this)));
  public XsVector m_gyr => Vector(xsensdeviceapiPINVOKE.XsCalibratedData_m_gyr_get(getCPtr(this)));
  public XsVector m_mag => Vector(xsensdeviceapiPINVOKE.XsCalibratedData_m_mag_get(getCPtr(this)));
  static XsVector Vector(IntPtr cPtr) => (cPtr == IntPtr.Zero) ? null : new XsVector(cPtr, false);
}

public class XsOutputConfiguration : XsObject {
  internal XsOutputConfiguration(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public XsOutputConfiguration(XsDataIdentifier di, ushort freq) : this(xsensdeviceapiPINVOKE.new_XsOutputConfiguration((int)di, freq), true) { }
}

public class XsOutputConfigurationArray : XsObject {
  internal XsOutputConfigurationArray(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { }
  public XsOutputConfigurationArray() : this(xsensdeviceapiPINVOKE.new_XsOutputConfigurationArray(), true) { }
  public void push_back(XsOutputConfiguration item) => xsensdeviceapiPINVOKE.XsOutputConfigurationArray_push_back(getCPtr(this), getCPtr(item));
}

public class SWIGTYPE_p_DataPacketPrivate : XsObject { internal SWIGTYPE_p_DataPacketPrivate(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p_XsArrayDescriptor : XsObject { internal SWIGTYPE_p_XsArrayDescriptor(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p_XsDevice : XsObject { internal SWIGTYPE_p_XsDevice(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p_XsVersion : XsObject { internal SWIGTYPE_p_XsVersion(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p___int64 : XsObject { internal SWIGTYPE_p___int64(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p_p_XsDataPacket : XsObject { internal SWIGTYPE_p_p_XsDataPacket(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p_time_t : XsObject { internal SWIGTYPE_p_time_t(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p_tm : XsObject { internal SWIGTYPE_p_tm(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class SWIGTYPE_p_void : XsObject { internal SWIGTYPE_p_void(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsAnalogInData : XsObject { internal XsAnalogInData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsAtomicInt : XsObject { internal XsAtomicInt(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsByteArray : XsObject { internal XsByteArray(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsDeviceMode : XsObject { internal XsDeviceMode(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsDevicePtrArray : XsObject { internal XsDevicePtrArray(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsFilterProfile : XsObject { internal XsFilterProfile(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsFilterProfileArray : XsObject { internal XsFilterProfileArray(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsGpsPvtData : XsObject { internal XsGpsPvtData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsIntArray : XsObject { internal XsIntArray(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsMasterDeviceConfiguration : XsObject { internal XsMasterDeviceConfiguration(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsMatrix : XsObject { internal XsMatrix(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsMessage : XsObject { internal XsMessage(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsMtDeviceConfiguration : XsObject { internal XsMtDeviceConfiguration(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsPressure : XsObject { internal XsPressure(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsRange : XsObject { internal XsRange(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsRawGnssPvtData : XsObject { internal XsRawGnssPvtData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsRawGnssSatInfo : XsObject { internal XsRawGnssSatInfo(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsRawGpsDop : XsObject { internal XsRawGpsDop(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsRawGpsSol : XsObject { internal XsRawGpsSol(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsRawGpsSvInfo : XsObject { internal XsRawGpsSvInfo(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsRawGpsTimeUtc : XsObject { internal XsRawGpsTimeUtc(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsScrData : XsObject { internal XsScrData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsSdiData : XsObject { internal XsSdiData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsSelfTestResult : XsObject { internal XsSelfTestResult(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsSnapshot : XsObject { internal XsSnapshot(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsSyncSetting : XsObject { internal XsSyncSetting(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsSyncSettingArray : XsObject { internal XsSyncSettingArray(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsTimeStamp : XsObject { internal XsTimeStamp(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsTriggerIndicationData : XsObject { internal XsTriggerIndicationData(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsUShortVector : XsObject { internal XsUShortVector(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }
public class XsUtcTime : XsObject { internal XsUtcTime(IntPtr cPtr, bool cMemoryOwn) : base(cPtr, cMemoryOwn) { } }

}
