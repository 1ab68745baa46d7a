/*
 * Computes table-driven CRCs for a configurable polynomial and width, in plain or reflected bit
 * order. The constructor builds a 256-entry table once. Compute then takes one byte per step,
 * combining the running value with the table entry that the byte selects. GetStdAlg creates one
 * instance per standard algorithm and reflection pair on first request and caches it, so later
 * callers share its table.
 */
using System;

namespace MelraVex.Hardware.Common
{
	public class CRC
	{
		private int[] _table;
		private int _mask;
		private int _width;
		private bool _refIn, _refOut;

		public enum StdAlgs
		{
			CRC16, CCITT, DNP, CRC32,
			CRC16_CCITT_FALSE = CCITT
		}

		private static readonly int[] stdPolinoms = new int[]
		{
		0x8005, // CRC16
		0x1021, // CCITT, Kermit
		0x3D65, // DNP
		0x04c11db7, // CRC32
		};

		private static readonly int[] stdWidths = new int[]
		{
		16, // CRC16
		16, // CCITT, Kermit
		16, // DNP
		32, // CRC32
		};

		/// <summary>
		/// Indexed as [algorithm, refIn, refOut]. The enum values 0 to 3 match the order of
		/// stdPolinoms and stdWidths, and CRC16_CCITT_FALSE shares slot 1 with CCITT.
		/// </summary>
		private static readonly CRC[,,] standartAlgorithms = new CRC[Enum.GetValues(typeof(StdAlgs)).Length, 2, 2];

		public static CRC GetStdAlg(StdAlgs alg)
		{
			return GetStdAlg(alg, false, false);
		}

		public static CRC GetStdAlg(StdAlgs alg, bool reflectedIn, bool reflectedOut)
		{
			int algInt = (int)alg;
			int refIn = reflectedIn ? 1 : 0;
			int refOut = reflectedOut ? 1 : 0;
			// Only the null check and the creation are locked, so at most one instance is stored
			// per slot; the read after the lock returns that stored instance.
			lock (standartAlgorithms)
			{
				if (standartAlgorithms[algInt, refIn, refOut] == null)
					standartAlgorithms[algInt, refIn, refOut] = new CRC(stdPolinoms[algInt], stdWidths[algInt], reflectedIn, reflectedOut);
			}
			return standartAlgorithms[algInt, refIn, refOut];
		}

		public CRC(int polinom, int width, bool refIn, bool refOut)
		{
			_table = generateTable(polinom, width, refIn);
			_width = width;
			_mask = BitTricks.Bitmask(width);
			_refIn = refIn;
			_refOut = refOut;
		}

		public int Compute(int crc, byte[] buffer)
		{
			return Compute(crc, new ArraySegment<byte>(buffer));
		}

		public int Compute(int crc, ArraySegment<byte> buffer)
		{
			int pos = buffer.Offset;
			int endPos = pos + buffer.Count;
			// The caller supplies the starting value, and no final XOR is applied, so any init or
			// xor-out convention is up to the caller.
			int curCrc = crc;
			if (!_refIn)
			{
				while (pos < endPos)
				{
					// For width 16, curCrc >> 8 brings the top CRC byte down to bits 0 to 7, and &
					// 0xFF discards bits that earlier shifts pushed above bit 15; the final &
					// _mask trims them from the result.
					curCrc = (curCrc << 8) ^ _table[((curCrc >> (_width - 8)) ^ buffer.Array[pos]) & 0xFF];
					pos++;
				}
			}
			else
			{
				curCrc = BitTricks.Reflect(curCrc, _width);
				while (pos < endPos)
				{
					// The & 0xFFFFFF clears the top eight bits that an arithmetic right shift
					// copies in from the sign bit when curCrc is negative, as it can be with width
					// 32.
					curCrc = ((curCrc >> 8) & 0xFFFFFF) ^ _table[(curCrc ^ buffer.Array[pos]) & 0xFF];
					pos++;
				}
			}
			if (_refIn ^ _refOut)
			{
				curCrc = BitTricks.Reflect(curCrc, _width);
			}
			return curCrc & _mask;
		}

		private static int[] generateTable(int polinom, int width, bool reflected)
		{
			int[] table = new int[256];
			int mask = BitTricks.Bitmask(width);
			int highBit = 1 << (width - 1);
			for (int divident = 0; divident < table.Length; divident++)
			{
				int curByte = divident;
				if (reflected)
				{
					curByte = BitTricks.Reflect(divident, 8);
				}
				// Places the byte in the top 8 bits of the width; for width 16 a byte 0x01 becomes
				// 0x0100 before the eight shift-and-XOR steps against highBit 0x8000.
				curByte <<= (width - 8);
				for (byte bit = 0; bit < 8; bit++)
				{
					bool doXor = (curByte & highBit) != 0;
					curByte <<= 1;
					if (doXor) curByte ^= polinom;
				}
				if (reflected)
				{
					curByte = BitTricks.Reflect(curByte, width);
				}
				// Bits shifted above the width stay in the int until this mask removes them.
				table[divident] = mask & curByte;
			}
			return table;
		}
	}
}
