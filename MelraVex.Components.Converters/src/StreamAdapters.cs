using System;
using System.IO;

namespace MelraVex.Components.Converters
{
	/// <summary>
	/// Reads little-endian 16-bit samples (EDF) from a stream.
	/// </summary>
	public class ShortAdapter
	{
		private readonly Stream stream;

		public ShortAdapter(Stream stream)
		{
			this.stream = stream;
		}

		/// <summary>
		/// Reads up to count values; returns the number of whole values read.
		/// </summary>
		public int Read(short[] values, int count)
		{
			byte[] bytes = new byte[count * 2];
			int n = StreamAdapter.ReadFully(stream, bytes) / 2;
			for (int i = 0; i < n; i++)
				values[i] = (short)(bytes[2 * i] | (bytes[2 * i + 1] << 8));
			return n;
		}
	}

	/// <summary>
	/// Reads little-endian 24-bit samples (BDF) from a stream, sign-extended to int.
	/// </summary>
	public class Int24Adapter
	{
		private readonly Stream stream;

		public Int24Adapter(Stream stream)
		{
			this.stream = stream;
		}

		/// <summary>
		/// Reads up to count values; returns the number of whole values read.
		/// </summary>
		public int Read(int[] values, int count)
		{
			byte[] bytes = new byte[count * 3];
			int n = StreamAdapter.ReadFully(stream, bytes) / 3;
			for (int i = 0; i < n; i++)
				values[i] = ((bytes[3 * i] | (bytes[3 * i + 1] << 8) | (bytes[3 * i + 2] << 16)) << 8) >> 8;
			return n;
		}
	}

	static class StreamAdapter
	{
		internal static int ReadFully(Stream stream, byte[] buffer)
		{
			int total = 0, read;
			while (total < buffer.Length && (read = stream.Read(buffer, total, buffer.Length - total)) > 0)
				total += read;
			return total;
		}
	}
}
