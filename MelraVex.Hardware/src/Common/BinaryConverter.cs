/*
 * Packs and unpacks 16-, 24- and 32-bit integers by shifting single bytes, so the result does not
 * depend on the host byte order.
 */
namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Reads and writes integers in a given byte order.
	/// </summary>
	public static class BinaryConverter
	{
		public static short ToSInt16_LittleEndian(byte[] buffer, int offset)
		{
			// The cast to short restores the sign: bytes 0xFE, 0xFF give 0xFFFE, which reads as
			// -2.
			return (short)(buffer[offset] | buffer[offset + 1] << 8);
		}

		public static ushort ToUInt16_LittleEndian(byte[] buffer, int offset)
		{
			return (ushort)(buffer[offset] | buffer[offset + 1] << 8);
		}

		public static ushort ToUInt16_BigEndian(SubArray<byte> buffer, int offset)
		{
			return (ushort)(buffer[offset] << 8 | buffer[offset + 1]);
		}

		public static uint ToUInt24_BigEndian(SubArray<byte> buffer, int offset)
		{
			// Bytes 0x01, 0x02, 0x03 give 0x010203 (66051); the SubArray indexer throws
			// ArgumentOutOfRangeException if offset + 2 is not below Count.
			return (uint)(buffer[offset] << 16 | buffer[offset + 1] << 8 | buffer[offset + 2]);
		}

		public static void FromInt16_LittleEndian(byte[] buffer, int offset, ushort value)
		{
			buffer[offset] = (byte)value;
			buffer[offset + 1] = (byte)(value >> 8);
		}

		public static void FromInt16_BigEndian(byte[] buffer, int offset, ushort value)
		{
			buffer[offset] = (byte)(value >> 8);
			buffer[offset + 1] = (byte)value;
		}

		public static void FromInt32_BigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}
	}
}
