using MelraVex.Hardware.Usb;
using System;
using System.Collections.Generic;
using System.Text;
using MelraVex.Hardware.Common;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Collections.ObjectModel;

namespace MelraVex.Hardware.Devices
{
    namespace Base
    {
        /// <summary>
        /// Opens and lists USB devices of one type. For every enumerated device of every supplied
        /// driver, it matches the VID and PID and reads the serial-number string descriptor. The
        /// concrete open method and the deviceCreator delegate decide how a matching device becomes
        /// a SylaRix.
        /// </summary>
        public abstract class BaseUsbSylaRixType : IUsbSylaRixType, ISylaRixType
        {
            public delegate SylaRix DeviceCreatorDelegate(UsbSylaRix.UsbConstructorArgs args);

            protected readonly IEnumerable<UsbDriver> drivers;
            protected readonly ushort device_VID;
            protected readonly ushort device_PID;
            protected readonly string deviceTypeName;
            protected readonly DeviceCreatorDelegate deviceCreator;
            /// <summary>
            /// Optional factory for the update interface. It is null when the type has none.
            /// </summary>
            private readonly Func<IUpdateDevices> getUpdateIfc;

            public BaseUsbSylaRixType(IEnumerable<UsbDriver> drivers, ushort device_VID, ushort device_PID, string deviceTypeName, DeviceCreatorDelegate deviceCreator, Func<IUpdateDevices> getUpdateIfc = null)
            {
                this.drivers = drivers;
                this.device_VID = device_VID;
                this.device_PID = device_PID;
                this.deviceTypeName = deviceTypeName;
                this.deviceCreator = deviceCreator;
                this.getUpdateIfc = getUpdateIfc;
            }

            SylaRixConnectionType ISylaRixType.DeviceConnectionType
            {
                get { return SylaRixConnectionType.Usb; }
            }

            string ISylaRixType.DeviceTypeName
            {
                get { return deviceTypeName; }
            }

            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceDriverNsException">DeviceDriverNsException</exception>
            /// <exception cref="DeviceVersionNsException">DeviceVersionNsException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
            /// <exception cref="MalfunctionNsException">MalfunctionNsException</exception>
            SylaRix IUsbSylaRixType.OpenDevice(string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug)
            {
                if (serialNumber == null) throw new ArgumentNullException(nameof(serialNumber));
                return open(serialNumber, asyncErrorHandler, debug);
            }

            /// <summary>
            /// Calls the factory on every request, so each call may return a different object.
            /// Returns null when no factory was supplied.
            /// </summary>
            IUpdateDevices IUsbSylaRixType.GetUpdateIfc()
            {
                if (getUpdateIfc == null) return null;
                return getUpdateIfc();
            }
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceDriverNsException">DeviceDriverNsException</exception>
            /// <exception cref="DeviceVersionNsException">DeviceVersionNsException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            private void getSerialNumbers(IList<string> serialNumberList)
            {
                // Every enumerated device is disposed after its serial is read, because listing
                // serial numbers keeps no handles open. Serials are added in enumeration order
                // with no duplicate removal.
                foreach (var driver in drivers)
                {
                    foreach (var usbDevice in driver.DevicesEnumerator)
                    {
                        using (usbDevice)
                        {
                            string serialNumber = checkVidPidAndGetSerialNumber(usbDevice);
                            if (serialNumber != null) serialNumberList.Add(serialNumber);
                        }
                    }
                }
            }

            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceDriverNsException">DeviceDriverNsException</exception>
            /// <exception cref="DeviceVersionNsException">DeviceVersionNsException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            void IUsbSylaRixType.GetSerialNumbers(List<string> serialNumberList)
            {
                // Clears the caller's list first, so it ends up holding only the current scan.
                serialNumberList.Clear();
                getSerialNumbers(serialNumberList);
            }

