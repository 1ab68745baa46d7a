/*
 * Wraps a device memory of fixed size. The explicit IMemory Load and Save first check the address
 * and buffer against that size, then pass the call to the abstract load or save of a subclass.
 */
using System;

namespace MelraVex.Hardware.Devices.Base
{
	/// <summary>
	/// Память устройства заданного размера: проверяет адрес и размер буфера и передаёт обращение наследнику.
	/// </summary>
	public abstract class MemoryHelper2<T> : IMemory
	{
		protected readonly T device;
		private readonly int size;

		protected MemoryHelper2(T device, int size)
		{
			if (device == null) throw new ArgumentNullException(nameof(device));
			// A size of 0 is accepted. Then only an empty buffer at address 0 passes the check.
			if (size < 0) throw new ArgumentOutOfRangeException(nameof(size));
			this.device = device;
			this.size = size;
		}

		int IMemory.CapSize { get { return size; } }

		void IMemory.Load(int address, ArraySegment<byte> buffer)
		{
			check(address, buffer);
			load(address, buffer);
		}

		void IMemory.Save(int address, ArraySegment<byte> buffer)
		{
			check(address, buffer);
			save(address, buffer);
		}

		private void check(int address, ArraySegment<byte> buffer)
		{
			if (buffer.Array == null) throw new ArgumentNullException(nameof(buffer));
			// Compares against size - address rather than adding address and Count, so the sum
			// cannot overflow. With size 256 and address 250, a 6-byte buffer passes and a 7-byte
			// one throws. An address equal to size is allowed only with an empty buffer.
			if (address < 0 || address > size || buffer.Count > (size - address)) throw new ArgumentOutOfRangeException();
		}

		protected abstract void load(int address, ArraySegment<byte> buffer);
		protected abstract void save(int address, ArraySegment<byte> buffer);
	}
}
