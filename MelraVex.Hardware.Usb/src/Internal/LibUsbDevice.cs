/*
 * Drives USB devices through a Windows kernel driver by sending fixed-size request records to a
 * device handle with DeviceIoControl. LibUsbDevice plugs into the generic BaseUsbDevice framework,
 * and a chain of factory overrides builds the object tree: the device creates configurations,
 * configurations create interfaces, interfaces create alternate settings, and alternate settings
 * create endpoint objects. Control-style operations such as descriptors, configuration, interface
 * selection, vendor requests and endpoint reset or abort go through the synchronous helper
 * LibUsbIOSyncThrow on deviceHandle. Bulk and interrupt data goes through deviceHandleOverlapped
 * with an event per endpoint, then waits for completion. Every request is a LibUsbRequest: a
 * timeout followed by one overlaid parameter block chosen by the operation.
 */
namespace MelraVex.Hardware.Usb.Internal {
  using System;
  using System.Collections.Generic;

  using System.Runtime.InteropServices;

  using MelraVex.Hardware.Common;
  using MelraVex.Hardware.WinAPI;

  /// <summary>
  /// Device implementation for the kernel driver; the nested types map the driver's request layout
  /// and IOCTL codes, and the overrides supply the driver-specific steps that the generic base
  /// class calls.
  /// </summary>
  internal class LibUsbDevice : Usb.Internal.BaseUsbDevice<LibUsbDevice> {

    /// <summary>
    /// Timeout in milliseconds copied into requests that set it explicitly; the requestTimeOut
    /// property reads and writes it, and requests that do not set it keep LibUsbRequest's default
    /// of DEFAULT_TIMEOUT (1000 ms).
    /// </summary>
    private int requestTimeOutValue_ms = 2000;

    // Structures...
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Config {
      public int ID;
    };

    /// <summary>
    /// Each parameter block below is a run of 32-bit ints with Pack = 1, so every field sits at a
    /// fixed 4-byte step when it is overlaid at offset 4 of LibUsbRequest.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Debug {
      public int Level;
    }