            List<string> IUsbSylaRixType.GetSerialNumbers()
            {
                List<String> resultList = new List<string>();
                getSerialNumbers(resultList);
                return resultList;
            }

            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceDriverNsException">DeviceDriverNsException</exception>
            /// <exception cref="DeviceVersionNsException">DeviceVersionNsException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            protected string checkVidPidAndGetSerialNumber(IUsbDevice usbDevice)
            {
                try
                {
                    UsbDeviceDescriptor desc = usbDevice.DeviceDescriptor;
                    if (desc.idVendor != device_VID || desc.idProduct != device_PID) return null;
                    if (desc.iSerialNumber == 0) return null;
                    return usbDevice.GetStringDescriptor(desc.iSerialNumber, UsbLanguageId.EnglishUnitedStates);
                }
                catch (DeviceErrorException)
                {
                    return null;
                }
            }

            /// <exception cref="ArgumentException">ArgumentException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceDriverNsException">DeviceDriverNsException</exception>
            /// <exception cref="DeviceVersionNsException">DeviceVersionNsException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
            /// <exception cref="MalfunctionNsException">MalfunctionNsException</exception>
            protected abstract SylaRix open(string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug);
        }

        public class UsbSylaRixType : BaseUsbSylaRixType
        {
            public UsbSylaRixType(IEnumerable<UsbDriver> drivers, ushort device_VID, ushort device_PID, string deviceTypeName, DeviceCreatorDelegate deviceCreator, Func<IUpdateDevices> getUpdateIfc = null)
                : base(drivers, device_VID, device_PID, deviceTypeName, deviceCreator, getUpdateIfc)
            { }

            /// <summary>
            /// Scans all drivers for the first device whose serial matches. Non-matching devices
            /// are disposed as the scan passes them. The matching device is handed to deviceCreator
            /// and is disposed only if creation throws. Returns null when no device matches.
            /// </summary>
            protected override SylaRix open(string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool debug)
            {
                foreach (var driver in drivers)
                {
                    foreach (var usbDevice in driver.DevicesEnumerator)
                    {
                        // A device with no readable serial yields null from
                        // checkVidPidAndGetSerialNumber, so it never matches, because OpenDevice
                        // rejects a null serialNumber.
                        if (serialNumber == checkVidPidAndGetSerialNumber(usbDevice))
                        {
                            try
                            {
                                return deviceCreator(new UsbSylaRix.UsbConstructorArgs(usbDevice, null, serialNumber, asyncErrorHandler, debug));
                            }
                            catch
                            {
                                usbDevice.Dispose();
                                throw;
                            }
                        }
                        usbDevice.Dispose();
                    }
                }
                return null;
            }
        }

        /// <summary>Базовый класс для всех устройств Нейрософта USB</summary>
        public abstract partial class UsbSylaRix : SylaRix
        {

        #region Public Properties
            /// <summary>
            /// Read through the device interface on each access, not cached.
            /// </summary>
            public UsbDeviceDescriptor UsbDeviceDescriptor
            {
                get { return usbDeviceInterface.DeviceDescriptor; }
            }
        #endregion Public Properties



            /// <summary>
            /// USB constructor arguments. The main device is required; the power unit is optional
            /// and may be null.
            /// </summary>
            public class UsbConstructorArgs : ConstructorArgs
            {
                public readonly IUsbDevice UsbDevice;
                public readonly IUsbDevice UsbPowerUnit;

                /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
                public UsbConstructorArgs(IUsbDevice usbDevice, IUsbDevice usbPowerUnit, string serialNumber, AsyncAction<DeviceErrorInfo> asyncErrorHandler, bool isDebugOpen)
                    : base(serialNumber, asyncErrorHandler, isDebugOpen)
                {
                    if (usbDevice == null) throw new ArgumentNullException(nameof(usbDevice));
                    UsbDevice = usbDevice;
                    UsbPowerUnit = usbPowerUnit;
                }
            }

            /// <summary>
            /// Main USB device that this object locks and configures on construction, and unlocks
            /// and disposes in deviceClose.
            /// </summary>
            protected readonly IUsbDevice usbDeviceInterface;
            /// <summary>
            /// Optional companion USB device. When it is present, it is locked and configured
            /// before the main device and released after it.
            /// </summary>
            protected readonly IUsbDevice usbPowerUnit;

