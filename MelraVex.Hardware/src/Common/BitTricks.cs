namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Bit helpers used by <see cref="CRC"/>.
	/// </summary>
	public static class BitTricks
	{
		/// <summary>
		/// Mask of the low <paramref name="width"/> bits (width 0..32).
		/// </summary>
		public static int Bitmask(int width)
		{
			return (int)((1L << width) - 1);
		}

		/// <summary>
		/// Reverses the order of the low <paramref name="bits"/> bits of value; higher bits are dropped.
		/// </summary>
		public static int Reflect(int value, int bits)
		{
			int r = 0;
			for (int i = 0; i < bits; i++)
			{
				r = (r << 1) | (value & 1);
				value >>= 1;
			}
			return r;
		}
	}
}
