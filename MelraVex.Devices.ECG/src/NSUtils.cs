using System;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    /// <summary>
    /// Преобразования между буферами и структурами с последовательной раскладкой (Marshal).
    /// </summary>
    public static class NSUtils
    {
        /// <summary>
        /// Читает структуру T из буфера, начиная с offset (буфер должен содержать Marshal.SizeOf(T) байт).
        /// </summary>
        public static T BufferToObject<T>(byte[] buffer, int offset)
        {
            if (buffer.Length - offset < Marshal.SizeOf(typeof(T)))
                throw new ArgumentException("Buffer too small.");
            GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return (T)Marshal.PtrToStructure(IntPtr.Add(h.AddrOfPinnedObject(), offset), typeof(T));
            }
            finally
            {
                h.Free();
            }
        }

        /// <summary>
        /// Записывает структуру в новый буфер длиной Marshal.SizeOf(obj).
        /// </summary>
        public static byte[] ObjectToBuffer(object obj)
        {
            byte[] buffer = new byte[Marshal.SizeOf(obj)];
            GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(obj, h.AddrOfPinnedObject(), false);
            }
            finally
            {
                h.Free();
            }
            return buffer;
        }
    }
}