            /// <summary>
            /// Returns false with frameNumber set to 0 when the device reports a
            /// DeviceErrorException. Throws if the device is already closed.
            /// </summary>
            public bool GetCurrentUsbFrameNumber(out UInt32 frameNumber)
            {
                ThrowIfDeviceClosed();
                try
                {
                    frameNumber = usbDeviceInterface.GetFrameNumber();
                    return true;
                }
                catch (DeviceErrorException)
                {
                    frameNumber = 0;
                    return false;
                }
            }

        #region Constructors
            /// <summary>SetConfigIfSupportedElseGetConfig</summary>
            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceDriverNsException">DeviceDriverNsException</exception>
            /// <exception cref="DeviceVersionNsException">DeviceVersionNsException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceInterfaceErrorNsException">DeviceInterfaceErrorNsException</exception>
            /// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            /// <exception cref="Exception">Exception</exception>
            protected UsbSylaRix(UsbConstructorArgs args) : base(args)
            {
                // Acquisition order is: lock the power unit, configure it, lock the main device,
                // run deviceLockUnlock(true), configure the main device. Each nested catch undoes
                // only the steps already completed, in reverse order, and then rethrows. The outer
                // catch always disposes both devices and closes the base, so a failed constructor
                // leaves nothing locked or open.
                if (args == null) throw new ArgumentNullException(nameof(args));
                usbDeviceInterface = args.UsbDevice;
                usbPowerUnit = args.UsbPowerUnit;
                try
                {
                    if (usbPowerUnit != null)
                        if (!usbPowerUnit.Lock()) throw new DeviceIsLockedNsException();
                    try
                    {
                        if (usbPowerUnit != null)
                            UsbHelper.SetConfigurationIfSupportedElseGetConfiguration(usbPowerUnit, 0);
                        try
                        {
                            if (!usbDeviceInterface.Lock()) throw new DeviceIsLockedNsException();
                            try
                            {
                                // A false result from the overridable extra lock is treated the
                                // same way as a failed driver lock.
                                if (!deviceLockUnlock(true)) throw new DeviceIsLockedNsException();
                                try
                                {
                                    UsbHelper.SetConfigurationIfSupportedElseGetConfiguration(usbDeviceInterface, 0);
                                }
                                catch
                                {
                                    // Errors from releasing the extra lock are swallowed, so the
                                    // original configuration error is the one that propagates.
                                    try { deviceLockUnlock(false); } catch (DeviceErrorException) { /* обработка здесь ненужна, ошибка открытия */ }
                                    throw;
                                }
                            }
                            catch
                            {
                                usbDeviceInterface.Unlock();
                                throw;
                            }
                        }
                        catch
                        {
                            if (usbPowerUnit != null)
                                UsbHelper.UnconfigureIfSupported(usbPowerUnit);
                            throw;
                        }
                    }
                    catch
                    {
                        if (usbPowerUnit != null) usbPowerUnit.Unlock();
                        throw;
                    }
                }
                catch
                {
                    usbDeviceInterface.Dispose();
                    if (usbPowerUnit != null)
                        usbPowerUnit.Dispose();
                    base.deviceClose();
                    throw;
                }
            }
        #endregion Constructors

        #region Device Close and Events Notify methods
            #region SylaRix impl
            /// <summary>
            /// Releases in the reverse order of the constructor: unconfigure, extra unlock, driver
            /// unlock and dispose for the main device, then the same for the power unit, then the
            /// base close.
            /// </summary>
            protected override void deviceClose()
            {
                UsbHelper.UnconfigureIfSupported(usbDeviceInterface);
                try { deviceLockUnlock(false); } catch (DeviceErrorException) { /* Разбираться не интересно */ }
                usbDeviceInterface.Unlock();
                usbDeviceInterface.Dispose();
                if (usbPowerUnit != null)
                {
                    UsbHelper.UnconfigureIfSupported(usbPowerUnit);
                    usbPowerUnit.Unlock();
                    usbPowerUnit.Dispose();
                }
                base.deviceClose();
            }
            #endregion SylaRix impl

            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="Exception">Exception</exception>
            protected virtual bool deviceLockUnlock(bool isLock)
            {
                // The default version does no extra locking. If the driver declares the Locking
                // restriction, it throws and requires a subclass to override it. Otherwise it
                // reports success for both lock and unlock.
                if ((usbDeviceInterface.Driver.DriverRestrictions & UsbDriverRestrictions.Locking) != 0) throw new Exception("Прибор подключён через драйвер не поддерживающий блокировку, а компонет для работы с прибором не реализовал метод выполнения дополнительной блокировки!");
                return true;
            }
            #endregion Device Close and Events Notify methods

