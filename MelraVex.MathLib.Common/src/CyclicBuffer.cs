using System;

namespace MelraVex.MathLib.Common
{
	/// <summary>
	/// Циклический буфер для накопления, буферизации, обработки отсчетов сигнала в канале.
	/// </summary>
	/// <typeparam name="T">Тип отсчетов.</typeparam>
	public class CyclicBuffer<T>
	{
		/// <summary>
		/// Степень двойки: число отсчетов в буфере.
		/// </summary>	
		public int Order { get; }
		/// <summary>
		/// Массив отсчетов.
		/// </summary>
		public readonly T[] Data;
		/// <summary>
		/// Битовая маска циклической адресации.
		/// </summary>
		public readonly int Mask;
		/// <summary>
		/// Длина буфера.
		/// </summary>
		public readonly int Length;
		/// <summary>
		/// Позиция записи, увеличивается с каждым добавленным в буфер отсчетом.
		/// </summary>
		public long Position;

		/// <summary>
		/// Создает циклический буфер в памяти.
		/// </summary>
		/// <param name="order">Степень двойки: число отсчетов в буфере.</param>
		public CyclicBuffer(int order)
		{
			// Length is 2 to the power order.
			if (order < 0 || order > 31)
				throw new ArgumentException();
			Order = order;
			// For example, order 10 gives Length 1024 and Mask 1023. For a non-negative index,
			// index & Mask equals index mod 1024.
			Length = 1 << order;
			Data = new T[Length];
			Mask = Length - 1;
			Position = 0;
		}
		/// <summary>
		/// Возвращает наименьшую степень двойки, которой соответствует число отсчетов, 
		/// не меньшее заданной длины.
		/// </summary>
		public static int GetOrder(int length)
		{
			if (length < 0)
				throw new ArgumentException();
			int order = 0;
			// For example, length 1000 gives 10, and both 0 and 1 give 0.
			while (1 << order < length)
				order++;
			return order;
		}
		/// <summary>
		/// Читает из буфера отсчеты, начиная с заданной позиции.
		/// </summary>
		/// <param name="index">Позиция первого читаемого отсчёта.</param>
		/// <param name="buffer">Выходной буфер с отсчётами сигнала.</param>
		/// <param name="count">Количество отсчётов, которые необходимо прочитать из буфера.</param>
		/// <param name="bufferIndex">Смещение в выходном буфере.</param>
		public void Read(long index, T[] buffer, int bufferIndex, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException();
			int size = buffer.Length;
			// Only the output range is checked. index is an absolute stream position masked into
			// Data, and it is not compared with Position.
			if (count < 0 || bufferIndex < 0 || bufferIndex + count > size)
				throw new ArgumentException();
			for (int i = 0; i < count; i++)
			{
				// A slot holds the latest sample written there. Positions more than Length behind
				// Position return later samples that reused the slot.
				buffer[bufferIndex] = Data[index & Mask];
				index++;
				bufferIndex++;
			}
		}
		/// <summary>
		/// Дописывает в конец циклического буфера заданное количество отсчетов.
		/// </summary>
		/// <param name="buffer">Входной буфер с новыми отсчётами сигнала.</param>
		/// <param name="bufferIndex">Смещение во входном буфере.</param>
		/// <param name="count">Количество отсчётов, которые необходимо прочитать из входного буфера.</param>		
		public void Append(T[] buffer, int bufferIndex, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException();
			int size = buffer.Length;
			if (count < 0 || bufferIndex < 0 || bufferIndex + count > size)
				throw new ArgumentException();
			for (int i = 0; i < count; i++)
			{
				// Position is never wrapped. Only its low bits address Data, so after Length
				// appends the oldest samples are overwritten.
				Data[Position & Mask] = buffer[bufferIndex];
				Position++;
				bufferIndex++;
			}
		}
	}
}
