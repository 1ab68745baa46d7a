using System;
using System.Runtime.InteropServices;

namespace MelraVex.Hardware.Common
{
	/// <summary>
	/// Часть массива: массив, смещение и число элементов.
	/// </summary>
	public struct SubArray<T>
	{
		public readonly T[] Array;
		public readonly int Offset;
		public readonly int Count;

		public SubArray(T[] array, int offset, int count)
		{
			if (array == null) throw new ArgumentNullException();
			if (offset < 0 || count < 0 || count > array.Length - offset) throw new ArgumentOutOfRangeException();
			Array = array;
			Offset = offset;
			Count = count;
		}

		public static explicit operator SubArray<T>(T[] array)
		{
			return new SubArray<T>(array, 0, array.Length);
		}

		public T this[int index]
		{
			get
			{
				if ((uint)index >= (uint)Count) throw new ArgumentOutOfRangeException();
				return Array[Offset + index];
			}
			set
			{
				if ((uint)index >= (uint)Count) throw new ArgumentOutOfRangeException();
				Array[Offset + index] = value;
			}
		}

		public void CopyTo(T[] destination, int destinationIndex)
		{
			System.Array.Copy(Array, Offset, destination, destinationIndex, Count);
		}

		/// <summary>
		/// The first <paramref name="count"/> items.
		/// </summary>
		public SubArray<T> GetFirstCount(int count)
		{
			if (count < 0 || count > Count) throw new ArgumentOutOfRangeException();
			return new SubArray<T>(Array, Offset, count);
		}

		/// <summary>
		/// The items from <paramref name="index"/> to the end.
		/// </summary>
		public SubArray<T> GetLastAt(int index)
		{
			if (index < 0 || index > Count) throw new ArgumentOutOfRangeException();
			return new SubArray<T>(Array, Offset + index, Count - index);
		}

		/// <summary>
		/// Pins the array; the caller frees the handle.
		/// </summary>
		public GCHandle Alloc()
		{
			return GCHandle.Alloc(Array, GCHandleType.Pinned);
		}

		/// <summary>
		/// Address of the first item; valid only while the array is pinned (<see cref="Alloc"/>).
		/// </summary>
		public IntPtr GetIntPtr()
		{
			return Marshal.UnsafeAddrOfPinnedArrayElement(Array, Offset);
		}
	}
}
