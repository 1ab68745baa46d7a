/*
 * Holds two IMemory wrappers that forward calls to another IMemory. MemoryRegionAdapter shows one
 * sub-range as memory of its own: it checks addresses against the region size and adds the region
 * offset. MemoryPageWriteAdapter passes loads through unchanged. It splits every multi-byte save
 * so that no single Save call crosses a page boundary.
 */
using System;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Base
{
	/// <summary>
	/// Представляет область указанной памяти как собственную память указанного размера
	/// </summary>
	public class MemoryRegionAdapter : IMemory
	{
		private readonly IMemory memory;
		private readonly int region_offset;
		private readonly int region_size;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="memory">Ссылка на адаптируемую память</param>
		/// <param name="region_offset">Смещение области памяти относительно начала указанной памяти</param>
		/// <param name="region_size">Размер области памяти (размер собственной памяти)</param>
		public MemoryRegionAdapter(
			IMemory memory,
			int region_offset,
			int region_size
			)
		{
			if (memory == null) throw new ArgumentNullException();

			// For example, with CapSize 1024, offset 256 and size 768 the region fits exactly.
			// Size 769 would throw.
			if (
				region_offset < 0 || region_offset > memory.CapSize ||
				region_size > (memory.CapSize - region_offset)
				) throw new ArgumentOutOfRangeException();

			this.memory = memory;
			this.region_offset = region_offset;
			this.region_size = region_size;
		}

		int IMemory.CapSize
		{
			get { return region_size; } 
		}

		void IMemory.Load(int address, ArraySegment<byte> buffer)
		{
			// The address may equal region_size only if the buffer is empty. For example, with
			// region_size 512 and offset 256, Load(500, 12 bytes) passes and reads at address 756
			// of the underlying memory, while 13 bytes would throw.
			if (address < 0 ||
				address > region_size ||
				buffer.Count > (region_size - address)
				) throw new ArgumentOutOfRangeException();

			memory.Load(address + region_offset, buffer);
		}

		void IMemory.Save(int address, ArraySegment<byte> buffer)
		{
			if (address < 0 ||
				address > region_size ||
				buffer.Count > (region_size - address)
				) throw new ArgumentOutOfRangeException();

			memory.Save(address + region_offset, buffer);
		}
	}

	/// <summary>
	/// Представляет память производящую запись данных непрерывно в пределах одной страницы.
	/// </summary>
	public class MemoryPageWriteAdapter : IMemory
	{
		private readonly IMemory memory;
		private readonly int page_size;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="memory">Ссылка на память производящую контролируемую запись</param>
		/// <param name="page_size_level">Уровень размера страниц</param>
		/// Размер страниц = 2 ** <paramref name="page_size_level"/>
		public MemoryPageWriteAdapter(IMemory memory, int page_size_level)
		{
			if (memory == null) throw new ArgumentNullException();
			if (page_size_level < 0) throw new ArgumentOutOfRangeException();

			this.memory = memory;
			// The page size is 2 to the power of the level. For example, level 4 gives 16 bytes.
			page_size = 1 << page_size_level;
		}

		int IMemory.CapSize
		{
			get { return memory.CapSize; }
		}

		void IMemory.Load(int address, ArraySegment<byte> buffer)
		{
			memory.Load(address, buffer);
		}

		void IMemory.Save(int address, ArraySegment<byte> buffer)
		{
			int bufferCount = buffer.Count;
			// A single byte can never cross a page boundary, so it goes straight through.
			if (bufferCount == 1)
			{
				memory.Save(address, buffer);
				return;
			}

			int arraySourceIndex = 0;

			// This gives the offset inside the page, and the next step turns it into the space
			// left in that page. For example, with page size 16, address 10 and 40 bytes, the
			// first save writes 6 bytes at 10. The loop then writes 16 bytes at 16 and 16 bytes at
			// 32, and the last save writes 2 bytes at 48.
			int remPageSpace = address & (page_size - 1);

			if (remPageSpace != 0)
			{
				remPageSpace = page_size - remPageSpace;

				if (remPageSpace >= bufferCount)
				{
					memory.Save(address, buffer);
					return;
				}

				memory.Save(address, buffer.ArrSeg(arraySourceIndex, remPageSpace));

				address += remPageSpace;
				arraySourceIndex += remPageSpace;
				bufferCount -= remPageSpace;
			}

			// The loop stops at count greater than page_size, so a remainder of exactly one page
			// is written by the final Save. arraySourceIndex moves by the same amount as address,
			// which keeps the source position and the target address in step.
			while (bufferCount > page_size)
			{
				memory.Save(address, buffer.ArrSeg(arraySourceIndex, page_size));

				address += page_size;
				arraySourceIndex += page_size;
				bufferCount -= page_size;
			}

			if (bufferCount > 0)
				memory.Save(address, buffer.ArrSeg(arraySourceIndex, bufferCount));
		}
	}
}
