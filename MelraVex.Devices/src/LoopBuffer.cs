using System;

namespace MelraVex.Devices
{
    /// <summary>
    /// Циклический буфер: позиция и операции чтения/записи переходят через конец буфера на его начало.
    /// </summary>
    public class LoopBuffer<T>
    {
        private T[] buffer;
        private int position;

        public LoopBuffer() : this(0)
        {
        }

        public LoopBuffer(int length)
        {
            buffer = new T[length];
        }

        /// <summary>
        /// Длина буфера; при изменении данные в начале буфера сохраняются
        /// </summary>
        public int Length
        {
            get { return buffer.Length; }
            set
            {
                Array.Resize(ref buffer, value);
                Position = position;
            }
        }

        /// <summary>
        /// Текущая позиция чтения/записи (приводится к диапазону 0..Length-1)
        /// </summary>
        public int Position
        {
            get { return position; }
            set { position = buffer.Length == 0 ? 0 : ((value % buffer.Length) + buffer.Length) % buffer.Length; }
        }

        public void Write(T[] data, int offset, int count)
        {
            while (count > 0 && buffer.Length > 0)
            {
                int n = Math.Min(count, buffer.Length - position);
                Array.Copy(data, offset, buffer, position, n);
                offset += n;
                count -= n;
                Position = position + n;
            }
        }

        public void Read(T[] data, int offset, int count)
        {
            while (count > 0 && buffer.Length > 0)
            {
                int n = Math.Min(count, buffer.Length - position);
                Array.Copy(buffer, position, data, offset, n);
                offset += n;
                count -= n;
                Position = position + n;
            }
        }

        /// <summary>
        /// Значение в указанной позиции (позиция приводится к диапазону буфера)
        /// </summary>
        public T GetValue(int pos)
        {
            return buffer[((pos % buffer.Length) + buffer.Length) % buffer.Length];
        }

        /// <summary>
        /// Расстояние от позиции from вперёд до позиции to (0..Length-1)
        /// </summary>
        public int GetSizeBetweenPos(int from, int to)
        {
            return ((to - from) % buffer.Length + buffer.Length) % buffer.Length;
        }
    }
}
