/*
 * Drives NSUSB2 against a SimUsb device model installed as its only driver: enumeration, locking
 * while active, an interrupt OUT byte, and an isochronous stream in direct mode. IsoInSource stops
 * after 48 packets, so the stream ends in a DataTimeout report with a null buffer, which the test
 * waits for before checking the collected payload.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MelraVex.Devices;
using MelraVex.Hardware.Usb;
using SimUsb;
using Xunit;

public class NSUSB2Tests
{
    static readonly byte[] DeviceDescriptor =
        { 18, 1, 0x00, 0x02, 0, 0, 0, 64, 0xCA, 0xAC, 0x12, 0x84, 0x00, 0x01, 0, 0, 3, 1 };

    // interface 0: alt 0 without endpoints, alt 1 with iso IN 0x81 (64 B) and interrupt OUT 0x02
    static readonly byte[] ConfigurationDescriptor =
    {
        9, 2, 41, 0, 1, 1, 0, 0x80, 50,
        9, 4, 0, 0, 0, 0xFF, 0, 0, 0,
        9, 4, 0, 1, 2, 0xFF, 0, 0, 0,
        7, 5, 0x81, 0x01, 64, 0, 1,
        7, 5, 0x02, 0x03, 64, 0, 1,
    };

    [Fact]
    public void StreamsIsochronousDataOfSimulatedDevice()
    {
        var model = new SimUsbDeviceModel(DeviceDescriptor, ConfigurationDescriptor);
        model.SetString(3, "SN1");
        // packet n: 11-bit microframe counter (step 8), an unread service byte, then two payload bytes;
        // after three 16-packet URBs the device falls silent
        model.IsoInSource = (ep, n) => n >= 48 ? null
            : new SimIsoPacket(new byte[] { (byte)(n * 8), (byte)(n * 8 >> 8 & 7), 0, (byte)n, (byte)n });
        var driver = new SimUsbDriver();
        driver.Devices.Add(model);
        // Drivers is static, so clearing it keeps drivers set up elsewhere out of enumeration;
        // tests in this assembly do not run in parallel.
        NSUSB2.Drivers.Clear();
        NSUSB2.Drivers.Add(driver);

        NSUSB2DeviceInfo info = Assert.Single(NSUSB2.EnumerateDevices(0, ""));
        Assert.Equal(0x8412, info.PID);
        Assert.Equal("SN1", info.SerialNumber);
        Assert.Empty(NSUSB2.EnumSerials(0x8400));

        var usb = new NSUSB2 { PID = 0x8412, SerialNumber = "SN1", DirectDataTransmition = true, ServiceInfoSize = 3 };
        var data = new List<byte>();
        var errors = new BlockingCollection<byte[]>();
        usb.DeviceData += (s, pipe, buffer, counter, status) =>
        {
            if (status == USB2DataStatus.OK) data.AddRange(buffer);
            else if (status == USB2DataStatus.DataTimeout) errors.Add(buffer);
        };
        usb.Active = true;
        // Opening locks the simulated device; Close at the end releases it.
        Assert.True(model.IsLocked);
        usb.SetInterface(0, 1);
        usb.SendByte(0x22);
        Assert.Equal(new byte[] { 0x22 }, model.DequeueOut(0x02, 1000));

        object reading = usb.StartAsyncIsohronousReading(0, 16, 10, UsbSpeed.High);
        // By now data holds packets 8 to 47, each 5 bytes minus ServiceInfoSize 3 = 2, so packet 8
        // adds 8, 8 and packet 47 adds 47, 47: 80 bytes.
        Assert.True(errors.TryTake(out byte[] none, 10000));
        Assert.Null(none);
        // the first 8 packets are dropped, the service bytes stripped
        Assert.Equal(Enumerable.Range(8, 40).SelectMany(n => new[] { (byte)n, (byte)n }), data);
        usb.StopAsyncReading(reading);
        usb.Close();
        Assert.False(model.IsLocked);
    }
}
