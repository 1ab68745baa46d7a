using System;
using System.Collections.Generic;
using System.Linq;
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;
using SimUsb;
using Xunit;

public class UsbTests
{
    static byte[] DeviceDescriptor(byte iSerial = 3) =>
        new byte[] { 18, 1, 0, 2, 0xFF, 0, 0, 64, 0xCA, 0xAC, 0x01, 0x80, 0x00, 0x01, 1, 2, iSerial, 1 };

    // interface 0: alt 0 bulk IN 0x81 + bulk OUT 0x02, a class-specific descriptor, alt 1 iso IN 0x83
    // (1024 bytes x 3 per microframe) + interrupt OUT 0x04; interface 1: interrupt IN 0x85
    static byte[] ConfigurationDescriptor(int totalLength = 76) => new byte[]
    {
        9, 2, (byte)totalLength, 0, 2, 1, 0, 0x80, 50,
        9, 4, 0, 0, 2, 0xFF, 0, 0, 0,
        7, 5, 0x81, 2, 0, 2, 0,
        7, 5, 0x02, 2, 0, 2, 0,
        5, 0x24, 0, 0x10, 1,
        9, 4, 0, 1, 2, 0xFF, 0, 0, 0,
        7, 5, 0x83, 1, 0x00, 0x14, 1,
        7, 5, 0x04, 3, 64, 0, 1,
        9, 4, 1, 0, 1, 0xFF, 0, 0, 0,
        7, 5, 0x85, 3, 8, 0, 10,
    };

    static (SimUsbDriver, SimUsbDeviceModel) Plug(UsbDriverRestrictions restrictions = 0)
    {
        var driver = new SimUsbDriver(restrictions);
        var model = driver.Add(new SimUsbDeviceModel(DeviceDescriptor(), ConfigurationDescriptor()));
        model.SetString(2, "Прибор");
        model.SetString(2, "Device", UsbLanguageId.Russian);
        model.SetString(3, "SN-1");
        return (driver, model);
    }

    static IUsbDevice Open(SimUsbDriver driver) => driver.DevicesEnumerator.WhereVidPidDisposeOther(0xACCA, 0x8001).TakeFirst();

    [Fact]
    public void EnumeratesDeviceAndReadsDescriptorsAndTree()
    {
        var (driver, _) = Plug();
        driver.Add(new SimUsbDeviceModel(new byte[] { 18, 1, 0, 2, 0, 0, 0, 64, 0xCA, 0xAC, 0x02, 0x80, 0, 1, 0, 0, 0, 1 }, ConfigurationDescriptor()));
        using (var device = Open(driver))
        {
            Assert.Equal(0x8001, device.DeviceDescriptor.idProduct);
            Assert.Equal("Прибор", device.GetStringDescriptor(2));
            Assert.Equal("SN-1", device.GetStringDescriptor(device.DeviceDescriptor.iSerialNumber));
            Assert.Equal(new[] { UsbLanguageId.EnglishUnitedStates, UsbLanguageId.Russian }, device.GetStringDescriptorLanguageIdList());

            var interfaces = device.Configurations.Single().Interfaces;
            Assert.Equal(2, interfaces.Count);
            Assert.Equal(2, interfaces[0].AlternateSettings.Count);
            var alt0 = interfaces[0].AlternateSettings[0].Endpoints;
            var alt1 = interfaces[0].AlternateSettings[1].Endpoints;
            Assert.IsAssignableFrom<IUsbEndpointBulkIn>(alt0[0]);
            Assert.IsAssignableFrom<IUsbEndpointBulkOut>(alt0[1]);
            Assert.IsAssignableFrom<IUsbEndpointIsochronousIn>(alt1[0]);
            Assert.Equal(3072, alt1[0].UsbEndpointDescriptor.MaxPacketSize);
            Assert.IsAssignableFrom<IUsbEndpointInterruptOut>(alt1[1]);
            Assert.IsAssignableFrom<IUsbEndpointInterruptIn>(interfaces[1].AlternateSettings[0].Endpoints.Single());
        }
    }

    [Fact]
    public void SerialNumberFilterSelectsStringsEmptiesAndNulls()
    {
        var driver = new SimUsbDriver();
        driver.Add(new SimUsbDeviceModel(DeviceDescriptor(), ConfigurationDescriptor())).SetString(3, "A1");
        driver.Add(new SimUsbDeviceModel(DeviceDescriptor(0), ConfigurationDescriptor()));
        driver.Add(new SimUsbDeviceModel(DeviceDescriptor(), ConfigurationDescriptor())).SetString(3, "");
        driver.Add(new SimUsbDeviceModel(DeviceDescriptor(), ConfigurationDescriptor()));  // stalls: skipped

        Assert.Equal(new[] { "A1" }, driver.DevicesEnumerator.GetSerialNumbersAndDispose());
        Assert.Equal(new[] { "A1", null, "" }, driver.DevicesEnumerator.GetSerialNumbersAndDispose(SerialNumberFilter.All));
        Assert.Equal(new[] { "" }, driver.DevicesEnumerator.GetSerialNumbersAndDispose(SerialNumberFilter.Empties));
    }

