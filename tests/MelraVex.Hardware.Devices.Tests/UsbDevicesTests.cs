/*
 * Opens simulated USB devices through the library and checks how each device class takes and
 * releases its device-side lock, how failed opens leave nothing locked, how a power unit is paired
 * and how EEPROM reads retry. Each test adds models with Sim handlers to a SimUsbDriver and wraps
 * the driver in a device type whose creator builds the class under test. The assertions read model
 * state such as IsLocked, descriptor bytes and request logs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices;
using MelraVex.Hardware.Devices.Base;
using MelraVex.Hardware.Usb;
using SimUsb;
using Xunit;

namespace MelraVex.Hardware.Devices.Tests
{
    public class UsbDevicesTests
    {
        const ushort VID = 0x1234, PID = 0x0001;

        /// <summary>
        /// The type sees only devices on this driver whose VID and PID match the constants, so the
        /// second model with PID 0x0002 is left out of the serial list.
        /// </summary>
        static IUsbSylaRixType type(SimUsbDriver driver, UsbSylaRixType.DeviceCreatorDelegate creator) =>
            new UsbSylaRixType(new UsbDriver[] { driver }, VID, PID, "Test device", creator);

        [Fact]
        public void TordenoDeviceIsListedOpenedLockedAndReleased()
        {
            var driver = new SimUsbDriver();
            var log = new List<byte>();
            var model = Sim.Add(driver, VID, PID, "SN1", Sim.Tordeno(log));
            Sim.Add(driver, VID, 0x0002, "OTHER", Sim.Tordeno());
            var t = type(driver, a => new TordenoDevice(a));

            Assert.Equal(new[] { "SN1" }, t.GetSerialNumbers());
            Assert.Null(t.OpenDevice("SN2", null));

            var device = (TordenoDevice)t.OpenDevice("SN1", null);
            Assert.True(model.IsLocked);
            // Opening sends exactly one handler request, the 0xC1 lock, and Close adds only 0xC2.
            Assert.Equal(new byte[] { 0xC1 }, log);
            Assert.Throws<DeviceIsLockedNsException>(() => t.OpenDevice("SN1", null));

            device.Close();
            Assert.False(model.IsLocked);
            Assert.Equal(new byte[] { 0xC1, 0xC2 }, log);
            Assert.Throws<ObjectDisposedException>(() => device.GetCurrentUsbFrameNumber(out _));
        }

        [Fact]
        public void TordenoDeviceRefusingTheLockIsNotOpened()
        {
            var driver = new SimUsbDriver();
            // This handler answers every request with 0, so the 0xC1 lock is refused, and the
            // failed open must leave the model unlocked.
            var model = Sim.Add(driver, VID, PID, "SN1", (isIn, req, v, i, d) => new byte[] { 0 });
            Assert.Throws<DeviceIsLockedNsException>(() => type(driver, a => new TordenoDevice(a)).OpenDevice("SN1", null));
            Assert.False(model.IsLocked);
        }

        [Fact]
        public void RomanovDeviceLocksByClearingTheManufacturerString()
        {
            var driver = new SimUsbDriver();
            SimUsbDeviceModel model = null;
            // model is declared first so the handler can reach it. Request 0xB2 stores its index
            // into byte 14, the manufacturer string index, so opening sets it to 0 and closing
            // sets it back to 1.
            model = Sim.Add(driver, VID, PID, "SN1", (isIn, req, value, index, data) =>
            {
                if (req != 0xB2) return null;
                model.DeviceDescriptor[14] = (byte)index;
                return new byte[0];
            });
            var t = type(driver, a => new RomanovDevice(a));

            var device = t.OpenDevice("SN1", null);
            Assert.Equal(0, model.DeviceDescriptor[14]);
            device.Close();
            Assert.Equal(1, model.DeviceDescriptor[14]);

            // Another host holds the device: its manufacturer string is already gone.
            model.DeviceDescriptor[14] = 0;
            Assert.Throws<DeviceIsLockedNsException>(() => t.OpenDevice("SN1", null));
            // When the index is already 0, the open reports a lock held elsewhere and does not
            // lock the model itself.
            Assert.False(model.IsLocked);
        }

        [Fact]
        public void DriverWithoutLockingNeedsADeviceSideLock()
        {
            // A driver restricted from Locking requires a device-side lock. PlainDevice has none
            // and fails with a plain Exception, while TordenoDevice, whose 0xC1 request
            // Sim.Tordeno grants, opens and closes.
            var driver = new SimUsbDriver(restrictions: UsbDriverRestrictions.Locking);
            var model = Sim.Add(driver, VID, PID, "SN1", Sim.Tordeno());

            var e = Assert.Throws<Exception>(() => type(driver, a => new PlainDevice(a)).OpenDevice("SN1", null));
            Assert.Contains("блокировку", e.Message);
            type(driver, a => new TordenoDevice(a)).OpenDevice("SN1", null).Close();
        }

        [Fact]
        public void ExtDeviceReadsItsSpeedAndIsClosedWhenItCannot()
        {
            var driver = new SimUsbDriver();
            byte? speed = (byte)UsbSpeed.High;
            // Request 0xC3 returns the speed byte while speed is set. Once speed is null the
            // handler returns null, the open fails with a DeviceErrorException, and the model is
            // left unlocked.
            var model = Sim.Add(driver, VID, PID, "SN1", Sim.Tordeno(next: (isIn, req, v, i, d) => req == 0xC3 && speed != null ? new[] { speed.Value } : null));
            var t = type(driver, a => new TordenoExtDevice(a));

            var device = (TordenoExtDevice)t.OpenDevice("SN1", null);
            Assert.Equal(UsbSpeed.High, device.Speed);
            device.Close();

            speed = null;
            Assert.ThrowsAny<DeviceErrorException>(() => t.OpenDevice("SN1", null));
            Assert.False(model.IsLocked);
        }

        [Fact]
        public void PowerUnitIsPairedBySerialNumber()
        {
            var driver = new SimUsbDriver();
            var main = Sim.Add(driver, VID, PID, "AB12", Sim.Tordeno());
            // The power unit's serial string names VID 1234 and the main serial AB12, and that is
            // what pairs it with AB12. Opening the main device locks the power unit as well, and
            // Close unlocks it.
            var power = Sim.Add(driver, 0xACCA, 0x8000, "1234:0007,0001:AB12", Sim.Tordeno());
            IUsbSylaRixType t = new PowerUsbSylaRixType(new UsbDriver[] { driver }, VID, PID, "Test device", a => new TordenoDevice(a));

            var device = (TordenoDevice)t.OpenDevice("AB12", null);
            Assert.NotNull(device.PowerUnit);
            Assert.True(power.IsLocked && main.IsLocked);
            device.Close();
            Assert.False(power.IsLocked);

            // The power unit names another vendor: not paired, only a debug open goes on without it.
            power.SetString(3, "4321:0001:AB12");
            var e = Assert.Throws<MalfunctionNsException>(() => t.OpenDevice("AB12", null));
            Assert.Equal(0x02000013, e.ErrorDescriptor.ErrorCode);
            Assert.False(string.IsNullOrEmpty(e.ErrorDescriptor.Message));
            // The third argument, true, is the debug open: it succeeds and leaves PowerUnit null.
            device = (TordenoDevice)t.OpenDevice("AB12", null, true);
            Assert.Null(device.PowerUnit);
            device.Close();
        }

        [Fact]
        public void EepromIsReadAndWrittenByVendorRequestE0()
        {
            var driver = new SimUsbDriver();
            var eeprom = new byte[0x10000];
            int failures = 0, reads = 0;
            Sim.Add(driver, VID, PID, "SN1", Sim.Tordeno(next: (isIn, req, value, index, data) =>
            {
                if (req != 0xE0) return null;
                // The first `failures` IN requests return null as failed reads. reads counts every
                // IN request, so with failures = 9 the tenth read succeeds, and with failures = 10
                // the load fails after exactly 10 reads.
                if (isIn && ++reads <= failures) return null;
                if (isIn) return new ArraySegment<byte>(eeprom, value, data.Length).ToArray();
                // An OUT request with no data writes index as a single byte at value; otherwise
                // the data is copied in starting at value.
                if (data.Length == 0) eeprom[value] = (byte)index;
                else data.CopyTo(eeprom, value);
                return new byte[0];
            }));
            var device = (TordenoDevice)type(driver, a => new TordenoDevice(a)).OpenDevice("SN1", null);
            IMemory memory = device.CreateEeprom();

            memory.Save(0x100, new ArraySegment<byte>(new byte[] { 0x5A }));
            memory.Save(0x101, new ArraySegment<byte>(new byte[] { 1, 2, 3 }));
            var buffer = new byte[4];
            memory.Load(0x100, new ArraySegment<byte>(buffer));
            Assert.Equal(new byte[] { 0x5A, 1, 2, 3 }, buffer);

            failures = 9; reads = 0;
            memory.Load(0x100, new ArraySegment<byte>(buffer));
            failures = 10; reads = 0;
            Assert.Throws<MalfunctionNsException>(() => memory.Load(0x100, new ArraySegment<byte>(buffer)));
            Assert.Equal(10, reads);
            // 0xFFFE plus 4 bytes runs past the 0x10000-byte range.
            Assert.Throws<ArgumentOutOfRangeException>(() => memory.Load(0xFFFE, new ArraySegment<byte>(buffer)));
            device.Close();
        }
    }
}
