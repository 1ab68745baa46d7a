using System;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Представляет данные, возвращаемые событием DataReceived
    /// </summary>
    public class ReceiveDataArgs : EventArgs
    {
        public ReceiveDataArgs()
        {

        }

        /// <summary>
        /// The arrays are stored as given, not copied, so later changes by the caller show up in
        /// these arguments.
        /// </summary>
        public ReceiveDataArgs(float[][] data, CurvePoints points, int syncValue)
        {
            Data = data;
            Points = points;
            SyncValue = syncValue;
        }

        /// <summary>
        /// Defaults to zero; no constructor sets it.
        /// </summary>
        public double DataOffset = 0;

        /// <summary>
        /// Данные, полученные с устройства
        /// </summary>
        public float[][] Data;

        /// <summary>
        /// Точки, которые нужно отрисовать вместе с полученными данными
        /// </summary>
        public CurvePoints Points;

        /// <summary>
        /// Значение, полученное с sync. порта
        /// </summary>
        public int SyncValue;
        /// <summary>
        /// Время получения данных
        /// </summary>
        public DateTime Time;

        /// <summary>
        /// Добавляет прйденное в аргументы событие к текущим.
        /// </summary>
        public void Add(ReceiveDataArgs e)
        {
            // When Data is null, incoming samples are dropped and only the points are merged.
            // e.Data must hold at least as many channels as Data.
            if (Data != null)
                for (int i = 0; i < Data.Length; i++)
                    if (e.Data[i] != null)
                        if (Data[i] == null)
                            Data[i] = e.Data[i];
                        else
                        {
                            // A channel that is still null takes e's array itself instead of a
                            // copy.
                            int newlength = Data[i].Length + e.Data[i].Length;
                            Array.Resize(ref Data[i], newlength);
                            Array.Copy(e.Data[i], 0, Data[i], newlength - e.Data[i].Length,
                                e.Data[i].Length);
                        }

            // A null Points list takes e's list itself. Otherwise each point is taken out of
            // e.Points as it is added; e is then left empty.
            if (e.Points != null)
                if (Points == null)
                    Points = e.Points;
                else
                    while (e.Points.Count > 0)
                    {
                        Points.Add(e.Points[0], false);
                        e.Points.RemoveAt(0);
                    }
        }

        /// <summary>
        /// Проверяет, пришли ли данные с указанного аппаратного канала
        /// </summary>
        public bool DataExists(int hardwareChannel)
        {
            // Throws when the channel index is outside the Data array.
            return Data != null && Data[hardwareChannel] != null;
        }
    }
}