        #region Internal methods
            public static bool CheckEquivalenceUsbFrameNumbers(UsbSylaRix nsUsbDevice1, UsbSylaRix nsUsbDevice2, out bool equivalence)
            {
                // These overloads pass this device's USB interface to UsbCommon, together with a
                // second device given as a UsbSylaRix, an IUsbDevice or a raw handle. The result
                // and the equivalence flag come from UsbCommon.
                return UsbCommon.CheckEquivalenceUsbFrameNumbers(nsUsbDevice1.usbDeviceInterface, nsUsbDevice2.usbDeviceInterface, out equivalence);
            }

            public static bool CheckEquivalenceUsbFrameNumbers(UsbSylaRix nsUsbDevice1, IUsbDevice usbDevice2, out bool equivalence)
            {
                return UsbCommon.CheckEquivalenceUsbFrameNumbers(nsUsbDevice1.usbDeviceInterface, usbDevice2, out equivalence);
            }

            public static bool CheckEquivalenceUsbFrameNumbers(UsbSylaRix nsUsbDevice1, IntPtr ezUsbDeviceHandle2, out bool equivalence)
            {
                return UsbCommon.CheckEquivalenceUsbFrameNumbers(nsUsbDevice1.usbDeviceInterface, ezUsbDeviceHandle2, out equivalence);
            }

            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
            /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            protected void usbVendorDeviceRequestIn(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes)
            {
                try
                {
                    usbDeviceInterface.VendorDeviceRequestInThrow(bRequest, wValue, wIndex, buffer, out nBytes);
                    // A byte count outside 0..buffer.Count throws a plain Exception. It is not a
                    // DeviceErrorException, so it skips the stall check below.
                    if (nBytes < 0 || nBytes > buffer.Count) throw new Exception(MethodBase.GetCurrentMethod().Name + ": Недопустимое количество реально принятых байт!");
                }
                catch (DeviceErrorException)
                {
                    // On a device error, usbCheckStall runs before the same exception is rethrown.
                    // If usbCheckStall throws, its exception propagates instead. Every vendor
                    // request helper here follows this pattern.
                    usbCheckStall();
                    throw;
                }
            }

            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            protected byte usbVendorDeviceRequestInByte(byte request, ushort value = 0, ushort index = 0)
            {
                try
                {
                    return UsbHelper.VendorDeviceRequestInByte(usbDeviceInterface, request, value, index);
                }
                catch (DeviceErrorException)
                {
                    usbCheckStall();
                    throw;
                }
            }

            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            protected void usbVendorDeviceRequestInWord(byte request, ushort value, ushort index, out ushort data)
            {
                try
                {
                    // Reads exactly 2 bytes and combines them through
                    // BinaryConverter.ToUInt16_LittleEndian. For example, bytes 0x34, 0x12 give
                    // 0x1234.
                    data = BinaryConverter.ToUInt16_LittleEndian(UsbHelper.VendorDeviceRequestInBytes(usbDeviceInterface, 2, request, value, index), 0);
                }
                catch (DeviceErrorException)
                {
                    usbCheckStall();
                    throw;
                }
            }

            /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceInterfaceErrorNsException">DeviceInterfaceErrorNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            protected byte[] usbVendorDeviceRequestInBytes(int count, byte bRequest, ushort wValue = 0, ushort wIndex = 0)
            {
                byte[] bytes = new byte[count];
                int nBytes;
                usbVendorDeviceRequestIn(bRequest, wValue, wIndex, bytes.ArrSeg(), out nBytes);
                // A short read is an error, so callers always get an array of exactly count
                // received bytes.
                if (nBytes != count) throw new DeviceInterfaceErrorNsException();
                return bytes;
            }