    [Fact]
    public void VendorRequestsAndBulkTransfers()
    {
        var (driver, model) = Plug();
        model.VendorRequestHandler = (isIn, request, value, index, data) =>
            request != 0xE0 ? null : isIn ? new[] { (byte)value, (byte)(value >> 8), (byte)index } : data;
        model.OutHandler = (ep, data) => model.EnqueueIn(0x81, data.Reverse().ToArray());
        using (var device = Open(driver))
        {
            device.SetConfigurationIfSupportedElseGetConfiguration(0);
            Assert.Equal(new byte[] { 0x34, 0x12 }, device.VendorDeviceRequestInBytes(2, 0xE0, 0x1234));
            Assert.ThrowsAny<DeviceErrorException>(() => device.VendorDeviceRequestInBytes(4, 0xE0));   // short reply
            Assert.ThrowsAny<DeviceErrorException>(() => device.VendorDeviceRequestInByte(0xE1));       // stall
            device.VendorDeviceRequestOutThrow(0xE0, 0, 0, new ArraySegment<byte>(new byte[] { 1 }));

            var endpoints = device.GetUsbEnpoint(null, 0, null, 0).OwnerUsbAlternateSetting.Endpoints;
            endpoints[1].AsBulkOut().WriteDataThrow(new ArraySegment<byte>(new byte[] { 1, 2, 3 }));
            var buffer = new byte[8];
            Assert.Equal(3, endpoints[0].AsBulkIn().ReadDataThrow(new ArraySegment<byte>(buffer, 2, 6)));
            Assert.Equal(new byte[] { 0, 0, 3, 2, 1, 0, 0, 0 }, buffer);

            var error = Assert.Throws<DeviceInterfaceErrorNsException>(() => endpoints[1].AsBulkIn());
            Assert.Equal("Ошибка интерфейса", error.ErrorDescriptor.Message);
            Assert.Throws<ParametersErrorNsException>(() => endpoints[1].AsBulkOut().WriteDataThrow(new ArraySegment<byte>(new byte[65536])));
        }
    }

    [Fact]
    public void IsochronousStreamDeliversPacketsWithInfos()
    {
        var (driver, model) = Plug();
        model.IsoInSource = (ep, n) => n >= 4 ? null
            : new SimIsoPacket(new[] { (byte)n, ep }, n == 1 ? USBD_STATUS.USBD_STATUS_CRC : USBD_STATUS.USBD_STATUS_SUCCESS);
        using (var device = Open(driver))
        {
            var ifc = device.CurrentConfiguration.Interfaces[0];
            var bulkIn = ifc.CurrentAlternateSetting.Endpoints[0];
            var changed = new List<object>();
            bulkIn.IsValidChanged += (s, e) => changed.Add(s);
            ifc.SetAlternateSettingThrow(1);
            Assert.Equal(new object[] { bulkIn }, changed);
            Assert.False(bulkIn.IsValid);
            Assert.Throws<InvalidOperationNsException>(() => bulkIn.ResetPipeThrow());

            var iso = device.GetUsbEnpoint(0, 0, null, 0).AsIsochronousIn();
            iso.StreamStartThrow(4, 2);
            var data = new byte[2 * 3072];
            var infos = new UsbIsoPacketInfo[2];
            iso.StreamReadDataThrow(data, infos, out bool empty);
            Assert.False(empty);
            Assert.Equal(new byte[] { 0, 0x83, 1, 0x83 }, new[] { data[0], data[1], data[3072], data[3073] });
            Assert.Equal(new[] { 2, 2 }, infos.Select(i => i.Length));
            Assert.Equal(USBD_STATUS.USBD_STATUS_CRC, infos[1].Status);
            iso.StreamReadDataThrow(data, infos, out empty);
            iso.StreamReadDataThrow(data, infos, out empty);
            Assert.True(empty);
            iso.StreamStop();
            Assert.Throws<InvalidOperationException>(() => iso.StreamReadDataThrow(data, infos, out empty));
        }
    }

    [Fact]
    public void ConfigurationDescriptorOfWrongSizeIsRejected()
    {
        var driver = new SimUsbDriver();
        driver.Add(new SimUsbDeviceModel(DeviceDescriptor(), ConfigurationDescriptor(80)));
        using (var device = driver.DevicesEnumerator.Single())
            Assert.Throws<IncorrectNsException>(() => device.Configurations);
    }

    [Fact]
    public void DriverRestrictionsDecideConfigurationFrameAndSpeed()
    {
        var (free, model) = Plug();
        using (var device = Open(free))
        using (var second = Open(free))
        {
            Assert.True(device.UnconfigureIfSupported());
            Assert.Equal(-1, device.CurrentConfigurationIndex);
            device.SetConfigurationIfSupportedElseGetConfiguration(0);
            Assert.True(device.CurrentConfiguration.IsValid);
            Assert.True(device.Lock());
            Assert.False(second.Lock());
            Assert.Equal(UsbSpeed.High, device.GetUsbSpeed());
        }
        Assert.False(model.IsLocked);

        var (restricted, _) = Plug(UsbDriverRestrictions.ConfigurationSelection | UsbDriverRestrictions.FrameNumber | UsbDriverRestrictions.UsbSpeed);
        using (var device = Open(restricted))
        {
            var error = Assert.Throws<OperationNotSupportedNsException>(() => device.SetConfigurationThrow(0));
            Assert.Equal("Всегда установлена первая конфигурация. Сменить конфигурацию невозможно.", error.ErrorDescriptor.Message);
            Assert.True(device.UnconfigureIfSupported());
            device.SetConfigurationIfSupportedElseGetConfiguration(0);
            Assert.Equal(0, device.CurrentConfigurationIndex);
            Assert.Throws<OperationNotSupportedNsException>(() => device.GetFrameNumber());
            Assert.Throws<OperationNotSupportedNsException>(() => device.GetUsbSpeed());
        }
    }
}
