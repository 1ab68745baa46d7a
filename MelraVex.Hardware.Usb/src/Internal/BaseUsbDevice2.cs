/*
 * Implements the driver-independent part of a USB device: public calls check disposal, driver
 * restrictions and transfer sizes, then pass to abstract back-end operations. The tree of
 * configurations, interfaces, alternate settings and endpoints is built lazily from raw
 * configuration descriptors and kept in step with the device through validity flags. Selecting a
 * configuration or alternate setting, or reading the current one from the device, invalidates the
 * replaced branch and validates the new one from the top down, which activates or deactivates
 * endpoints and stops isochronous streams. Endpoint transfers are counted while they run, and
 * isochronous streams are counted per device so that a driver restriction can allow only one at a
 * time. Nested driver bases open devices by path as files, twice each (plain and overlapped),
 * skipping any that fail; the paths come either from a numbered name pattern or from a SetupDi
 * interface enumeration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.WinAPI;

namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// Общая часть всех USB драйверов: реализация <see cref="IUsbDevice"/> и дерева
    /// конфигурация - интерфейс - настройка - точка доступа поверх операций конкретного драйвера.
    /// </summary>
    /// <remarks>
    /// The tree is read from the device on first use and stays for the device's life. An element
    /// is valid while it belongs to the current selection: the current configuration, its
    /// interfaces, their current alternate settings and the endpoints of those; selecting another
    /// configuration or alternate setting invalidates (and deactivates) the replaced part.
    /// </remarks>
    internal abstract class BaseUsbDevice2<TDevice> : IUsbDevice
        where TDevice : BaseUsbDevice2<TDevice>
    {
        /// <summary>
        /// Access and share masks for opening a device for both reading and writing while still
        /// letting other handles read and write it.
        /// </summary>
        public static readonly WinKernelAPI.NativeFileAccess MelraVexHidDevice_FileAccess_ReadWriteOverlapped =
            WinKernelAPI.NativeFileAccess.GENERIC_READ | WinKernelAPI.NativeFileAccess.GENERIC_WRITE;
        public static readonly WinKernelAPI.NativeFileShare MelraVexHidDevice_FileShare =
            WinKernelAPI.NativeFileShare.FILE_SHARE_READ | WinKernelAPI.NativeFileShare.FILE_SHARE_WRITE;

        /// <summary>
        /// Largest byte count accepted for one request or transfer; 65535 is the largest value a
        /// 16-bit length can hold, so a segment of 65536 bytes is rejected before it reaches the
        /// back end.
        /// </summary>
        private const int maxTransferSize = 65535;

        private readonly UsbDriver driver;
        private readonly UsbDeviceDescriptor deviceDescriptor;
        /// <summary>
        /// Built once by configsList; stays null until the first read, and stays null after a
        /// failed read, so the next access retries.
        /// </summary>
        private List<BaseUsbConfiguration> configs;
        /// <summary>
        /// Read-only view over configs, cached by Configurations so every call returns the same
        /// collection.
        /// </summary>
        private ReadOnlyCollection<IUsbConfiguration> configurations;
        /// <summary>
        /// Index of the configuration whose branch is currently valid, -1 for none; only
        /// selectConfiguration changes it.
        /// </summary>
        private int currentConfigIndex = -1;
        /// <summary>
        /// Number of started isochronous streams over all endpoints of this device;
        /// StreamStartThrow raises it and StreamStop lowers it, which lets the IsoTransferMultiple
        /// restriction refuse a second stream.
        /// </summary>
        private int isoStreamsCount;
        /// <summary>
        /// Mirrors only successful Lock and Unlock results; a failed call leaves it as it was.
        /// </summary>
        private bool isLocked;
        /// <summary>
        /// Set once Dispose has run; most device entry points check it through throwIsDisposed,
        /// while Driver, Restrictions, DeviceDescriptor and IsLocked do not.
        /// </summary>
        private bool isDisposed;

        protected BaseUsbDevice2(UsbDriver driver, UsbDeviceDescriptor usbDeviceDescriptor)
        {
            // Both arguments are required; the descriptor later supplies bNumConfigurations for
            // building the tree.
            if (driver == null || usbDeviceDescriptor == null) throw new ArgumentNullException();
            this.driver = driver;
            deviceDescriptor = usbDeviceDescriptor;
        }

        #region Операции драйвера

        /// <summary>
        /// Back-end operations of a concrete driver; the public members below do the disposal,
        /// restriction and size checks first and then call these, so the back ends need not repeat
        /// them.
        /// </summary>
        protected abstract int requestTimeOut { get; set; }
        protected abstract UsbDeviceDescriptor getDeviceDescriptorThrow();
        /// <summary>Fills the whole buffer; a reply of another length is an error.</summary>
        protected abstract void getConfigurationDescriptorThrow(byte descriptorIndex, byte[] buffer);
        /// <summary>Reads exactly count bytes of the string descriptor.</summary>
        protected abstract void getStringDescriptorThrow(byte descriptorIndex, UsbLanguageId languageId, byte[] buffer, int count);
        protected abstract uint getFrameNumberThrow();
        protected abstract UsbSpeed getUsbSpeedThrow();
        protected abstract void vendorDeviceRequestInThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes);
        protected abstract void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes);
        protected abstract void vendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex);
        /// <summary>
        /// Both return true on success, and only then do Lock and Unlock change isLocked.
        /// </summary>
        protected abstract bool deviceLockThrow();
        protected abstract bool deviceUnlock();
        /// <summary>bConfigurationValue of the current configuration, 0 when unconfigured.</summary>
        protected abstract byte getConfigurationThrow();
        protected abstract void setConfigurationThrow(byte bConfigurationValue);
        /// <summary>
        /// Builds one configuration branch; its constructor creates the interfaces, alternate
        /// settings and endpoints beneath it through further factory methods.
        /// </summary>
        protected abstract BaseUsbConfiguration createConfigurationObj(int index, UsbConfigurationDescriptorNode usbConfigurationDescriptorNode);

        /// <summary>
        /// Hook for releasing back-end resources; Dispose calls it once, after isDisposed is set,
        /// even when invalidating the tree throws.
        /// </summary>
        protected virtual void dispose()
        {
        }

        #endregion

        /// <summary>
        /// Protected so that the nested element classes can check their owner through ownerDevice.
        /// </summary>
        protected void throwIsDisposed()
        {
            if (isDisposed) throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// Throws when the driver's restriction flags share any bit with restriction; a message,
        /// when given, goes into the exception's error descriptor.
        /// </summary>
        private void throwIfRestricted(UsbDriverRestrictions restriction, string message = null)
        {
            if ((driver.DriverRestrictions & restriction) != 0)
                throw message == null ? new OperationNotSupportedNsException() : new OperationNotSupportedNsException(new DeviceErrorDescriptor(message));
        }

        /// <summary>
        /// The configurations, read from the device on first use (the back-ends' handles are set
        /// only after this constructor).
        /// </summary>
        protected List<BaseUsbConfiguration> configsList
        {
            get
            {
                // Lazy build: the loop reads and parses every configuration descriptor before the
                // field is set, so a failure midway leaves configs null and the next access starts
                // over; with bNumConfigurations 0 the list is empty.
                if (configs == null)
                {
                    var list = new List<BaseUsbConfiguration>();
                    // Index i is both the descriptor index asked of the device and the element
                    // index of the created branch.
                    for (int i = 0; i < deviceDescriptor.bNumConfigurations; i++)
                        list.Add(createConfigurationObj(i, UsbConfigurationDescriptorNode.Parse(GetConfigurationDescriptorRaw((byte)i))));
                    configs = list;
                }
                return configs;
            }
        }

        public UsbDriver Driver
        {
            get { return driver; }
        }

        [Obsolete("Необходимо использовать Driver.DriverRestrictions!!!")]
        public UsbDriverRestrictions Restrictions
        {
            get { return driver.DriverRestrictions; }
        }

        public UsbDeviceDescriptor DeviceDescriptor
        {
            get { return deviceDescriptor; }
        }

        public uint GetFrameNumber()
        {
            throwIsDisposed();
            // Both the frame-number query and the speed query fail with
            // OperationNotSupportedNsException when the driver lists the matching restriction.
            throwIfRestricted(UsbDriverRestrictions.FrameNumber);
            return getFrameNumberThrow();
        }

        public UsbSpeed GetUsbSpeed()
        {
            throwIsDisposed();
            throwIfRestricted(UsbDriverRestrictions.UsbSpeed);
            return getUsbSpeedThrow();
        }

        public UsbDeviceDescriptor GetDeviceDescriptor()
        {
            throwIsDisposed();
            // Asks the back end on each call, whereas DeviceDescriptor returns the descriptor
            // given to the constructor.
            return getDeviceDescriptorThrow();
        }

        /// <summary>
        /// Reads the 9-byte header, then exactly wTotalLength bytes.
        /// </summary>
        public byte[] GetConfigurationDescriptorRaw(byte descriptorIndex)
        {
            throwIsDisposed();
            // Reads only the fixed-size header first to learn wTotalLength, because the back end
            // treats a reply whose length differs from the buffer as an error.
            var header = new byte[UsbDescriptorLength.CONFIGURATION];
            getConfigurationDescriptorThrow(descriptorIndex, header);
            // wTotalLength is little-endian in bytes 2 and 3: for 0x20 and 0x00 it is 32, so the
            // second read asks for 32 bytes.
            int totalLength = header[2] | header[3] << 8;
            // A wrong descriptor type, or a total shorter than the header itself, is rejected
            // before any larger buffer is allocated.
            if (header[1] != (byte)UsbStandardDescriptorType.CONFIGURATION || totalLength < UsbDescriptorLength.CONFIGURATION)
                throw new IncorrectNsException(new DeviceErrorDescriptor("USB configuration descriptor header is incorrect"));
            var buffer = new byte[totalLength];
            // The second read returns the whole descriptor with its header, which is the form
            // UsbConfigurationDescriptorNode.Parse receives in configsList.
            getConfigurationDescriptorThrow(descriptorIndex, buffer);
            return buffer;
        }

        /// <summary>
        /// Reads the 2-byte header (bLength, bDescriptorType = STRING), then the whole descriptor.
        /// </summary>
        private byte[] getStringDescriptorRaw(byte descriptorIndex, UsbLanguageId languageId)
        {
            throwIsDisposed();
            // bLength in byte 0 gives the full size of the descriptor, so only two bytes are read
            // first.
            var header = new byte[2];
            getStringDescriptorThrow(descriptorIndex, languageId, header, 2);
            // A bLength below 2 could not even hold this header, and a mismatched type means the
            // device answered with some other descriptor.
            if (header[0] < 2 || header[1] != (byte)UsbStandardDescriptorType.STRING)
                throw new IncorrectNsException(new DeviceErrorDescriptor("USB string descriptor header is incorrect"));
            // The full read is bLength bytes long: for example, bLength 10 reads the 2-byte header
            // and 8 payload bytes.
            var buffer = new byte[header[0]];
            getStringDescriptorThrow(descriptorIndex, languageId, buffer, buffer.Length);
            return buffer;
        }

        public UsbLanguageId[] GetStringDescriptorLanguageIdList()
        {
            // String descriptor 0 with language 0 holds the supported language IDs after its
            // 2-byte header, each as a little-endian 16-bit value.
            byte[] raw = getStringDescriptorRaw(0, 0);
            // Integer division drops an odd payload byte: bLength 7 gives (7 - 2) / 2 = 2 IDs.
            var ids = new UsbLanguageId[(raw.Length - 2) / 2];
            for (int i = 0; i < ids.Length; i++)
                ids[i] = (UsbLanguageId)(raw[2 + 2 * i] | raw[3 + 2 * i] << 8);
            return ids;
        }

        public string GetStringDescriptor(byte descriptorIndex, UsbLanguageId languageId = UsbLanguageId.EnglishUnitedStates)
        {
            byte[] raw = getStringDescriptorRaw(descriptorIndex, languageId);
            // The text after the header is UTF-16LE; masking with ~1 drops a trailing odd byte, so
            // bLength 9 decodes 6 bytes as 3 characters.
            return Encoding.Unicode.GetString(raw, 2, (raw.Length - 2) & ~1);
        }

        public int RequestTimeOut
        {
            get
            {
                throwIsDisposed();
                // Both reading and setting the timeout are refused when the driver lists
                // DefaultEndpointRequestTimeOut as restricted.
                throwIfRestricted(UsbDriverRestrictions.DefaultEndpointRequestTimeOut);
                return requestTimeOut;
            }
            set
            {
                throwIsDisposed();
                throwIfRestricted(UsbDriverRestrictions.DefaultEndpointRequestTimeOut);
                requestTimeOut = value;
            }
        }

        private static void checkTransferSize(ArraySegment<byte> buffer)
        {
            // Only the upper bound is checked here; endpoint transfers add a null-array check
            // before calling this.
            if (buffer.Count > maxTransferSize)
                throw new ParametersErrorNsException(new DeviceErrorDescriptor(UsbDeviceExceptionStrings.TransferSizeBiggerThan65535));
        }

        public void VendorDeviceRequestInThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            throwIsDisposed();
            // The size check runs before the back end, so an oversized segment never reaches the
            // device.
            checkTransferSize(buffer);
            vendorDeviceRequestInThrow(bRequest, wValue, wIndex, buffer, out nBytes);
        }

        public void VendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex)
        {
            throwIsDisposed();
            // A data-less OUT request has no buffer to size-check.
            vendorDeviceRequestOutThrow(bRequest, wValue, wIndex);
        }

        public void VendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer)
        {
            int nBytes;
            // Wraps the counting overload and turns a short write into
            // DeviceInterfaceErrorNsException; for example, 10 bytes given but 8 sent throws.
            VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer, out nBytes);
            if (nBytes != buffer.Count)
                throw new DeviceInterfaceErrorNsException();
        }

        public void VendorDeviceRequestOutThrow(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes)
        {
            throwIsDisposed();
            checkTransferSize(buffer);
            vendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer, out nBytes);
        }

        public bool Lock()
        {
            throwIsDisposed();
            bool locked = deviceLockThrow();
            // isLocked follows only success, so a refused lock keeps the previous state.
            if (locked) isLocked = true;
            return locked;
        }

        public bool Unlock()
        {
            throwIsDisposed();
            bool unlocked = deviceUnlock();
            // Same rule for unlocking: a false result leaves isLocked set.
            if (unlocked) isLocked = false;
            return unlocked;
        }

        public bool IsLocked
        {
            get { return isLocked; }
        }

        public ReadOnlyCollection<IUsbConfiguration> Configurations
        {
            get
            {
                throwIsDisposed();
                // The wrapper is made once; building it goes through configsList and so triggers
                // the descriptor reads if they have not happened yet.
                if (configurations == null)
                    configurations = configsList.ConvertAll(c => (IUsbConfiguration)c).AsReadOnly();
                return configurations;
            }
        }

        /// <summary>
        /// Asks the device; -1 when it is unconfigured.
        /// </summary>
        public int CurrentConfigurationIndex
        {
            get
            {
                throwIsDisposed();
                // Taking configsList first makes sure configs is built before selectConfiguration
                // indexes it.
                var list = configsList;
                // The device reports a bConfigurationValue, not an index, so it is matched against
                // the descriptors: if the device says 2 and the descriptors hold values 1 and 2,
                // the index is 1.
                byte value = getConfigurationThrow();
                int index = value == 0 ? -1 : list.FindIndex(c => c.usbConfigurationDescriptor.bConfigurationValue == value);
                // A nonzero value that no descriptor carries is a device error, not the
                // unconfigured state.
                if (value != 0 && index < 0)
                    throw new IncorrectNsException(new DeviceErrorDescriptor("USB device reports an unknown configuration"));
                // Brings the tree in line with the device without resetting it: with replace
                // false, an unchanged index keeps its branch and alternate settings as they are.
                selectConfiguration(index, false);
                return index;
            }
        }

        public IUsbConfiguration CurrentConfiguration
        {
            get
            {
                // Goes through CurrentConfigurationIndex, so every read asks the device and
                // resynchronises the tree.
                int index = CurrentConfigurationIndex;
                return index < 0 ? null : configsList[index];
            }
        }

        public void SetConfigurationThrow(int index)
        {
            throwIsDisposed();
            // -1 is allowed and means unconfigured; the range is checked before the restriction,
            // so a bad index reports ArgumentOutOfRangeException.
            if (index < -1 || index >= configsList.Count) throw new ArgumentOutOfRangeException(nameof(index));
            throwIfRestricted(UsbDriverRestrictions.ConfigurationSelection, UsbDeviceExceptionStrings.ConfigurationError);
            // -1 maps to bConfigurationValue 0; any other index sends the chosen descriptor's
            // value.
            setConfigurationThrow(index < 0 ? (byte)0 : configsList[index].usbConfigurationDescriptor.bConfigurationValue);
            // replace true rebuilds the selection even for the same index: the branch is
            // invalidated and validated again, so its interfaces return to alternate setting 0 and
            // their endpoints are deactivated and then reactivated.
            selectConfiguration(index, true);
        }

        public void UnconfigureThrow()
        {
            SetConfigurationThrow(-1);
        }

        /// <summary>
        /// Makes configuration 'index' (or none, -1) the valid part of the tree; alternate setting
        /// 0 of each interface becomes current, as after SET_CONFIGURATION.
        /// </summary>
        private void selectConfiguration(int index, bool replace)
        {
            // Acts only on a different index or an explicit replace; otherwise the current branch
            // stays untouched.
            if (index == currentConfigIndex && !replace) return;
            // The old branch is invalidated before the new one is validated, so the old
            // configuration's endpoints are deactivated first; configs is used directly because
            // every caller has already built it or has nothing selected.
            if (currentConfigIndex >= 0) configs[currentConfigIndex].SetValid(false);
            currentConfigIndex = index;
            // Validating a configuration cascades: its interfaces select alternate setting 0, and
            // that setting activates its endpoints.
            if (index >= 0) configs[index].SetValid(true);
        }

        public void Dispose()
        {
            // A second call does nothing.
            if (isDisposed) return;
            try
            {
                // Invalidates the whole tree, which deactivates every active endpoint and stops
                // isochronous streams; when nothing is selected it returns at once, so a device
                // whose tree was never read is not read now.
                selectConfiguration(-1, false);
            }
            finally
            {
                // Inside finally, so the object counts as disposed and the back end is released
                // even if invalidation throws.
                isDisposed = true;
                dispose();
            }
        }

        #region Дерево устройства

        /// <summary>
        /// Общая часть элементов устройства: владелец, индекс, признак действительности.
        /// </summary>
        public abstract class BaseUsbElement : IUsbDeviceElement
        {
            protected readonly TDevice ownerDevice;
            protected readonly int index;
            /// <summary>
            /// Starts false; only SetValid changes it, driven either from the parent element or
            /// from the device's selection.
            /// </summary>
            private bool isValid;

            protected BaseUsbElement(TDevice ownerDevice, int index)
            {
                if (ownerDevice == null) throw new ArgumentNullException();
                this.ownerDevice = ownerDevice;
                this.index = index;
            }

            public IUsbDevice OwnerUsbDevice
            {
                get { return ownerDevice; }
            }

            public int Index
            {
                get { return index; }
            }

            public bool IsValid
            {
                get { return isValid; }
            }

            public event EventHandler IsValidChanged;

            internal void SetValid(bool value)
            {
                // Idempotent: setting the current value returns without calling the hooks or
                // raising IsValidChanged.
                if (value == isValid) return;
                // When becoming valid, the flag is set before validated(), so children and
                // activate() run under a valid parent; when losing validity, invalidated() runs
                // while the element is still valid, so the children are torn down first.
                if (value)
                {
                    isValid = true;
                    validated();
                }
                else
                {
                    invalidated();
                    isValid = false;
                }
                // The event is raised last, after both the hooks and the flag have settled.
                var handler = IsValidChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }

            /// <summary>Called after the element has become valid.</summary>
            private protected abstract void validated();

            /// <summary>Called before the element stops being valid.</summary>
            private protected abstract void invalidated();
        }

        public abstract class BaseUsbConfiguration : BaseUsbElement, IUsbConfiguration
        {
            internal readonly UsbConfigurationDescriptor usbConfigurationDescriptor;
            private readonly BaseUsbInterface[] interfaces;
            private readonly ReadOnlyCollection<IUsbInterface> interfacesRO;

            protected BaseUsbConfiguration(TDevice ownerDevice, int index, UsbConfigurationDescriptorNode usbConfigurationDescriptorNode)
                : base(ownerDevice, index)
            {
                // Each node in Interfaces is an array of interface descriptors, one per alternate
                // setting, and becomes one interface object.
                usbConfigurationDescriptor = usbConfigurationDescriptorNode.UsbConfigurationDescriptor;
                var nodes = usbConfigurationDescriptorNode.Interfaces;
                interfaces = new BaseUsbInterface[nodes.Length];
                for (int i = 0; i < nodes.Length; i++)
                    interfaces[i] = createInterfaceObj(this, i, nodes[i]);
                // The read-only view wraps the array itself, so it always shows the same interface
                // objects.
                interfacesRO = Array.AsReadOnly<IUsbInterface>(interfaces);
            }

            protected abstract BaseUsbInterface createInterfaceObj(IUsbConfiguration parent, int index, UsbInterfaceDescriptorNode[] usbInterfaceDescriptorNodes);

            public UsbConfigurationDescriptor UsbConfigurationDescriptor
            {
                get { return usbConfigurationDescriptor; }
            }

            public ReadOnlyCollection<IUsbInterface> Interfaces
            {
                get { return interfacesRO; }
            }

            private protected override void validated()
            {
                // A configuration that becomes valid validates all of its interfaces, and each of
                // them then selects alternate setting 0.
                foreach (var ifc in interfaces) ifc.SetValid(true);
            }

            private protected override void invalidated()
            {
                // Invalidation reaches every interface, and each one in turn releases its current
                // alternate setting.
                foreach (var ifc in interfaces) ifc.SetValid(false);
            }
        }

        public abstract class BaseUsbInterface : BaseUsbElement, IUsbInterface
        {
            protected readonly byte bInterfaceNumber;
            internal readonly BaseUsbAlternateSetting[] usbAlternateSettings;
            private readonly IUsbConfiguration ownerUsbConfiguration;
            private readonly ReadOnlyCollection<IUsbAlternateSetting> alternateSettingsRO;
            /// <summary>
            /// Index of the alternate setting whose branch is valid, -1 while the interface itself
            /// is invalid.
            /// </summary>
            private int currentAltIndex = -1;

            protected BaseUsbInterface(TDevice ownerDevice, IUsbConfiguration ownerUsbConfiguration, int index, UsbInterfaceDescriptorNode[] usbInterfaceDescriptorNodes)
                : base(ownerDevice, index)
            {
                this.ownerUsbConfiguration = ownerUsbConfiguration;
                // All nodes of one interface share bInterfaceNumber, so the first is taken; the
                // array must therefore hold at least one node.
                bInterfaceNumber = usbInterfaceDescriptorNodes[0].UsbInterfaceDescriptor.bInterfaceNumber;
                usbAlternateSettings = new BaseUsbAlternateSetting[usbInterfaceDescriptorNodes.Length];
                for (int i = 0; i < usbInterfaceDescriptorNodes.Length; i++)
                    usbAlternateSettings[i] = createAltSettingObj(this, i, usbInterfaceDescriptorNodes[i]);
                alternateSettingsRO = Array.AsReadOnly<IUsbAlternateSetting>(usbAlternateSettings);
            }

            protected abstract BaseUsbAlternateSetting createAltSettingObj(BaseUsbInterface parent, int index, UsbInterfaceDescriptorNode usbInterfaceDescriptorNode);
            protected abstract void setAlternateSettingThrow(byte bAlternateSetting);
            protected abstract byte getAlternateSettingThrow();

            public IUsbConfiguration OwnerUsbConfiguration
            {
                get { return ownerUsbConfiguration; }
            }

            public ReadOnlyCollection<IUsbAlternateSetting> AlternateSettings
            {
                get { return alternateSettingsRO; }
            }

            /// <summary>
            /// Asks the device; -1 while the interface's configuration is not the current one.
            /// </summary>
            public int CurrentAlternateSettingIndex
            {
                get
                {
                    ownerDevice.throwIsDisposed();
                    // Returns -1 without querying the device while this interface's configuration
                    // is not selected.
                    if (!IsValid) return -1;
                    // The device reports a bAlternateSetting value, which is matched against the
                    // descriptors rather than used as an index.
                    byte value = getAlternateSettingThrow();
                    int i = Array.FindIndex(usbAlternateSettings, a => a.usbInterfaceDescriptor.bAlternateSetting == value);
                    if (i < 0)
                        throw new IncorrectNsException(new DeviceErrorDescriptor("USB device reports an unknown alternate setting"));
                    // Resynchronises without resetting: an unchanged index keeps its endpoints
                    // active.
                    selectAltSetting(i, false);
                    return i;
                }
            }

            public IUsbAlternateSetting CurrentAlternateSetting
            {
                get
                {
                    int i = CurrentAlternateSettingIndex;
                    return i < 0 ? null : usbAlternateSettings[i];
                }
            }

            public void SetAlternateSettingThrow(int index)
            {
                ownerDevice.throwIsDisposed();
                // The index is checked against the known settings before validity, and then the
                // device is given the descriptor's bAlternateSetting.
                if (index < 0 || index >= usbAlternateSettings.Length) throw new ArgumentOutOfRangeException(nameof(index));
                // Only an interface of the current configuration can switch settings.
                if (!IsValid) throw new InvalidOperationNsException();
                setAlternateSettingThrow(usbAlternateSettings[index].usbInterfaceDescriptor.bAlternateSetting);
                // replace true reactivates even the same setting, so its endpoints are deactivated
                // and activated again.
                selectAltSetting(index, true);
            }

            private void selectAltSetting(int i, bool replace)
            {
                if (i == currentAltIndex && !replace) return;
                // The old setting is invalidated first, so its endpoints deactivate before the new
                // ones activate.
                if (currentAltIndex >= 0) usbAlternateSettings[currentAltIndex].SetValid(false);
                currentAltIndex = i;
                if (i >= 0) usbAlternateSettings[i].SetValid(true);
            }

            private protected override void validated()
            {
                // On validation, setting 0 becomes current, matching the state right after a
                // configuration is set.
                selectAltSetting(0, false);
            }

            private protected override void invalidated()
            {
                // Index -1 invalidates the current setting and leaves none selected.
                selectAltSetting(-1, false);
            }
        }

        public abstract class BaseUsbAlternateSetting : BaseUsbElement, IUsbAlternateSetting
        {
            internal readonly UsbInterfaceDescriptor usbInterfaceDescriptor;
            protected readonly BaseUsbInterface ownerUsbInterface;
            internal readonly BaseUsbEndpoint[] usbAltSetEndpoints;
            private readonly ReadOnlyCollection<IUsbEndpoint> endpointsRO;

            protected BaseUsbAlternateSetting(TDevice ownerDevice, IUsbInterface ownerUsbInterface, int index, UsbInterfaceDescriptorNode usbInterfaceDescriptorNode)
                : base(ownerDevice, index)
            {
                // The parent arrives typed as the interface but must be a BaseUsbInterface, or the
                // cast throws.
                this.ownerUsbInterface = (BaseUsbInterface)ownerUsbInterface;
                usbInterfaceDescriptor = usbInterfaceDescriptorNode.UsbInterfaceDescriptor;
                var eds = usbInterfaceDescriptorNode.Endpoints;
                // One endpoint object is made per descriptor, in descriptor order; its position
                // becomes the endpoint's index for pipe reset and abort.
                usbAltSetEndpoints = new BaseUsbEndpoint[eds.Count];
                for (int i = 0; i < eds.Count; i++)
                    usbAltSetEndpoints[i] = createEndpointObj(i, eds[i]);
                endpointsRO = Array.AsReadOnly<IUsbEndpoint>(usbAltSetEndpoints);
            }

            /// <summary>
            /// Kind from bmAttributes bits 1..0, direction from bit 7 of bEndpointAddress.
            /// </summary>
            private BaseUsbEndpoint createEndpointObj(int i, UsbEndpointDescriptor ed)
            {
                // Bit 7 set means IN: 0x81 is IN, while 0x01 is OUT.
                bool isIn = (ed.bEndpointAddress & 0x80) != 0;
                // Transfer type from bits 1..0: 1 is isochronous, 2 is bulk, 3 is interrupt; 0,
                // control, falls to default and is rejected.
                switch ((UsbPypeType)(ed.bmAttributes & 3))
                {
                    case UsbPypeType.Isochronous:
                        return isIn ? createIsochronousInEndpointObj(ownerDevice, this, i, ed) : (BaseUsbEndpoint)createIsochronousOutEndpointObj(ownerDevice, this, i, ed);
                    case UsbPypeType.Bulk:
                        // The bulk and interrupt factories return interfaces, so the result passes
                        // through object before the cast; the objects they return must derive from
                        // BaseUsbEndpoint, or the cast throws.
                        return (BaseUsbEndpoint)(isIn ? (object)createBulkInEndpointObj(ownerDevice, this, i, ed) : createBulkOutEndpointObj(ownerDevice, this, i, ed));
                    case UsbPypeType.Interrupt:
                        return (BaseUsbEndpoint)(isIn ? (object)createInterruptInEndpointObj(ownerDevice, this, i, ed) : createInterruptOutEndpointObj(ownerDevice, this, i, ed));
                    default:
                        throw new IncorrectNsException(new DeviceErrorDescriptor("USB control endpoint in a configuration descriptor"));
                }
            }

            protected abstract IUsbEndpointBulkOut createBulkOutEndpointObj(TDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor);
            protected abstract IUsbEndpointBulkIn createBulkInEndpointObj(TDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor);
            protected abstract IUsbEndpointInterruptOut createInterruptOutEndpointObj(TDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor);
            protected abstract IUsbEndpointInterruptIn createInterruptInEndpointObj(TDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor);
            protected abstract BaseUsbIsochronousOutEndpoint createIsochronousOutEndpointObj(TDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor);
            protected abstract BaseUsbIsochronousInEndpoint createIsochronousInEndpointObj(TDevice OwnerDevice, BaseUsbAlternateSetting Parent, int Index, UsbEndpointDescriptor UsbEndpointDescriptor);
            /// <summary>
            /// Pipe operations name the endpoint by its index within this setting.
            /// </summary>
            protected abstract void resetPipeThrow(int EpIndex);
            protected abstract void abortPipeThrow(int EpIndex);

            /// <summary>
            /// Internal bridge, so an endpoint holding only its index can reach the protected
            /// back-end operation.
            /// </summary>
            internal void ResetPipe(int epIndex)
            {
                resetPipeThrow(epIndex);
            }

            internal void AbortPipe(int epIndex)
            {
                abortPipeThrow(epIndex);
            }

            public UsbInterfaceDescriptor UsbInterfaceDescriptor
            {
                get { return usbInterfaceDescriptor; }
            }

            public IUsbInterface OwnerUsbInteface
            {
                get { return ownerUsbInterface; }
            }

            public ReadOnlyCollection<IUsbEndpoint> Endpoints
            {
                get { return endpointsRO; }
            }

            private protected override void validated()
            {
                // All endpoints of the setting activate together when the setting becomes current.
                foreach (var ep in usbAltSetEndpoints) ep.SetValid(true);
            }

            private protected override void invalidated()
            {
                foreach (var ep in usbAltSetEndpoints) ep.SetValid(false);
            }
        }

        #endregion

        #region Точки доступа

        /// <summary>
        /// Точка доступа: активна, пока действительна (входит в текущую настройку текущей конфигурации).
        /// </summary>
        public abstract class BaseUsbEndpoint : BaseUsbElement, IUsbEndpoint
        {
            internal readonly UsbEndpointDescriptor usbEndpointDescriptor;
            protected readonly BaseUsbAlternateSetting ownerUsbAltSet;
            /// <summary>
            /// Number of transfers currently inside transfer(); it is changed with Interlocked so
            /// that concurrent calls from several threads are counted correctly.
            /// </summary>
            private int transfersCount;

            protected BaseUsbEndpoint(TDevice ownerDevice, BaseUsbAlternateSetting ownerUsbAltSet, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                : base(ownerDevice, index)
            {
                if (ownerUsbAltSet == null || usbEndpointDescriptor == null) throw new ArgumentNullException();
                this.ownerUsbAltSet = ownerUsbAltSet;
                this.usbEndpointDescriptor = usbEndpointDescriptor;
            }

            /// <summary>
            /// Hooks that run when the endpoint joins or leaves the current selection; isochronous
            /// endpoints override deactivate to stop their stream.
            /// </summary>
            protected virtual void activate()
            {
            }

            protected virtual void deactivate()
            {
            }

            private protected override void validated()
            {
                activate();
            }

            private protected override void invalidated()
            {
                deactivate();
            }

            protected void throwIfNotActive()
            {
                // Disposal is checked before validity, so a disposed device reports
                // ObjectDisposedException rather than an invalid-operation error.
                ownerDevice.throwIsDisposed();
                if (!IsValid) throw new InvalidOperationNsException();
            }

            public UsbEndpointDescriptor UsbEndpointDescriptor
            {
                get { return usbEndpointDescriptor; }
            }

            public IUsbAlternateSetting OwnerUsbAlternateSetting
            {
                get { return ownerUsbAltSet; }
            }

            public void ResetPipeThrow()
            {
                throwIfNotActive();
                // The checks run before the back end, and the pipe is named by this endpoint's
                // index.
                ownerUsbAltSet.ResetPipe(index);
            }

            public void AbortPipeThrow()
            {
                throwIfNotActive();
                ownerUsbAltSet.AbortPipe(index);
            }

            public bool TransferInProgress
            {
                // A snapshot only: a transfer may start or end right after this read.
                get { return Volatile.Read(ref transfersCount) != 0; }
            }

            protected T transfer<T>(Func<T> operation)
            {
                // The decrement is in finally, so a transfer that throws still leaves the count
                // balanced.
                Interlocked.Increment(ref transfersCount);
                try { return operation(); }
                finally { Interlocked.Decrement(ref transfersCount); }
            }

            private protected static void checkTransferSize(ArraySegment<byte> data)
            {
                // A default ArraySegment has a null Array; it is rejected here, before the size
                // check.
                if (data.Array == null) throw new ArgumentNullException();
                BaseUsbDevice2<TDevice>.checkTransferSize(data);
            }
        }

        public abstract class BaseUsbBulkOrInterruptInEndpoint : BaseUsbEndpoint, IUsbEndpointBulkOrInterruptIn
        {
            protected BaseUsbBulkOrInterruptInEndpoint(TDevice ownerDevice, BaseUsbAlternateSetting ownerUsbAltSet, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                : base(ownerDevice, ownerUsbAltSet, index, usbEndpointDescriptor)
            {
            }

            /// <summary>Returns the number of bytes received.</summary>
            protected abstract int readDataThrow(ArraySegment<byte> data);

            public int ReadDataThrow(ArraySegment<byte> data)
            {
                throwIfNotActive();
                checkTransferSize(data);
                // The received count comes back from the back end unchanged.
                return transfer(() => readDataThrow(data));
            }
        }

        public abstract class BaseUsbBulkOrInterruptOutEndpoint : BaseUsbEndpoint, IUsbEndpointBulkOrInterruptOut
        {
            protected BaseUsbBulkOrInterruptOutEndpoint(TDevice ownerDevice, BaseUsbAlternateSetting ownerUsbAltSet, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                : base(ownerDevice, ownerUsbAltSet, index, usbEndpointDescriptor)
            {
            }

            /// <summary>Returns the number of bytes sent.</summary>
            protected abstract int writeDataThrow(ArraySegment<byte> data);

            public void WriteDataThrow(ArraySegment<byte> data, out int nBytes)
            {
                throwIfNotActive();
                checkTransferSize(data);
                // nBytes is the count the back end sent; unlike the device's four-argument vendor
                // OUT overload, a short write is not turned into an error here.
                nBytes = transfer(() => writeDataThrow(data));
            }
        }

        /// <summary>
        /// Изохронная точка доступа: поток запускается StreamStartThrow и останавливается StreamStop
        /// (или при потере действительности).
        /// </summary>
        public abstract class BaseUsbIsochronousEndpoint : BaseUsbEndpoint, IUsbEndpointIsochronous
        {
            /// <summary>
            /// Per-endpoint flag; every change to it is matched by a change to the device's
            /// isoStreamsCount.
            /// </summary>
            private bool isStreamStarted;

            private protected BaseUsbIsochronousEndpoint(TDevice ownerDevice, BaseUsbAlternateSetting ownerUsbAltSet, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                : base(ownerDevice, ownerUsbAltSet, index, usbEndpointDescriptor)
            {
            }

            protected abstract void startDataStreamThrow(int inquirysInBuffer, int packetsInInquiry, int? inquirysInPendingQueue);
            protected abstract void stopDataStream();
            private protected abstract UsbDriverRestrictions streamRestriction { get; }

            public void StreamStartThrow(int InquirysInBuffer, int PacketsInInquiry, int? InquirysInWaitQueue = null)
            {
                throwIfNotActive();
                // A null wait-queue size passes because a lifted comparison with null is false;
                // any value that is given must be at least 1.
                if (InquirysInBuffer < 1 || PacketsInInquiry < 1 || InquirysInWaitQueue < 1) throw new ArgumentOutOfRangeException();
                var restrictions = ownerDevice.Driver.DriverRestrictions;
                // The stream kind is refused only when all bits of this endpoint's restriction are
                // set.
                if ((restrictions & streamRestriction) == streamRestriction)
                    throw new OperationNotSupportedNsException();
                // Starting twice is an error; the stream must be stopped first.
                if (isStreamStarted) throw new InvalidOperationNsException();
                // While IsoTransferMultiple is restricted, a second stream on the same device is
                // refused as long as any other is running.
                if ((restrictions & UsbDriverRestrictions.IsoTransferMultiple) != 0 && ownerDevice.isoStreamsCount > 0)
                    throw new OperationNotSupportedNsException();
                // State changes only after the back end has started, so a failed start leaves the
                // endpoint stopped and the count unchanged.
                startDataStreamThrow(InquirysInBuffer, PacketsInInquiry, InquirysInWaitQueue);
                isStreamStarted = true;
                ownerDevice.isoStreamsCount++;
            }

            public void StreamStop()
            {
                // Stopping a stopped stream does nothing, so deactivate can call this at any time.
                if (!isStreamStarted) return;
                // Flag and count drop before the back end stops, so the endpoint counts as stopped
                // even if stopDataStream throws.
                isStreamStarted = false;
                ownerDevice.isoStreamsCount--;
                stopDataStream();
            }

            protected void throwIfStreamNotStarted()
            {
                throwIfNotActive();
                // Throws a plain InvalidOperationException here, unlike the
                // InvalidOperationNsException of the other checks.
                if (!isStreamStarted) throw new InvalidOperationException(UsbDeviceExceptionStrings.StreamNotStarted);
            }

            protected override void deactivate()
            {
                // Losing validity stops a running stream before the base hook runs.
                StreamStop();
                base.deactivate();
            }
        }

        public abstract class BaseUsbIsochronousInEndpoint : BaseUsbIsochronousEndpoint, IUsbEndpointIsochronousIn
        {
            protected BaseUsbIsochronousInEndpoint(TDevice ownerDevice, BaseUsbAlternateSetting ownerUsbAltSet, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                : base(ownerDevice, ownerUsbAltSet, index, usbEndpointDescriptor)
            {
            }

            /// <summary>
            /// IN streams are refused by the IsoTransfer restriction, OUT streams by
            /// IsoTransferOut.
            /// </summary>
            private protected override UsbDriverRestrictions streamRestriction
            {
                get { return UsbDriverRestrictions.IsoTransfer; }
            }

            /// <summary>
            /// Takes one completed inquiry: its packets' data into dataBuffer and one info per
            /// packet; isEmpty with the buffers untouched when none has completed.
            /// </summary>
            protected abstract void readDataStreamThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty);

            public void StreamReadDataThrow(Array dataBuffer, UsbIsoPacketInfo[] descriptionBuffer, out bool isEmpty)
            {
                throwIfStreamNotStarted();
                if (dataBuffer == null || descriptionBuffer == null) throw new ArgumentNullException();
                // An out parameter cannot be captured by the lambda, so the flag goes through a
                // local and is copied out after the transfer.
                bool empty = false;
                // The lambda returns 0 only so the call fits transfer's Func<T>; the read is still
                // counted in TransferInProgress.
                transfer(() => { readDataStreamThrow(dataBuffer, descriptionBuffer, out empty); return 0; });
                isEmpty = empty;
            }
        }

        public abstract class BaseUsbIsochronousOutEndpoint : BaseUsbIsochronousEndpoint, IUsbEndpointIsochronousOut
        {
            protected BaseUsbIsochronousOutEndpoint(TDevice ownerDevice, BaseUsbAlternateSetting ownerUsbAltSet, int index, UsbEndpointDescriptor usbEndpointDescriptor)
                : base(ownerDevice, ownerUsbAltSet, index, usbEndpointDescriptor)
            {
            }

            private protected override UsbDriverRestrictions streamRestriction
            {
                get { return UsbDriverRestrictions.IsoTransferOut; }
            }

            protected abstract void writeDataStreamThrow(Array DataBuffer, int DataBufferOffset);

            public void StreamWriteDataThrow(Array DataBuffer, int DataBufferOffset)
            {
                throwIfStreamNotStarted();
                if (DataBuffer == null) throw new ArgumentNullException();
                // Counted as a transfer in the same way as a read, with 0 returned only to fit
                // Func<T>.
                transfer(() => { writeDataStreamThrow(DataBuffer, DataBufferOffset); return 0; });
            }
        }

        #endregion

        #region Драйверы, открывающие устройства как файлы

        /// <summary>
        /// Драйвер, открывающий каждое устройство дважды (обычный и overlapped дескрипторы).
        /// </summary>
        public abstract class BaseFileDriver : UsbDriver
        {
            /// <summary>
            /// The same access, share and mode values are used for both CreateFile calls on every
            /// path.
            /// </summary>
            private readonly WinKernelAPI.NativeFileAccess access;
            private readonly WinKernelAPI.NativeFileShare share;
            private readonly WinKernelAPI.NativeFileMode mode;

            private protected BaseFileDriver(WinKernelAPI.NativeFileAccess access, WinKernelAPI.NativeFileShare share, WinKernelAPI.NativeFileMode mode)
            {
                this.access = access;
                this.share = share;
                this.mode = mode;
            }

            /// <summary>Returns null when the driver does not take the device.</summary>
            protected abstract IUsbDevice createUsbDevice(SafeFileHandle handle, SafeFileHandle handleOverlapped);

            /// <summary>Device paths that cannot be opened or read are skipped.</summary>
            private protected IEnumerable<IUsbDevice> open(IEnumerable<string> paths)
            {
                // An iterator: devices are opened one at a time as the caller advances through it,
                // not when DevicesEnumerator is read.
                foreach (string path in paths)
                {
                    var handle = WinKernelAPI.CreateFile(path, access, share, IntPtr.Zero, mode, WinKernelAPI.NativeFileFlag.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
                    // A path whose first open fails is skipped; nothing was opened that needs
                    // closing.
                    if (handle.IsInvalid) continue;
                    // A second handle with FILE_FLAG_OVERLAPPED serves asynchronous I/O next to
                    // the synchronous one.
                    var handleOverlapped = WinKernelAPI.CreateFile(path, access, share, IntPtr.Zero, mode, WinKernelAPI.NativeFileFlag.FILE_FLAG_OVERLAPPED, IntPtr.Zero);
                    IUsbDevice device = null;
                    // A DeviceErrorException from the factory counts as the device not being
                    // taken; other exceptions propagate out of the enumeration.
                    if (!handleOverlapped.IsInvalid)
                        try { device = createUsbDevice(handle, handleOverlapped); }
                        catch (DeviceErrorException) { }
                    // Covers a failed overlapped open, a null from the factory and a caught device
                    // error; in each case both handles are closed before moving on.
                    if (device == null)
                    {
                        handle.Close();
                        handleOverlapped.Close();
                        continue;
                    }
                    // Both handles stay open for the returned device.
                    yield return device;
                }
            }
        }

        /// <summary>
        /// Перебор устройств по шаблону имени (\\.\ezusb-{0}) с номерами 0..maxCount-1.
        /// </summary>
        public abstract class BaseEnumDriver : BaseFileDriver
        {
            private readonly string pathFormat;
            private readonly int maxCount;

            protected BaseEnumDriver(WinKernelAPI.NativeFileAccess access, WinKernelAPI.NativeFileShare share, WinKernelAPI.NativeFileMode mode, string pathFormat, int maxCount)
                : base(access, share, mode)
            {
                this.pathFormat = pathFormat;
                this.maxCount = maxCount;
            }

            public override IEnumerable<IUsbDevice> DevicesEnumerator
            {
                // Every read builds a fresh lazy enumeration over the numbered paths.
                get { return open(paths()); }
            }

            private IEnumerable<string> paths()
            {
                // Index i fills {0} in pathFormat: with maxCount 3 the paths use 0, 1 and 2, and a
                // maxCount of 0 or less yields none.
                for (int i = 0; i < maxCount; i++)
                    yield return string.Format(pathFormat, i);
            }
        }

        /// <summary>
        /// Перебор устройств с заданным GUID интерфейса (SetupDi).
        /// </summary>
        public abstract class BaseSetupDiDriver : BaseFileDriver
        {
            private readonly Guid interfaceGuid;

            protected BaseSetupDiDriver(WinKernelAPI.NativeFileAccess access, WinKernelAPI.NativeFileShare share, WinKernelAPI.NativeFileMode mode, Guid interfaceGuid)
                : base(access, share, mode)
            {
                this.interfaceGuid = interfaceGuid;
            }

            public override IEnumerable<IUsbDevice> DevicesEnumerator
            {
                // Paths come from UsbCommon's SetupDi enumeration for interfaceGuid and are opened
                // lazily, like the numbered ones.
                get { return open(UsbCommon.SetupDiDeviceInterfacesEnumerator(interfaceGuid)); }
            }
        }

        #endregion
    }
}
