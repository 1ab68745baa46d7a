/*
 * Holds small shared helpers: cancellation-aware action runners, array and ArraySegment copy,
 * fill, compare and index helpers, Stream and SerialPort read wrappers, and floating-point checks.
 * The Invoke overloads run an action only when Sync_TryBegin succeeds, and they always pair it
 * with Sync_End. The InvokeAsync overloads queue those same Invoke calls through delegate
 * BeginInvoke. The ArraySegment helpers take offsets relative to the segment and translate them to
 * indexes in the underlying array.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.IO.Ports;

namespace MelraVex.Hardware.Common
{
	public static class CommonExtensions
	{
		public static void Invoke<T>(this SyncCancellationToken sct, AsyncAction<T> action, T data)
		{
			// When Sync_TryBegin returns false the action is silently skipped; Sync_End runs only
			// after a successful begin, even if the action throws.
			if (sct.Sync_TryBegin())
			{
				try { action(new AsyncActionArgs<T>(sct, data)); }
				finally { sct.Sync_End(); }
			}
		}

		public static void Invoke(this SyncCancellationToken sct, AsyncAction action)
		{
			if (sct.Sync_TryBegin())
			{
				try { action(new AsyncActionArgs(sct)); }
				finally { sct.Sync_End(); }
			}
		}

		public static void InvokeAsync<T>(this SyncCancellationToken sct, AsyncAction<T> action, T data)
		{
			// This check happens before queuing; Invoke repeats its own Sync_TryBegin check when
			// the queued call actually runs.
			if (sct.IsCancellationRequested) return;
			//NOTE. Игнорируем любые исключения, которые могут быть вброшены действием action. Исключение: все OperationCanceledException игнорируются автоматом.
			//      action не должен вбрасывать OperationCanceledException, т.к. в этом случае таким образом будет просто скрыта реальная ошибка
			new Action<SyncCancellationToken, T>((_sct, _data) => _sct.Invoke(action, _data)).BeginInvoke(sct, data, null, null);
		}

		public static void InvokeAsync(this SyncCancellationToken sct, AsyncAction action)
		{
			if (sct.IsCancellationRequested) return;
			//NOTE. Игнорируем любые исключения, которые могут быть вброшены действием action. Исключение: все OperationCanceledException игнорируются автоматом.
			//      action не должен вбрасывать OperationCanceledException, т.к. в этом случае таким образом будет просто скрыта реальная ошибка
			new Action<SyncCancellationToken>((_sct) => _sct.Invoke(action)).BeginInvoke(sct, null, null);
		}

		public static void Invoke<T>(this SyncCancellationTokenSource sct, AsyncAction<T> action, T data)
		{
			if (sct.Sync_TryBegin())
			{
				// Uses the source's Token for the action arguments, while the begin and end calls
				// go to the source itself.
				try { action(new AsyncActionArgs<T>(sct.Token, data)); }
				finally { sct.Sync_End(); }
			}
		}

		public static void Invoke(this SyncCancellationTokenSource sct, AsyncAction action)
		{
			if (sct.Sync_TryBegin())
			{
				try { action(new AsyncActionArgs(sct.Token)); }
				finally { sct.Sync_End(); }
			}
		}

		public static void InvokeAsync<T>(this SyncCancellationTokenSource sct, AsyncAction<T> action, T data)
		{
			if (sct.IsCancellationRequested) return;
			//NOTE. Игнорируем любые исключения, которые могут быть вброшены действием action. Исключение: все OperationCanceledException игнорируются автоматом.
			//      action не должен вбрасывать OperationCanceledException, т.к. в этом случае таким образом будет просто скрыта реальная ошибка
			new Action<SyncCancellationTokenSource, T>((_sct, _data) => _sct.Invoke(action, _data)).BeginInvoke(sct, data, null, null);
		}

		public static void InvokeAsync(this SyncCancellationTokenSource sct, AsyncAction action)
		{
			if (sct.IsCancellationRequested) return;
			//NOTE. Игнорируем любые исключения, которые могут быть вброшены действием action. Исключение: все OperationCanceledException игнорируются автоматом.
			//      action не должен вбрасывать OperationCanceledException, т.к. в этом случае таким образом будет просто скрыта реальная ошибка
			new Action<SyncCancellationTokenSource>((_sct) => _sct.Invoke(action)).BeginInvoke(sct, null, null);
		}

		public static UInt16 SwapBytes(this UInt16 value)
		{
			// The value is promoted to int before shifting: for 0x1234, << 8 gives 0x123400, the
			// cast keeps 0x3400, and OR with 0x12 gives 0x3412.
			return (UInt16)(value << 8 | value >> 8);
		}

		public static string CutOff(this string s, int maxLength)
		{
			// Returns the same string instance when it already fits.
			return s.Length <= maxLength ? s : s.Substring(0, maxLength);
		}

		public static string NullableToString<T>(this Nullable<T> v) where T: struct
		{
			// A missing value prints as "?" rather than an empty string.
			return v.HasValue ? v.Value.ToString() : "?";
		}

		public static bool IsNaN(this Double d)
		{
			return Double.IsNaN(d);
		}

		public static bool IsInfinity(this Double d)
		{
			return Double.IsInfinity(d);
		}

		public static bool IsNegativeInfinity(this Double d)
		{
			return Double.IsNegativeInfinity(d);
		}

		public static bool IsPositiveInfinity(this Double d)
		{
			return Double.IsPositiveInfinity(d);
		}

		public static bool IsNaN(this Single f)
		{
			return Single.IsNaN(f);
		}

		public static bool IsInfinity(this Single f)
		{
			return Single.IsInfinity(f);
		}

		public static bool IsNegativeInfinity(this Single f)
		{
			return Single.IsNegativeInfinity(f);
		}

		public static bool IsPositiveInfinity(this Single f)
		{
			return Single.IsPositiveInfinity(f);
		}

		public static Byte ReadByteCheck(this SerialPort serialPort)
		{
			int byteInt = serialPort.ReadByte();
			// SerialPort.ReadByte returns an int; the checked cast throws OverflowException for
			// any value outside 0 to 255, such as -1.
			return checked((byte)byteInt);
		}

		public static T CloneT<T>(this T obj) where T: ICloneable
		{
			return (T)obj.Clone();
		}

		public static T[] Concat<T>(this T[] arr, T[] arr2)
		{
			// Always allocates a new array, and both inputs are left unchanged.
			var arrRes = new T[arr.Length + arr2.Length];
			Array.Copy(arr, arrRes, arr.Length);
			Array.Copy(arr2, 0, arrRes, arr.Length, arr2.Length);
			return arrRes;
		}

		public static T[] GetSubArray<T>(this T[] arr, int offset, int count)
		{
			var arrRes = new T[count];
			Array.Copy(arr, offset, arrRes, 0, count);
			return arrRes;
		}

		public static T[] GetSubArray<T>(this ArraySegment<T> arrSeg)
		{
			var arrRes = new T[arrSeg.Count];
			Array.Copy(arrSeg.Array, arrSeg.Offset, arrRes, 0, arrSeg.Count);
			return arrRes;
		}

		public static void Fill<T>(this IList<T> list, int offset, int count) where T: class, new()
		{
			// Each slot gets its own new instance, unlike the value overload below, which stores
			// one reference in every slot.
			for (; count > 0; count--) list[offset++] = new T();
		}

		public static void Fill<T>(this IList<T> list, T value, int offset, int count)
		{
			for (; count > 0; count--) list[offset++] = value;
		}

		public static T[] Fill<T>(this T[] arr) where T: class, new()
		{
			int j = 0;
			for (int i = arr.Length; i > 0; i--)
				arr[j++] = new T();
			return arr;
		}

		public static void Fill<T>(this ArraySegment<T> arrSeg) where T: class, new()
		{
			int j = arrSeg.Offset;
			for (int i = arrSeg.Count; i > 0; i--)
				arrSeg.Array[j++] = new T();
		}

		public static T[] Fill<T>(this T[] arr, T value)
		{
			int j = 0;
			for (int i = arr.Length; i > 0; i--)
				arr[j++] = value;
			return arr;
		}

		public static void Fill<T>(this ArraySegment<T> arrSeg, T value)
		{
			int j = arrSeg.Offset;
			for (int i = arrSeg.Count; i > 0; i--)
				arrSeg.Array[j++] = value;
		}

		public static void Clear<T>(this T[] arr)
		{
			Array.Clear(arr, 0, arr.Length);
		}

		public static void Clear<T>(this ArraySegment<T> arrSeg)
		{
			Array.Clear(arrSeg.Array, arrSeg.Offset, arrSeg.Count);
		}

		public static bool ArrayEquals<T>(this ArraySegment<T> arrSeg1, ArraySegment<T> arrSeg2) where T : IEquatable<T>
		{
			int cnt = arrSeg1.Count;
			if (cnt != arrSeg2.Count)
				return false;
			int offs1 = arrSeg1.Offset;
			int offs2 = arrSeg2.Offset;
			var arr1 = arrSeg1.Array;
			var arr2 = arrSeg2.Array;
			// Segments over the same array at the same offset, or two segments with no array,
			// count as equal without comparing elements, because their counts already matched.
			if (arr1 == arr2 && (arr1 == null || offs1 == offs2))
				return true;
			if (arr1 == null || arr2 == null)
				return false;
			for (; cnt > 0; cnt--)
			{
				// Calls Equals on elements of the first segment.
				if (!arr1[offs1].Equals(arr2[offs2]))
					return false;
				offs1++;
				offs2++;
			}
			return true;
		}

		public static bool ArrayEquals<T>(T[] buf1, int offs1, T[] buf2, int offs2, int cnt) where T: IEquatable<T>
		{
			for (; cnt > 0; cnt--)
			{
				if (!buf1[offs1].Equals(buf2[offs2]))
					return false;
				offs1++;
				offs2++;
			}
			return true;
		}

		public static bool ArrayEquals<T>(this T[] arr, T[] otherArr) where T: IEquatable<T>
		{
			// Reference-equal arrays, including two nulls, are equal; lengths are then compared,
			// and elements are checked from the last index down.
			if (arr == otherArr) return true;
			if (arr == null || otherArr == null) return false;
			int i = arr.Length;
			if (i != otherArr.Length) return false;
			for (i--; i >= 0; i--) if (!arr[i].Equals(otherArr[i])) return false;
			return true;
		}

		public static bool ArrayEquals<T1, T2>(this T1[] arr, T2[] otherArr, Func<T1, T2, bool> itemComparer)
		{
			// The object casts make this a reference comparison, because T1[] and T2[] cannot be
			// compared directly.
			if ((object)arr == (object)otherArr) return true;
			if (arr == null || otherArr == null) return false;
			int i = arr.Length;
			if (i != otherArr.Length) return false;
			for (i--; i >= 0; i--) if (!itemComparer(arr[i], otherArr[i])) return false;
			return true;
		}

		public static int ArrayCompare<T>(this T[] arr1, T[] arr2) where T: IComparable<T>
		{
			// Iterates only over arr1's length, so arr2 must be at least that long; if arr1 is a
			// prefix of arr2 the result is 0.
			for (int i = 0; i < arr1.Length; i++)
			{
				int comp = arr1[i].CompareTo(arr2[i]);
				if (comp != 0) return comp;
			}
			return 0;
		}

		public static int ArrayCompare<T>(this T[] arr1, int offs1, T[] arr2, int offs2, int count) where T: IComparable<T>
		{
			for (; count > 0; count--)
			{
				int comp = arr1[offs1].CompareTo(arr2[offs2]);
				if (comp != 0) return comp;
				offs1++;
				offs2++;
			}
			return 0;
		}

		public static bool FullRead(this Stream stream, byte[] buffer, int offset, int count)
		{
			// Stream.Read may return fewer bytes than requested, so the loop repeats. With count
			// 10, reads of 4 and then 6 end the loop with true.
			while (count > 0)
			{
				int n = stream.Read(buffer, offset, count);
				// A zero-byte read means end of stream. The method returns false, and the bytes
				// already read stay in the buffer.
				if (n == 0) return false;
				count -= n;
				offset += n;
			}
			return true;
		}

		public static int Read(this Stream stream, ArraySegment<Byte> buffer)
		{
			return stream.Read(buffer.Array, buffer.Offset, buffer.Count);
		}

		public static void Write(this Stream stream, ArraySegment<Byte> buffer)
		{
			stream.Write(buffer.Array, buffer.Offset, buffer.Count);
		}

		public static ArraySegment<T> ArrSeg<T>(this T[] buffer)
		{
			return new ArraySegment<T>(buffer);
		}

		public static ArraySegment<T> ArrSeg<T>(this T[] buffer, int offset, int count)
		{
			return new ArraySegment<T>(buffer, offset, count);
		}

		public static ArraySegment<T> ArrSeg<T>(this ArraySegment<T> arrSeg, int offset, int count)
		{
			if (offset < 0 || count < 0) throw new ArgumentOutOfRangeException();
			// Offsets are relative to the segment: on a segment with Offset 5 and Count 10,
			// ArrSeg(2, 3) covers array indexes 7 to 9, while ArrSeg(8, 3) throws.
			if (count > arrSeg.Count - offset) throw new ArgumentOutOfRangeException();
			return new ArraySegment<T>(arrSeg.Array, arrSeg.Offset + offset, count);
		}

		public static void Item_Set<T>(this ArraySegment<T> arrSeg, int index, T value)
		{
			// Indexes are checked against the segment's Count, not the underlying array's length,
			// so writes cannot go outside the segment.
			if (index < 0 || index >= arrSeg.Count) throw new ArgumentOutOfRangeException();
			arrSeg.Array[arrSeg.Offset + index] = value;
		}

		public static T Item_Get<T>(this ArraySegment<T> arrSeg, int index)
		{
			if (index < 0 || index >= arrSeg.Count) throw new ArgumentOutOfRangeException();
			return arrSeg.Array[arrSeg.Offset + index];
		}

		/// <summary>
		/// Despite the name, this returns a lazy IEnumerable; elements are read from the array only
		/// as the sequence is enumerated.
		/// </summary>
		public static IEnumerable<T> GetEnumerator<T>(this ArraySegment<T> arrSeg)
		{
			int endIndex = arrSeg.Offset + arrSeg.Count;
			for (int i = arrSeg.Offset; i < endIndex; i++)
				yield return arrSeg.Array[i];
		}

		public static bool IsFully<T>(this ArraySegment<T> arrSeg)
		{
			// True only when the segment starts at index 0 and spans the whole array.
			return arrSeg.Offset == 0 && arrSeg.Count == arrSeg.Array.Length;
		}
	}
}
