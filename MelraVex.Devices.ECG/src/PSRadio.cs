using System;
using System.Runtime.InteropServices;

namespace MelraVex.Devices
{
    /// <summary>
    /// Signature for progress notifications raised with ProgressEventArgs.
    /// </summary>
    public delegate void ProgressHandler(object sender, ProgressEventArgs args);

    #region PSRadioLib

    /// <summary>
    /// Класс для работы с DLL.
    /// </summary>
    internal static class PSRadioLib
    {
        /// <summary>
        /// Сырые данные от радиомодуля напрямую.
        /// </summary>
        /// <param name="inBuffer">Входной буфер данных (63 байта).</param>
        /// <param name="outIndex">Индекс с которого начались необработанные данные (не используется).</param>
        /// <param name="vector">Выходной вектор.</param>
        /// <param name="internalData">Буфер данных для временного хранения информации (Инициализирующие данные - 54).</param>
        [DllImport("DecodWL.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern void DecodeData(byte[] inBuffer, ref int outIndex, out PSRadioVector vector, ref PSRInternalData internalData);

        /// <summary>
        /// Обработка сырого блока, полученного по USB c радиомодуля.
        /// </summary>
        /// <param name="block">Входной буфер данных (256 байта).</param>
        /// <param name="decodedBlock">Выходной буфер данных (96 байта).</param>
        /// <returns>Индекс с которого начались необработанные данные.</returns>
        [DllImport("DecodWL.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern Int32 DecodeFlashBlock(byte[] block, Int32[] decodedBlock);

        /// <summary>
        /// Обработка RAT-области, полученной по USB.
        /// </summary>
        /// <param name="rat">Входной буфер данных (256 байта).</param>
        /// <param name="fat">Выходной буфер данных (FAT хэш-таблица BMidx).</param>
        /// <param name="flashSize">Размер flash-памяти.</param>
        /// <returns>индекс с которого начались необработанные данные (не используется).</returns>
        [DllImport("DecodWL.dll", CallingConvention = CallingConvention.StdCall)]
        internal static extern Int32 DecodeFlashFAT(byte[] rat, Int32[] fat, byte flashSize);
    }
    #endregion

}