            /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            protected void usbVendorDeviceRequestOut(byte bRequest, ushort wValue = 0, ushort wIndex = 0)
            {
                try
                {
                    usbDeviceInterface.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex);
                }
                catch (DeviceErrorException)
                {
                    usbCheckStall();
                    throw;
                }
            }

            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
            /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            protected void usbVendorDeviceRequestOut(byte bRequest, ushort wValue, ushort wIndex, ArraySegment<byte> buffer)
            {
                try
                {
                    usbDeviceInterface.VendorDeviceRequestOutThrow(bRequest, wValue, wIndex, buffer);
                }
                catch (DeviceErrorException)
                {
                    usbCheckStall();
                    throw;
                }
            }
        #endregion Internal methods
        #region Debug
            /// <summary>
            /// Debug counters for incoming ADC packets. Because this is a struct, its methods
            /// change the instance they are called on, so it must be updated through the field
            /// itself, not through a copy.
            /// </summary>
            protected struct DebugAdcDataStatistics
            {
                public int min_samples_count_per_packet;
                public int max_samples_count_per_packet;
                private int averagePacketSamplesCountCnt;
                private int averagePacketSamplesCountAccumulator;

                public int cnt_stimuls_buffer_resize;
                public int cnt_stimule_offset_error;
                public int cnt_unknown_stimuls;
                public int packet_no_samples, packet_length_small, packet_length_large, packet_samples_count;

                /// <summary>
                /// Adds one packet to the running average and widens min and max. The min and max
                /// are only meaningful after Reset.
                /// </summary>
                public void SamplesStatisticsUpdate(int packetSamplesCount)
                {
                    averagePacketSamplesCountAccumulator += packetSamplesCount;
                    averagePacketSamplesCountCnt++;
                    if (packetSamplesCount > max_samples_count_per_packet) max_samples_count_per_packet = packetSamplesCount;
                    if (packetSamplesCount < min_samples_count_per_packet) min_samples_count_per_packet = packetSamplesCount;
                }

                public void Reset()
                {
                    // Zeroes every counter, then sets min and max to sentinels, so the first
                    // update replaces both. For example, after Reset an update with 5 sets min and
                    // max to 5. Without Reset, min would stay at 0.
                    this = new DebugAdcDataStatistics();
                    min_samples_count_per_packet = int.MaxValue;
                    max_samples_count_per_packet = int.MinValue;
                }

                public void DbgStatisticsText(StringBuilder sb)
                {
                    // The average covers only the packets since the last report, because the
                    // accumulator and its count are cleared here. Min, max and the error counters
                    // keep accumulating until Reset. With no packets the average prints 0, and
                    // after Reset min and max print the int sentinels.
                    float averagePacketSamplesCountValue = 0.0f;
                    if (averagePacketSamplesCountCnt > 0)
                    {
                        averagePacketSamplesCountValue = (float)averagePacketSamplesCountAccumulator / averagePacketSamplesCountCnt;
                        averagePacketSamplesCountAccumulator = 0;
                        averagePacketSamplesCountCnt = 0;
                    }
                    sb.AppendFormat("Data channel:\r\n  min quantity samples in packet ........... {0}\r\n", min_samples_count_per_packet);
                    sb.AppendFormat("  max quantity samples in packet ........... {0}\r\n", max_samples_count_per_packet);
                    sb.AppendFormat("  average quantity samples in packet ....... {0:F3}\r\n\r\n", averagePacketSamplesCountValue);
                    sb.AppendFormat("  stimulus information is wrong ............ {0}\r\n", cnt_unknown_stimuls);
                    sb.AppendFormat("  stimulus offset is wrong ................. {0}\r\n\r\n", cnt_stimule_offset_error);
                    sb.AppendFormat("  packet without samples ................... {0}\r\n", packet_no_samples);
                    sb.AppendFormat("  package is too short ..................... {0}\r\n", packet_length_small);
                    sb.AppendFormat("  package is too long ...................... {0}\r\n", packet_length_large);
                    sb.AppendFormat("  fractional number of samples per packet .. {0}\r\n", packet_samples_count);
                }
            }
        #endregion Debug