    /// <summary>
    /// Parameters for GET_DESCRIPTOR; libUsbGetDescriptorThrow fills Type, Index, LangID and
    /// Recipient from its arguments.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Descriptor {
      public int Type;
      public int Index;
      public int LangID;
      public int Recipient; // Not used for get requests
    }
    /// <summary>
    /// Block for the driver's property requests; it shares the union slot with the other blocks but
    /// no method in this class fills it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct DeviceProperty {
      public int ID;
    };

    /// <summary>
    /// Offsets and length describing a registry key request; laid out like the other blocks so it
    /// fits the same union slot.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct DeviceRegKey {
      public int KeyType;
      public int NameOffset;
      public int ValueOffset;
      public int ValueLength;
    }

    /// <summary>
    /// Endpoint address block used by reset, abort and bulk/interrupt transfer requests; only ID is
    /// filled, so PacketSize stays zero.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private	struct Endpoint {
      public	int ID;	// Endpoint Address (incl. direction)
      public	int PacketSize;	//Datenpaket Größe
    }

    /// <summary>
    /// Feature request block with recipient, endpoint address and index fields, overlaid at offset
    /// 4 like the others.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Feature {
      public	int Recipient;
      public	int ID;	// Endpoint Address (->OUT)
      public int Index;	// Alternate Setting (->IN)
    }

    /// <summary>
    /// Interface selection block; setAlternateSettingThrow fills both fields, while
    /// getAlternateSettingThrow fills only ID.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Iface {
      public int ID;
      public int AlternateID;
    }

    /// <summary>
    /// Limits shared by this class; MAX_DEVICES caps how many numbered device paths the driver
    /// enumerator is given.
    /// </summary>
    private static class LibUsbConstants {
      public const int DEFAULT_TIMEOUT = 1000;
      public const int MAX_DEVICES = 128;
      public const int MAX_ENDPOINTS = 32;

      public const int MAX_READ_WRITE = 65536;
      public const int MAX_CONFIG_SIZE = 4096;

      public const int MAX_FAIL_RETRIES_ON_HANDLED_ERROR = 4;

    };

    /// <summary>
    /// Status request block: recipient, the wIndex value and the endpoint address, each as a 32-bit
    /// int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct Status {
      public	int Recipient;
      public	int Index;	// Interface (wIndex), specifying index (OUT) or AlternateID(IN)
      public	int ID; // Endpoint Address (->OUT)
    }
    /// <summary>
    /// Request record for every IOCTL: Timeout at offset 0, followed by a union in which all
    /// parameter blocks start at offset 4. Size fixes the record at 6 * 4 = 24 bytes, which holds
    /// the largest block (Vendor or LibUsbVersion, five ints = 20 bytes) after the 4-byte timeout.
    /// Writing one block's fields changes the bytes of the others, so each request fills only the
    /// block its IOCTL reads.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 6 * 4)]
    private class LibUsbRequest {
      /// <summary>
      /// Computed once from the explicit Size, so it equals 24; it is passed as the input length of
      /// every IOCTL and also used to split the request header from the payload in vendor OUT
      /// transfers.
      /// </summary>
      static public readonly int Marshal_SizeOf = Marshal.SizeOf(typeof(LibUsbRequest));

      /// <summary>
      /// Defaults to DEFAULT_TIMEOUT, so a request that never assigns Timeout is sent with 1000 ms.
      /// </summary>
      [FieldOffset(0)]
      public int Timeout = LibUsbConstants.DEFAULT_TIMEOUT;

      #region USB Request Data Stage Union...
      /// <summary>
      /// Union start: every field below shares offset 4, so the last block written decides what the
      /// driver reads.
      /// </summary>
      [FieldOffset(1 * 4)]
      public Config Config;

      [FieldOffset(1 * 4)]
      public Debug Debug;

      [FieldOffset(1 * 4)]
      public Descriptor Descriptor;

      [FieldOffset(1 * 4)]
      public Endpoint Endpoint;

      [FieldOffset(1 * 4)]
      public Feature Feature;

      [FieldOffset(1 * 4)]
      public Iface Iface;

      [FieldOffset(1 * 4)]
      public Status Status;

      [FieldOffset(1 * 4)]
      public Vendor Vendor;

      [FieldOffset(1 * 4)]
      public LibUsbVersion Version;
      #endregion

      #region Unknown...
      /// <summary>
      /// Two more blocks in the same offset-4 slot, with the same overlay rules as the blocks
      /// above.
      /// </summary>
      [FieldOffset(1 * 4)]
      public DeviceProperty DeviceProperty;

      [FieldOffset(1 * 4)]
      public DeviceRegKey DeviceRegKey;
      #endregion

      /// <summary>
      /// Produces the record's raw 24 bytes one at a time in layout order; vendor transfers use it
      /// to place the request header at the front of a combined input buffer.
      /// </summary>
      public byte[] Bytes {
        get {
          Byte[] b = new byte[Marshal_SizeOf];
          for (int i = 0; i < Marshal_SizeOf; i++)
            b[i] = Marshal.ReadByte(this, i);
          return b;
        }
      }

      /// <summary>
      /// Fills the Descriptor block for a device-level configuration descriptor request and resets
      /// Timeout to the 1000 ms default.
      /// </summary>
      public void RequestConfigDescriptor(int index) {
        this.Timeout        = LibUsbConstants.DEFAULT_TIMEOUT;

        // Packs the type into the high byte and the index into the low byte, and the masks below
        // split them again. For index 3, Index becomes 3 and Type becomes the CONFIGURATION code.
        int value           = ((int)UsbStandardDescriptorType.CONFIGURATION << 8) + index;

        this.Descriptor.Recipient  = (int)UsbRequestRecipient.Device;
        this.Descriptor.Type       = (value >> 8) & 0xFF;
        this.Descriptor.Index      = (value     ) & 0xFF;
        this.Descriptor.LangID     = 0;
      }
      /// <summary>
      /// Same packing as RequestConfigDescriptor but for a string descriptor; it also stores the
      /// language id, which the configuration form sets to 0.
      /// </summary>
      public void RequestStringDescriptor(int index, short langid) {
        this.Timeout        = LibUsbConstants.DEFAULT_TIMEOUT;

        int value           = ((int)UsbStandardDescriptorType.STRING << 8) + index;

        this.Descriptor.Recipient  = (int)UsbRequestRecipient.Device;
        this.Descriptor.Type       = (value >> 8) & 0xFF;
        this.Descriptor.Index      = (value)      & 0xFF;
        this.Descriptor.LangID     = langid;
      }
    }

    // IoCtrl...
    static private class LibUsbIoCtl {
      /// <summary>
      /// Parameters of the Windows CTL_CODE scheme: device type, required access and buffering
      /// method for each IOCTL below.
      /// </summary>
      private const uint FILE_ANY_ACCESS      = 0;

      private const uint FILE_DEVICE_UNKNOWN  = 0x00000022;

      private const uint METHOD_BUFFERED      = 0;
      private const uint METHOD_IN_DIRECT     = 1;
      private const uint METHOD_NEITHER       = 3;
      private const uint METHOD_OUT_DIRECT    = 2;

      // this value same as LIBUSB_IOCTL_BASE in libusb-win32
      private const int FUNCTION = 0x800;

      /// <summary>
      /// Builds an IOCTL code the way the Windows CTL_CODE macro does: device type in bits 16 and
      /// up, access in bits 14–15, function in bits 2–13, method in bits 0–1.
      /// </summary>
      private static uint CTL_CODE(uint DeviceType, uint Function, uint Method, uint Access) {
        return (((DeviceType) << 16) | ((Access) << 14 ) | ((Function) << 2 ) | (Method));
      }

      //<libusb>\driver\ioctl.h

      public static readonly uint ABORT_ENDPOINT            = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 15, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      /// <summary>
      /// All codes here use FILE_DEVICE_UNKNOWN and FILE_ANY_ACCESS and differ only in function
      /// offset and method. ABORT_ENDPOINT, for example, uses FUNCTION + 15.
      /// </summary>
      public static readonly uint CLAIM_INTERFACE           = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 21, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint CLEAR_FEATURE             = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 6,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint GET_CONFIGURATION         = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 2,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint GET_CUSTOM_REG_PROPERTY   = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 257,METHOD_BUFFERED,    FILE_ANY_ACCESS);
      /// <summary>
      /// Worked example: 0x22 &lt;&lt; 16 = 0x220000, (0x800 + 9) &lt;&lt; 2 = 0x2024, and the
      /// method is 0, so GET_DESCRIPTOR is 0x222024.
      /// </summary>
      public static readonly uint GET_DESCRIPTOR            = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 9,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint GET_INTERFACE             = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 4,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint GET_STATUS                = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 7,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint GET_VERSION               = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 18, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint GET_WIN_PROPERTY          = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 256,METHOD_BUFFERED,    FILE_ANY_ACCESS);
      /// <summary>
      /// Data transfers use direct methods: reads use METHOD_OUT_DIRECT so the driver writes into
      /// the caller's pinned buffer, and writes use METHOD_IN_DIRECT. For this read, (0x800 + 11)
      /// &lt;&lt; 2 = 0x202C, |2 gives 0x22202E.
      /// </summary>
      public static readonly uint INTERRUPT_OR_BULK_READ    = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 11, METHOD_OUT_DIRECT,  FILE_ANY_ACCESS);
      public static readonly uint INTERRUPT_OR_BULK_WRITE   = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 10, METHOD_IN_DIRECT,   FILE_ANY_ACCESS);
      public static readonly uint ISOCHRONOUS_READ          = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 20, METHOD_OUT_DIRECT,  FILE_ANY_ACCESS);
      public static readonly uint ISOCHRONOUS_WRITE         = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 19, METHOD_IN_DIRECT,   FILE_ANY_ACCESS);
      public static readonly uint RELEASE_INTERFACE         = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 22, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint RESET_DEVICE              = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 16, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint RESET_ENDPOINT            = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 14, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint SET_CONFIGURATION         = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 1,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint SET_CUSTOM_REG_PROPERTY   = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 258,METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint SET_DEBUG_LEVEL           = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 17, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint SET_DESCRIPTOR            = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 8,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint SET_FEATURE               = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 3,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint SET_INTERFACE             = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 5,  METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint VENDOR_READ               = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 13, METHOD_BUFFERED,    FILE_ANY_ACCESS);
      public static readonly uint VENDOR_WRITE              = CTL_CODE( FILE_DEVICE_UNKNOWN, FUNCTION + 12, METHOD_BUFFERED,    FILE_ANY_ACCESS);

    };

    /// <summary>
    /// Version block of five read-only ints (20 bytes, the largest in the union); ToString prints
    /// only the first four, separated by dots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private struct LibUsbVersion {
      public readonly int Major;
      public readonly int Minor;
      public readonly int Micro;
      public readonly int Nano;
      public readonly int BcdLibUsbDotNetKernelMod;
      public override string ToString() {
        return string.Format("{0}.{1}.{2}.{3}", Major, Minor, Micro, Nano);
      }
    }

    /// <summary>
    /// Enumerator for this driver: it gives the base enumerator the open flags, the device path
    /// pattern and the device limit, then wraps each opened handle pair in a LibUsbDevice.
    /// </summary>
    private class LibUsbDriver : Usb.Internal.BaseUsbDevice2<LibUsbDevice>.BaseEnumDriver {
      /// <summary>
      /// The {0:D4} placeholder formats a number as four digits (7 gives \\.\libusb0-0007), and
      /// MAX_DEVICES (128) is passed as the enumeration limit.
      /// </summary>
      public LibUsbDriver()
          : base(Usb.Internal.BaseUsbDevice<LibUsbDevice>.MelraVexHidDevice_FileAccess_ReadWriteOverlapped,
                 Usb.Internal.BaseUsbDevice<LibUsbDevice>.MelraVexHidDevice_FileShare,
                 MelraVex.Hardware.WinAPI.WinKernelAPI.NativeFileMode.OpenExisting,
                 "\\\\.\\libusb0-{0:D4}",
                 LibUsbConstants.MAX_DEVICES) { }

      /// <summary>
      /// Receives a plain handle and an overlapped handle. The device uses the first for
      /// synchronous control IOCTLs and the second for bulk and interrupt transfers.
      /// </summary>
      override protected IUsbDevice createUsbDevice(Microsoft.Win32.SafeHandles.SafeFileHandle handle,
                             Microsoft.Win32.SafeHandles.SafeFileHandle handleOverlapped) {
        return new LibUsbDevice(handle, handleOverlapped);
      }

      override public String Name {
        get { return "LibUsb"; }
      }

      /// <summary>
      /// Flags the features this class does not provide: isochronous endpoints, GetFrameNumber and
      /// GetUsbSpeed all throw NotSupportedException, and lock and unlock just return true.
      /// </summary>
      override public UsbDriverRestrictions DriverRestrictions {
        get { return UsbDriverRestrictions.IsoTransfer |
                     UsbDriverRestrictions.FrameNumber |
                     UsbDriverRestrictions.Locking |
                     UsbDriverRestrictions.UsbSpeed; }
      }
    }

    /// <summary>
    /// Single shared driver instance; every LibUsbDevice passes it to the base constructor.
    /// </summary>
    public static readonly UsbDriver Driver = new LibUsbDriver();

    /// <summary>
    /// Zero-length payload for vendor OUT requests that carry no data stage.
    /// </summary>
    private static readonly Byte[] emptyByteArray = new Byte[] { };

    /// <summary>
    /// Configuration node whose only driver-specific job is creating LibUsbInterface objects for
    /// its interface descriptors.
    /// </summary>
    private class LibUsbConfiguration : BaseUsbDevice2<LibUsbDevice>.BaseUsbConfiguration {
      public LibUsbConfiguration(LibUsbDevice OwnerDevice, int Index, UsbConfigurationDescriptorNode UsbConfigurationDescriptorNode)
          : base(OwnerDevice, Index, UsbConfigurationDescriptorNode) { }

      /// <summary>
      /// Passes the inherited ownerDevice down so interfaces and endpoints reach the same device
      /// handles.
      /// </summary>
      override protected BaseUsbInterface createInterfaceObj(IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] usbInterfaceDescriptorNodes) {
        return new LibUsbInterface(ownerDevice, parent, index, usbInterfaceDescriptorNodes);
      }

      /// <summary>
      /// Interface node: it selects and reads alternate settings through IOCTLs and creates
      /// alternate-setting objects that build the endpoints.
      /// </summary>
      private class LibUsbInterface : BaseUsbInterface {

        /// <summary>
        /// Sends SET_INTERFACE with this interface number and the requested alternate setting; the
        /// request has no output data, so the byte count is not checked.
        /// </summary>
        override protected void setAlternateSettingThrow(byte bAlternateSetting) {
          int nBytesReceived = 0;
          LibUsbRequest libUsbRequest = new LibUsbRequest();
          libUsbRequest.Timeout = ownerDevice.requestTimeOutValue_ms;
          libUsbRequest.Iface.ID = bInterfaceNumber;
          libUsbRequest.Iface.AlternateID = bAlternateSetting;
          LibUsbIOSyncThrow(ownerDevice.deviceHandle, LibUsbIoCtl.SET_INTERFACE, libUsbRequest, LibUsbRequest.Marshal_SizeOf, null, 0, out nBytesReceived);
        }

        public LibUsbInterface(LibUsbDevice OwnerDevice, IUsbConfiguration Parent, int Index, UsbInterfaceDescriptorNode[] UsbInterfaceDescriptorNodes)
            : base(OwnerDevice, Parent, Index, UsbInterfaceDescriptorNodes) { }

        override protected BaseUsbAlternateSetting createAltSettingObj(BaseUsbInterface parent, int index, UsbInterfaceDescriptorNode usbInterfaceDescriptorNode) {
          return new LibUsbInterfaceAlternateSetting(ownerDevice, parent, index, usbInterfaceDescriptorNode);
        }

        /// <summary>
        /// Asks the driver which alternate setting this interface currently uses.
        /// </summary>
        override protected byte getAlternateSettingThrow() {
          LibUsbRequest libUsbRequest = new LibUsbRequest();
          libUsbRequest.Timeout = ownerDevice.requestTimeOutValue_ms;
          libUsbRequest.Iface.ID = bInterfaceNumber;

          // One-byte output buffer; the result is read back from it after the IOCTL.
          Object outBuffer = (byte)0;
          int nBytesReceived;
          LibUsbIOSyncThrow(ownerDevice.deviceHandle, LibUsbIoCtl.GET_INTERFACE, libUsbRequest, LibUsbRequest.Marshal_SizeOf, outBuffer, 1, out nBytesReceived);
          // Anything other than exactly one returned byte is treated as a failed request.
          if (nBytesReceived != 1)
            throw new IncorrectNsException(new DeviceErrorDescriptor("LibUSB GET_INTERFACE operation incorrect result"));

          return (byte)outBuffer;
        }

        /// <summary>
        /// Alternate setting node: resets and aborts its endpoints by address and chooses an
        /// endpoint class for each transfer type and direction.
        /// </summary>
        private class LibUsbInterfaceAlternateSetting : BaseUsbAlternateSetting {
          public LibUsbInterfaceAlternateSetting(LibUsbDevice ownerDevice, IUsbInterface parent, int index, UsbInterfaceDescriptorNode usbInterfaceDescriptorNode)
              : base(ownerDevice, parent, index, usbInterfaceDescriptorNode) { }

          /// <summary>
          /// EpIndex indexes this setting's endpoint list; the endpoint address from its
          /// descriptor, including the direction bit, goes into the Endpoint block.
          /// </summary>
          override protected void resetPipeThrow(int EpIndex) {
            LibUsbRequest libUsbRequest = new LibUsbRequest();
            libUsbRequest.Endpoint.ID = usbAltSetEndpoints[EpIndex].usbEndpointDescriptor.bEndpointAddress;
            libUsbRequest.Timeout = ownerDevice.requestTimeOutValue_ms;
            int nBytesReceived;
            LibUsbIOSyncThrow(ownerDevice.deviceHandle, LibUsbIoCtl.RESET_ENDPOINT, libUsbRequest, LibUsbRequest.Marshal_SizeOf, null, 0, out nBytesReceived);
          }

          /// <summary>
          /// Same request as resetPipeThrow but with ABORT_ENDPOINT, which targets the endpoint at
          /// the given index.
          /// </summary>
          override protected void abortPipeThrow(int EpIndex) {
            LibUsbRequest libUsbRequest = new LibUsbRequest();
            libUsbRequest.Endpoint.ID = usbAltSetEndpoints[EpIndex].usbEndpointDescriptor.bEndpointAddress;
            libUsbRequest.Timeout = ownerDevice.requestTimeOutValue_ms;
            int nBytesReceived;
            LibUsbIOSyncThrow(ownerDevice.deviceHandle, LibUsbIoCtl.ABORT_ENDPOINT, libUsbRequest, LibUsbRequest.Marshal_SizeOf, null, 0, out nBytesReceived);
          }

          /// <summary>
          /// Bulk and interrupt endpoints of the same direction share one implementation below;
          /// only the interface they expose differs.
          /// </summary>
          override protected IUsbEndpointBulkOut createBulkOutEndpointObj(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
            return new LibUsbBulkOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
          }
          override protected IUsbEndpointBulkIn createBulkInEndpointObj(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
            return new LibUsbBulkInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
          }
          override protected IUsbEndpointInterruptOut createInterruptOutEndpointObj(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
            return new LibUsbInterruptOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
          }
          override protected IUsbEndpointInterruptIn createInterruptInEndpointObj(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
            return new LibUsbInterruptInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
          }
          override protected BaseUsbIsochronousOutEndpoint createIsochronousOutEndpointObj(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
            return new LibUsbIsochronousOutEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
          }
          override protected BaseUsbIsochronousInEndpoint createIsochronousInEndpointObj(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor) {
            return new LibUsbIsochronousInEndpoint(OwnerDevice, Parent, Index, UsbEndpointDescriptor);
          }

          /// <summary>
          /// Shared IN endpoint for bulk and interrupt. It issues an overlapped read and waits for
          /// it, so each call is blocking.
          /// </summary>
          private class LibUsbBulkOrInterruptInEndpoint : BaseUsbBulkOrInterruptInEndpoint {
            /// <summary>
            /// Created in activate and closed in deactivate. Reads rely on activate having run,
            /// because after deactivate the handle below is IntPtr.Zero.
            /// </summary>
            protected System.Threading.AutoResetEvent ep_wait_event;
            protected IntPtr ep_event_handle;
            public LibUsbBulkOrInterruptInEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }

            /// <summary>
            /// Creates the event before base.activate, so the wait handle exists by the time the
            /// base class considers the endpoint active.
            /// </summary>
            override protected void activate() {
              ep_wait_event = new System.Threading.AutoResetEvent(false);
              ep_event_handle = ep_wait_event.SafeWaitHandle.DangerousGetHandle();
              base.activate();
            }

            /// <summary>
            /// Clears the raw handle before closing the event, so the old, already closed handle is
            /// not left in the field.
            /// </summary>
            override protected void deactivate() {
              ep_event_handle = IntPtr.Zero;
              ep_wait_event.Close();
              ep_wait_event = null;
              base.deactivate();
            }

            /// <summary>
            /// Reads up to data.Count bytes into data starting at data.Offset and returns the byte
            /// count reported by the driver.
            /// </summary>
            override protected int readDataThrow(ArraySegment<byte> data) {
              LibUsbRequest libUsbRequest = new LibUsbRequest();
              libUsbRequest.Endpoint.ID = usbEndpointDescriptor.bEndpointAddress;

              // Each read gets a fresh overlapped structure tied to this endpoint's event, so
              // completion is signalled on that event.
              WinKernelAPI.SafeOverlapped overlapped = new WinKernelAPI.SafeOverlapped();
              overlapped.ClearAndSetEvent(this.ep_event_handle);

              // The array stays pinned until the finally block, after the wait below has finished,
              // so its address does not move while the driver writes to it.
              GCHandle gcHandle = GCHandle.Alloc(data.Array, GCHandleType.Pinned);
              try {
                IntPtr outBuffer = Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset);
                // Issue device I/O control...
                int nBytesReceived;
                // Returning false is not yet a failure: an overlapped call that has started
                // reports ERROR_IO_PENDING.
                if (!WinKernelAPI.DeviceIoControl(ownerDevice.deviceHandleOverlapped, LibUsbIoCtl.INTERRUPT_OR_BULK_READ, libUsbRequest, LibUsbRequest.Marshal_SizeOf, outBuffer, data.Count, out nBytesReceived, overlapped.GlobalOverlapped)) {
                  int nWinErrCode = Marshal.GetLastWin32Error();
                  // Any other error code means the request never started, so it is raised at once.
                  if (nWinErrCode != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING)
                    throw new UsbWin32ErrorNsException(nWinErrCode);
                  // The true argument blocks until the transfer completes, then fills
                  // nBytesReceived with the final count.
                  if (!WinKernelAPI.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, overlapped.GlobalOverlapped, out nBytesReceived, true))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }

                // When DeviceIoControl finishes at once, nBytesReceived already holds its count
                // and no wait is needed.
                return nBytesReceived;
              }
              finally {
                // Released in finally so a thrown Win32 error does not leave the array pinned.
                if(gcHandle.IsAllocated)
                  gcHandle.Free();
              }
            }
          }

          /// <summary>
          /// Shared OUT endpoint for bulk and interrupt, with the same event lifetime as the IN
          /// variant and a blocking overlapped write.
          /// </summary>
          private class LibUsbBulkOrInterruptOutEndpoint : BaseUsbBulkOrInterruptOutEndpoint {
            protected System.Threading.AutoResetEvent ep_wait_event;
            protected IntPtr ep_event_handle;
            public LibUsbBulkOrInterruptOutEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }

            override protected void activate() {
              ep_wait_event = new System.Threading.AutoResetEvent(false);
              ep_event_handle = ep_wait_event.SafeWaitHandle.DangerousGetHandle();
              base.activate();
            }

            override protected void deactivate() {
              ep_event_handle = IntPtr.Zero;
              ep_wait_event.Close();
              ep_wait_event = null;
              base.deactivate();
            }

            /// <summary>
            /// Sends data.Count bytes from data.Offset and returns the count that DeviceIoControl
            /// or GetOverlappedResult reports.
            /// </summary>
            override protected int writeDataThrow(ArraySegment<byte> data) {
              LibUsbRequest libUsbRequest = new LibUsbRequest();
              libUsbRequest.Endpoint.ID = usbEndpointDescriptor.bEndpointAddress;

              WinKernelAPI.SafeOverlapped overlapped = new WinKernelAPI.SafeOverlapped();
              overlapped.ClearAndSetEvent(this.ep_event_handle);

              int nBytesReceived;
              // A zero-length write sends IntPtr.Zero with length 0 and needs no pinning, so no
              // element address is taken from an empty segment.
              if (data.Count == 0) {
                if (!WinKernelAPI.DeviceIoControl(ownerDevice.deviceHandleOverlapped, LibUsbIoCtl.INTERRUPT_OR_BULK_WRITE, libUsbRequest, LibUsbRequest.Marshal_SizeOf, IntPtr.Zero, 0, out nBytesReceived, overlapped.GlobalOverlapped)) {
                  int nWinErrCode = Marshal.GetLastWin32Error();
                  if (nWinErrCode != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING)
                    throw new UsbWin32ErrorNsException(nWinErrCode);
                  if (!WinKernelAPI.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, overlapped.GlobalOverlapped, out nBytesReceived, true))
                    UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                }
              }
              else {
                // Non-empty writes pin the array for the whole call, including the wait for
                // completion, as in readDataThrow.
                GCHandle gcHandle = GCHandle.Alloc(data.Array, GCHandleType.Pinned);
                try {
                  IntPtr inBuffer = Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset);

                  // Issue device I/O control...
                  if (!WinKernelAPI.DeviceIoControl(ownerDevice.deviceHandleOverlapped, LibUsbIoCtl.INTERRUPT_OR_BULK_WRITE, libUsbRequest, LibUsbRequest.Marshal_SizeOf, Marshal.UnsafeAddrOfPinnedArrayElement(data.Array, data.Offset), data.Count, out nBytesReceived, overlapped.GlobalOverlapped)) {
                    int nWinErrCode = Marshal.GetLastWin32Error();
                    if (nWinErrCode != UsbCommon.Win32ErrorCode.ERROR_IO_PENDING)
                      throw new UsbWin32ErrorNsException(nWinErrCode);
                    if (!WinKernelAPI.GetOverlappedResult(ownerDevice.deviceHandleOverlapped, overlapped.GlobalOverlapped, out nBytesReceived, true))
                      UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
                  }
                }
                finally {
                  if (gcHandle.IsAllocated)
                    gcHandle.Free();
                }
              }

              // Both branches set nBytesReceived, either from an immediate completion or from
              // GetOverlappedResult.
              return nBytesReceived;
            }
          }

          /// <summary>
          /// The four classes below only tag the shared bulk or interrupt implementation with the
          /// endpoint interface the framework expects.
          /// </summary>
          private class LibUsbBulkOutEndpoint : LibUsbBulkOrInterruptOutEndpoint, IUsbEndpointBulkOut {
            public LibUsbBulkOutEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
          }
          private class LibUsbBulkInEndpoint : LibUsbBulkOrInterruptInEndpoint, IUsbEndpointBulkIn {
            public LibUsbBulkInEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
          }
          private class LibUsbInterruptOutEndpoint : LibUsbBulkOrInterruptOutEndpoint, IUsbEndpointInterruptOut {
            public LibUsbInterruptOutEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
          }
          private class LibUsbInterruptInEndpoint : LibUsbBulkOrInterruptInEndpoint, IUsbEndpointInterruptIn {
            public LibUsbInterruptInEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
          }
          /// <summary>
          /// Isochronous IN is not provided: starting, reading and stopping the stream all throw
          /// NotSupportedException, in line with the IsoTransfer restriction.
          /// </summary>
          private class LibUsbIsochronousInEndpoint : BaseUsbIsochronousInEndpoint {
            public LibUsbIsochronousInEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
            override protected void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue) {
              throw new System.NotSupportedException();
            }
            override protected void readDataStreamThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty) {
              throw new System.NotSupportedException();
            }
            override protected void stopDataStream() {
              throw new System.NotSupportedException();
            }
          }
          /// <summary>
          /// Isochronous OUT likewise throws NotSupportedException for start, write and stop.
          /// </summary>
          private class LibUsbIsochronousOutEndpoint : BaseUsbIsochronousOutEndpoint {
            public LibUsbIsochronousOutEndpoint(LibUsbDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor)
                : base(OwnerDevice, Parent, Index, UsbEndpointDescriptor) { }
            override protected void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue) {
              throw new System.NotSupportedException();
            }
            override protected void writeDataStreamThrow(Array DataBuffer, int DataBufferOffset) {
              throw new System.NotSupportedException();
            }
            override protected void stopDataStream() {
              throw new System.NotSupportedException();
            }
          }
        }
      }
    }

    /// <summary>
    /// Bit fields of a USB bmRequestType byte: bit 7 is the direction, bits 5–6 the request type,
    /// bits 0–1 the recipient. Values that are 0 act as defaults rather than separate bits.
    /// </summary>
    [Flags]
    private enum UsbRequestType : byte {
      EndpointIn  = 0x80,
      EndpointOut = 0x00,
      RecipDevice = 0x00,
      RecipEndpoint = 0x02,
      RecipInterface = 0x01,
      RecipOther = 0x03,
      TypeClass = 0x20,
      TypeReserved = 0x60,
      TypeStandard = 0x00,
      TypeVendor = 0x40,
    }

    /// <summary>
    /// Vendor control request block of five ints (20 bytes); it fills the whole union slot after
    /// the timeout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    private	struct Vendor {
      public	int Type;
      public	int Recipient;
      public	int Request;
      public	int ID; //wValue
      public	int Index; //wIndex
    }

    /// <summary>
    /// The device descriptor is read in the base-constructor argument, before this instance exists,
    /// which is why a static helper taking the handle is used.
    /// </summary>
    private LibUsbDevice(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle, Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandleOverlapped)
        : base(deviceHandle, deviceHandleOverlapped, Driver, getDeviceDescriptorThrowS(deviceHandle)) { }

    /// <summary>
    /// Lets the base class change the timeout that later requests copy from requestTimeOutValue_ms.
    /// </summary>
    override protected int requestTimeOut {
      get { return requestTimeOutValue_ms; }
      set { requestTimeOutValue_ms = value; }
    }

    /// <summary>
    /// Asks for exactly buffer.Length bytes; libUsbGetDescriptorThrow throws if the driver returns
    /// fewer, so the buffer must match the descriptor length being read.
    /// </summary>
    override protected void getConfigurationDescriptorThrow(byte descriptorIndex, byte[] buffer) {
      libUsbGetDescriptorThrow(deviceHandle, UsbStandardDescriptorType.CONFIGURATION, descriptorIndex, 0, 0, buffer, buffer.Length);
    }

    override protected UsbDeviceDescriptor getDeviceDescriptorThrow() {
      return getDeviceDescriptorThrowS(deviceHandle);
    }

    /// <summary>
    /// Reads the standard device descriptor (index 0, language 0) straight into the descriptor
    /// object, with its marshalled size as the required length.
    /// </summary>
    private static UsbDeviceDescriptor getDeviceDescriptorThrowS(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle) {
      UsbDeviceDescriptor descriptor = new UsbDeviceDescriptor();
      libUsbGetDescriptorThrow(deviceHandle, UsbStandardDescriptorType.DEVICE, 0, 0, 0, descriptor, UsbDeviceDescriptor.Marshal_SizeOf);

      return descriptor;
    }

    /// <summary>
    /// The language id is passed as its 16-bit value; count is both the requested length and the
    /// exact length required back.
    /// </summary>
    private static void getStringDescriptorThrowS(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle, byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count) {
      libUsbGetDescriptorThrow(deviceHandle, UsbStandardDescriptorType.STRING, descriptorIndex, (ushort)languageId, 0, buffer, count);
    }

    override protected void getStringDescriptorThrow(byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count) {
      getStringDescriptorThrowS(deviceHandle, descriptorIndex, languageId, buffer, count);
    }

    /// <summary>
    /// Frame number and bus speed are not available here and throw, matching the FrameNumber and
    /// UsbSpeed restrictions.
    /// </summary>
    override protected uint getFrameNumberThrow() { throw new NotSupportedException(); }
    override protected UsbSpeed getUsbSpeedThrow() { throw new NotSupportedException(); }

    /// <summary>
    /// Vendor IN request. With a zero offset the caller's array is used directly and its first
    /// buffer.Count bytes are the target.
    /// </summary>
    override protected void vendorDeviceRequestInThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes) {
      // Otherwise a temporary array of buffer.Count bytes receives the data, and only the nBytes
      // actually returned are copied into the segment.
      if (buffer.Offset == 0)
        libUsbVendorControlTransfer(false, bRequest, wValue, wIndex, buffer.Array, buffer.Count, out nBytes);
      else {
        // LibUsb doesn't have offset buffer overload
        var buff = new byte[buffer.Count];
        libUsbVendorControlTransfer(false, bRequest, wValue, wIndex, buff, buffer.Count, out nBytes);
        // Copies nBytes, not buffer.Count, so a short reply leaves the rest of the caller's
        // segment untouched.
        Array.Copy(buff, 0, buffer.Array, buffer.Offset, nBytes);
      }
    }

    /// <summary>
    /// Vendor OUT request with data. A nonzero offset is first copied into a zero-based array
    /// because the transfer helper reads from index 0.
    /// </summary>
    override protected void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes) {
      if (buffer.Offset == 0)
        libUsbVendorControlTransfer(true, bRequest, wValue, wIndex, buffer.Array, buffer.Count, out nBytes);
      else {
        // LibUsb doesn't have offset buffer overload
        var buff = new byte[buffer.Count];
        // For an Offset 5 and Count 3 segment, bytes 5..7 become buff[0..2].
        Array.Copy(buffer.Array, buffer.Offset, buff, 0, buffer.Count);
        libUsbVendorControlTransfer(true, bRequest, wValue, wIndex, buff, buffer.Count, out nBytes);
      }
    }

    /// <summary>
    /// Vendor OUT request without a data stage: it sends the empty array with length 0.
    /// </summary>
    override protected void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex) {
      int nBytes;
      libUsbVendorControlTransfer(true, bRequest, wValue, wIndex, emptyByteArray, 0, out nBytes);

      // After the header adjustment in libUsbVendorControlTransfer, anything other than zero
      // payload bytes is treated as an error.
      if (nBytes != 0)
        throw new Exception();
    }


    /// <summary>
    /// Factory hook the base class calls for each configuration descriptor; it ties each
    /// configuration to this device.
    /// </summary>
    override protected BaseUsbConfiguration createConfigurationObj(int index, UsbConfigurationDescriptorNode usbConfigurationDescriptorNode) {
      return new LibUsbConfiguration(this, index, usbConfigurationDescriptorNode);
    }

    /// <summary>
    /// Locking has no driver operation here; both calls just report success.
    /// </summary>
    override protected bool deviceLockThrow() { return true; }
    override protected bool deviceUnlock() { return true; }

    /// <summary>
    /// Reads the active configuration value as a single byte through GET_CONFIGURATION.
    /// </summary>
    override protected byte getConfigurationThrow() {
      LibUsbRequest libUsbRequest = new LibUsbRequest();
      libUsbRequest.Timeout = requestTimeOutValue_ms;

      Object outBuffer = (byte)0;
      int nBytesReceived;
      LibUsbIOSyncThrow(deviceHandle, LibUsbIoCtl.GET_CONFIGURATION, libUsbRequest, LibUsbRequest.Marshal_SizeOf, outBuffer, 1, out nBytesReceived);
      // Exactly one byte must come back; any other count becomes an IncorrectNsException.
      if (nBytesReceived != 1)
        throw new IncorrectNsException(new DeviceErrorDescriptor("LibUSB GET_CONFIGURATION operation incorrect result"));

      return (byte)outBuffer;
    }

    /// <summary>
    /// Sends SET_CONFIGURATION with the value in the Config block; the request has no output data.
    /// </summary>
    override protected void setConfigurationThrow(byte bConfigurationValue) {
      int nBytesReceived = 0;
      LibUsbRequest libUsbRequest = new LibUsbRequest();
      libUsbRequest.Timeout = requestTimeOutValue_ms;
      libUsbRequest.Config.ID = bConfigurationValue;
      LibUsbIOSyncThrow(deviceHandle, LibUsbIoCtl.SET_CONFIGURATION, libUsbRequest, LibUsbRequest.Marshal_SizeOf, null, 0, out nBytesReceived);
    }

    /// <summary>
    /// Blocking IOCTL on the non-overlapped handle, because the overlapped argument is IntPtr.Zero.
    /// A false return is turned into a USB device exception, and ret receives the output byte
    /// count.
    /// </summary>
    private static void LibUsbIOSyncThrow(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle, UInt32 code, Object inBuffer, Int32 inSize, Object outBuffer, Int32 outSize, out Int32 ret) {
      // Issue device I/O control...
      if (!WinKernelAPI.DeviceIoControl(deviceHandle, code, inBuffer, inSize, outBuffer, outSize, out ret, IntPtr.Zero))
        UsbCommon.GetLastWin32ErrorAndThrowUsbDeviceErrorException();
    }

    /// <summary>
    /// Shared by the device, configuration and string descriptor reads. The request keeps the
    /// default 1000 ms timeout, and the reply must fill bufferLength exactly.
    /// </summary>
    private static void libUsbGetDescriptorThrow(Microsoft.Win32.SafeHandles.SafeFileHandle deviceHandle, UsbStandardDescriptorType descriptorType, byte index, ushort languageID, byte recipient, Object buffer, int bufferLength) {
      int nBytesReceived;
      LibUsbRequest libUsbRequest = new LibUsbRequest();
      libUsbRequest.Descriptor.Index = index;
      libUsbRequest.Descriptor.LangID = languageID;
      libUsbRequest.Descriptor.Recipient = recipient;
      libUsbRequest.Descriptor.Type = (byte)descriptorType;
      LibUsbIOSyncThrow(deviceHandle, LibUsbIoCtl.GET_DESCRIPTOR, libUsbRequest, LibUsbRequest.Marshal_SizeOf, buffer, bufferLength, out nBytesReceived);
      // A short or long reply is rejected, so a caller asking for 9 bytes gets an exception unless
      // exactly 9 arrive.
      if (nBytesReceived != bufferLength)
        throw new IncorrectNsException(new DeviceErrorDescriptor("LibUSB GET_DESCRIPTOR operation incorrect result"));

    }

    /// <summary>
    /// Sends a vendor control request to the device. An OUT payload travels in the input buffer
    /// after the 24-byte request record, while an IN reply arrives in buffer. lengthTransferred is
    /// reduced to payload bytes.
    /// </summary>
    private void libUsbVendorControlTransfer(bool isOutTransfer, byte bRequest, ushort wValue, ushort wIndex, object buffer, int bufferLength, out int lengthTransferred) {
      // Set defaults...
      lengthTransferred = 0;
      LibUsbRequest libUsbRequest = new LibUsbRequest();
      libUsbRequest.Timeout = requestTimeOutValue_ms;
      // The Type and Recipient values are fixed here, and the caller's bRequest, wValue and wIndex
      // fill the rest of the Vendor block.
      libUsbRequest.Vendor.Type = 2;
      libUsbRequest.Vendor.Recipient = 0;
      libUsbRequest.Vendor.Request = bRequest;
      libUsbRequest.Vendor.ID = wValue; // wValue
      libUsbRequest.Vendor.Index = wIndex; // wIndex
      UInt32 ioControlCode = isOutTransfer ? LibUsbIoCtl.VENDOR_WRITE : LibUsbIoCtl.VENDOR_READ;
      byte[] outBytes;
      // For OUT, the input is the request record followed by the payload. With a 10-byte payload,
      // outBytes is 24 + 10 = 34 bytes.
      if (isOutTransfer) {  // Extend out buffer because need to send request structure first
        outBytes = new byte[LibUsbRequest.Marshal_SizeOf + bufferLength];
        libUsbRequest.Bytes.CopyTo(outBytes, 0);
        var srcGC = System.Runtime.InteropServices.GCHandle.Alloc(buffer, System.Runtime.InteropServices.GCHandleType.Pinned);
        // Copies the payload from the pinned buffer to the position just after the request record;
        // with bufferLength 0 nothing is copied.
        System.Runtime.InteropServices.Marshal.Copy(srcGC.AddrOfPinnedObject(), outBytes, LibUsbRequest.Marshal_SizeOf, bufferLength);
        srcGC.Free();
        // The payload now travels in the input, so the IOCTL gets no output buffer.
        buffer = null;
        bufferLength = 0;
      }
      else
        outBytes = libUsbRequest.Bytes;

      // For IN, buffer receives up to bufferLength reply bytes and lengthTransferred is the
      // driver's output count.
      LibUsbIOSyncThrow(deviceHandle, ioControlCode, outBytes, outBytes.Length, buffer, bufferLength, out lengthTransferred);
      // Removes the header from the OUT count: a reported 34 for a 10-byte payload becomes 10.
      if (isOutTransfer)
        lengthTransferred = lengthTransferred - LibUsbRequest.Marshal_SizeOf;
    }

  }
}
