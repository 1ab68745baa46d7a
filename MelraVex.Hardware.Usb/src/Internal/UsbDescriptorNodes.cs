/*
 * Turns a raw configuration descriptor into a tree by walking it descriptor by descriptor, using
 * each descriptor's length byte to reach the next. Interface descriptors are grouped by
 * bInterfaceNumber, and each endpoint descriptor is attached to the most recent interface
 * descriptor. Any length that does not fit throws IncorrectNsException.
 */
using System.Collections.Generic;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Usb.Internal
{
    /// <summary>
    /// Разобранный дескриптор конфигурации: интерфейсы в порядке появления, у каждого - его настройки.
    /// </summary>
    internal class UsbConfigurationDescriptorNode
    {
        public readonly UsbConfigurationDescriptor UsbConfigurationDescriptor;
        public readonly UsbInterfaceDescriptorNode[][] Interfaces;

        private UsbConfigurationDescriptorNode(UsbConfigurationDescriptor descriptor, UsbInterfaceDescriptorNode[][] interfaces)
        {
            UsbConfigurationDescriptor = descriptor;
            Interfaces = interfaces;
        }

        /// <summary>
        /// Parses the whole configuration descriptor as GetConfigurationDescriptorRaw reads it (type and
        /// wTotalLength are checked there). Interface descriptors with the same bInterfaceNumber are
        /// the alternate settings of one interface; endpoint descriptors belong to the interface
        /// descriptor before them; other descriptors (class-specific, association) are skipped.
        /// </summary>
        public static UsbConfigurationDescriptorNode Parse(byte[] raw)
        {
            // The header fields are read from raw[0..8], so bLength must cover at least the
            // standard configuration header.
            if (raw[0] < UsbDescriptorLength.CONFIGURATION)
                throw incorrect();

            // wTotalLength is little-endian; for example, bytes 0x20 and 0x00 give 32.
            var cfg = new UsbConfigurationDescriptor
            {
                bLength = raw[0], bDescriptorType = raw[1], wTotalLength = (ushort)(raw[2] | raw[3] << 8),
                bNumInterfaces = raw[4], bConfigurationValue = raw[5], iConfiguration = raw[6], bmAttributes = raw[7], MaxPower = raw[8],
            };

            var groups = new List<List<UsbInterfaceDescriptorNode>>();
            UsbInterfaceDescriptorNode current = null;
            // The walk starts right after the header and advances by each bLength; for example, a
            // 9-byte header and a 9-byte interface put the next descriptor at 18, and a 7-byte
            // endpoint after it puts the next at 25.
            for (int pos = raw[0]; pos < raw.Length; pos += raw[pos])
            {
                int len = raw[pos];
                // A length below 2 would not reach the type byte, and a length of 0 would never
                // advance pos; a length past the end marks a truncated descriptor.
                if (len < 2 || len > raw.Length - pos) throw incorrect();
                switch ((UsbStandardDescriptorType)raw[pos + 1])
                {
                    case UsbStandardDescriptorType.INTERFACE:
                        if (len < UsbDescriptorLength.INTERFACE) throw incorrect();
                        current = new UsbInterfaceDescriptorNode(new UsbInterfaceDescriptor
                        {
                            bLength = raw[pos], bDescriptorType = raw[pos + 1], bInterfaceNumber = raw[pos + 2], bAlternateSetting = raw[pos + 3],
                            bNumEndpoints = raw[pos + 4], bInterfaceClass = raw[pos + 5], bInterfaceSubClass = raw[pos + 6],
                            bInterfaceProtocol = raw[pos + 7], iInterface = raw[pos + 8],
                        });
                        // The groups keep the order in which each interface number first appears,
                        // and settings keep their order in the data rather than being sorted by
                        // bAlternateSetting.
                        var group = groups.Find(g => g[0].UsbInterfaceDescriptor.bInterfaceNumber == current.UsbInterfaceDescriptor.bInterfaceNumber);
                        if (group == null) groups.Add(group = new List<UsbInterfaceDescriptorNode>());
                        group.Add(current);
                        break;
                    case UsbStandardDescriptorType.ENDPOINT:
                        // An endpoint with no interface descriptor before it has no owner, so it
                        // is rejected.
                        if (len < UsbDescriptorLength.ENDPOINT || current == null) throw incorrect();
                        current.Endpoints.Add(new UsbEndpointDescriptor
                        {
                            bLength = raw[pos], bDescriptorType = raw[pos + 1], bEndpointAddress = raw[pos + 2], bmAttributes = raw[pos + 3],
                            wMaxPacketSize = (ushort)(raw[pos + 4] | raw[pos + 5] << 8), bInterval = raw[pos + 6],
                        });
                        break;
                }
            }
            // Each group becomes one row, so Interfaces[i][j] is setting j of the i-th interface
            // found.
            return new UsbConfigurationDescriptorNode(cfg, groups.ConvertAll(g => g.ToArray()).ToArray());
        }

        private static IncorrectNsException incorrect()
        {
            // Every parsing failure gives this same message.
            return new IncorrectNsException(new DeviceErrorDescriptor("USB configuration descriptor is malformed"));
        }
    }

    /// <summary>
    /// Разобранный дескриптор одной настройки интерфейса с дескрипторами ее точек доступа.
    /// </summary>
    internal class UsbInterfaceDescriptorNode
    {
        public readonly UsbInterfaceDescriptor UsbInterfaceDescriptor;
        /// <summary>
        /// Filled by Parse; its count is not checked against bNumEndpoints.
        /// </summary>
        public readonly List<UsbEndpointDescriptor> Endpoints = new List<UsbEndpointDescriptor>();

        public UsbInterfaceDescriptorNode(UsbInterfaceDescriptor descriptor)
        {
            UsbInterfaceDescriptor = descriptor;
        }
    }
}