        #region Amplifier common
            /// <summary>
            /// Shared base for USB amplifiers. It keeps the state for isochronous streaming
            /// (reader, reusable event args, sample layout and debug statistics), which subclasses
            /// fill in, and supplies the stop, flush and debug-report steps that use it.
            /// </summary>
            protected abstract class UsbAmplifierBase<TSylaRix> : AmplifierBase<TSylaRix> where TSylaRix : UsbSylaRix
            {
            #region Iso
                protected int iso_bytesPerSample;
                protected double iso_averageSamplesCountInPacket;
                protected int iso_channelsCount;

                protected SamplesStimulsDataEventArgs iso_DataArgs;
                protected UsbIsoEnumeratedReader iso_EnumeratedReader;

                protected DebugAdcDataStatistics iso_DebugStatistics;
            #endregion

            #region General Amplifier
            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
            /// <exception cref="ArgumentException">ArgumentException</exception>
            /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceInterfaceErrorNsException">DeviceInterfaceErrorNsException</exception>
            /// <exception cref="DeviceIsLockedNsException">DeviceIsLockedNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            /// <exception cref="Exception">Exception</exception>
                public UsbAmplifierBase(
                    TSylaRix device, int moduleNumber, bool capIsChannelsIdentical, int capChannelsCount, int capElectrodesCount,
                    bool capAdcAndImpedanceAtOneTime, ReadOnlyCollection<AdcModeDescription> capSupportedAdcMode, ReadOnlyCollection<float> capSupportedCalibrationFreq, double capImpedanceMeasureFreq,
                    ReadOnlyCollection<float>[] capChannelSupportedRanges, ReadOnlyCollection<float>[] capChannelSupportedLowFreqsPassBand, ReadOnlyCollection<float>[] capChannelSupportedHiFreqsPassBand,
                    bool[] capChannelSupportedNulls, int capEventChannelsCount, ReadOnlyCollection<string> dbgAllImpedanceElectrodeNames, bool capImpIsComplex = false
                ) : base(device, moduleNumber, capIsChannelsIdentical, capChannelsCount, capElectrodesCount, capAdcAndImpedanceAtOneTime, capSupportedAdcMode, capSupportedCalibrationFreq, capImpedanceMeasureFreq, capChannelSupportedRanges, capChannelSupportedLowFreqsPassBand, capChannelSupportedHiFreqsPassBand, capChannelSupportedNulls, capEventChannelsCount, dbgAllImpedanceElectrodeNames, capImpIsComplex)
            { }

            /// <exception cref="InvalidOperationException">InvalidOperationException</exception>
            protected override void monitoringStop()
            {
                // When no reader was created, there is nothing to stop and iso_DataArgs is not
                // touched. Otherwise iso_DataArgs is expected to be set as well.
                if (iso_EnumeratedReader != null)
                {
                    iso_EnumeratedReader.Stop();
                    // Dropping the sample and stimulus arrays after the reader stops releases the
                    // buffers held by the reusable args object.
                    iso_DataArgs.Stimuls = null;
                    iso_DataArgs.ChannelsSamples = null;
                }
            }

            protected void iso_flushBufferCallbackHandler()
            {
                // Raises the data event only when samples have been buffered. Afterwards it resets
                // both counts, so the same args object is filled again from the start.
                if (iso_DataArgs.SamplesCount > 0)
                {
                    onDataEvet(this.iso_DataArgs);
                    iso_DataArgs.SamplesCount = 0;
                    iso_DataArgs.StimulsCount = 0;
                }
            }
            #endregion

            #region Debug
            /// <summary>
            /// Report order is: base amplifier statistics, then the isochronous reader's statistics
            /// when a reader exists, then this packet summary. The packet summary also resets its
            /// running average.
            /// </summary>
            public override void DbgStatisticsText(StringBuilder sb)
            {
                base.DbgStatisticsText(sb);
                if (iso_EnumeratedReader != null) iso_EnumeratedReader.DbgStatisticsText(sb);
                iso_DebugStatistics.DbgStatisticsText(sb);
            }
                #endregion
            }
        #endregion Amplifier common

        #region Memory
            #region EEPROM
            /// <exception cref="ArgumentNullException">ArgumentNullException</exception>
            /// <exception cref="ArgumentOutOfRangeException">ArgumentOutOfRangeException</exception>
            /// <exception cref="ObjectDisposedException">ObjectDisposedException</exception>
            /// <exception cref="DeviceInterfaceNsException">DeviceInterfaceNsException</exception>
            /// <exception cref="DeviceInterfaceErrorNsException">DeviceInterfaceErrorNsException</exception>
            /// <exception cref="DeviceUsbErrorNsException">DeviceUsbErrorNsException</exception>
            /// <exception cref="MalfunctionNsException">MalfunctionNsException</exception>
            protected class EepromMemoryUsbVendReqE0 : MemoryHelper2<UsbSylaRix>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                private const byte VR_EEPROM = 0xE0;

            #region Constructor, Destructor
                /// <summary>
                /// Fixes the memory size at 0x10000 bytes, which matches the 16-bit address passed
                /// in each vendor request.
                /// </summary>
                public EepromMemoryUsbVendReqE0(UsbSylaRix device) : base(device, 0x10000) { }
            #endregion Constructor, Destructor

            #region MemoryHelper2<UsbSylaRix> impl
                protected override void load(int address, ArraySegment<byte> buffer)
                {
                    // Makes up to 10 attempts: n starts at 10, and each failed attempt decrements
                    // it. After the tenth failure it reaches 0 and throws MalfunctionNsException,
                    // with 5 ms pauses between attempts. An empty buffer returns at once without a
                    // request.
                    if (buffer.Count < 1) return;
                    int n = 0x0A;
                    while (true)
                    {
                        try
                        {
                            // Only DeviceErrorException is retried. Any other exception leaves the
                            // loop and propagates.
                            UsbHelper.VendorDeviceRequestInThrow(device.usbDeviceInterface, VR_EEPROM, (ushort)address, 0, buffer);
                            return;
                        }
                        catch (DeviceErrorException) { }
                        if (--n == 0) throw new MalfunctionNsException(new DeviceErrorDescriptor(0x20000001, "EEPROM load error"));
                        Thread.Sleep(5);
                    }
                }

                protected override void save(int address, ArraySegment<byte> buffer)
                {
                    if (buffer.Count < 1) return;
                    // A single byte is sent in the request's index field with no data stage.
                    // Longer buffers are sent as the data stage with index 0. Both paths try up to
                    // 10 times, waiting 5 ms after each attempt, whether it succeeded or failed.
                    if (buffer.Count == 1)
                    {
                        byte singleByte = buffer.Array[buffer.Offset];
                        for (int i = 0; i < 0x0A; i++)
                        {
                            try
                            {
                                device.usbDeviceInterface.VendorDeviceRequestOutThrow(VR_EEPROM, (ushort)address, singleByte);
                                Thread.Sleep(5);
                                return;
                            }
                            catch (DeviceErrorException) { }
                            Thread.Sleep(5);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 0x0A; i++)
                        {
                            try
                            {
                                device.usbDeviceInterface.VendorDeviceRequestOutThrow(VR_EEPROM, (ushort)address, 0, buffer);
                                Thread.Sleep(5);
                                return;
                            }
                            catch (DeviceErrorException) { }
                            Thread.Sleep(5);
                        }
                    }
                    // Reached only when all 10 attempts of the chosen path failed with
                    // DeviceErrorException.
                    throw new MalfunctionNsException(new DeviceErrorDescriptor(0x20000000, "EEPROM save error"));
                }
            #endregion MemoryHelper2<UsbSylaRix> impl
            }
            #endregion EEPROM
        #endregion Memory

        /// <summary>
        /// Device error that carries the stall cause code. The message always includes the code,
        /// and adds the details text when the second constructor is used.
        /// </summary>
        protected class StallException : DeviceErrorException
        {
            public readonly ushort StallCause;

            public StallException(ushort stallCause)
                : base(new DeviceErrorDescriptor(string.Format("USB vendor request STALL cause {0}.", stallCause)))
            {
                StallCause = stallCause;
            }

            public StallException(ushort stallCause, string details)
                : base(new DeviceErrorDescriptor(string.Format("USB vendor request STALL cause {0}. {1}", stallCause, details)))
            {
                StallCause = stallCause;
            }
        }
    }
}
}
