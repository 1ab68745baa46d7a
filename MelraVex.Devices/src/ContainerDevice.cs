/*
 * Merges several child devices into one device whose channels are the children's channels laid end
 * to end, with child d starting at container channel fChannel[d]. Open subscribes to the children
 * and sizes the per-channel arrays, Reset (also run by BeginTransmit) rebuilds buffers,
 * frequencies and the output quantum, and Close unsubscribes and drops state. When exactly one
 * enabled device has enabled channels, its packets are remapped and passed on, optionally held
 * back by DataDelay seconds. Otherwise each channel is written into a ring buffer aligned by a
 * sync counter that wraps at 2048 and counts milliseconds, and processData emits the span present
 * on every enabled channel. Points from other packets wait in points/pointsSync until their time
 * falls inside an emitted packet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelraVex.Common;
using System.Windows;
using System.Numerics;

namespace MelraVex.Devices
{
    /// <summary>
    /// Устройство, управляющее несколькими приборами одновременно и предоставляющее объединенный интерфейс.
    /// Каналы по порядку следования устройств. Устройства по порядку следования устройств.
    /// </summary>
    public class ContainerDevice:SylaRix
    {
        #region Скрытые поля

        /// <summary>
        /// Points waiting to be attached to an outgoing packet; pointsSync holds, at the same
        /// index, the sync value of the packet each point came with, so both lists must always be
        /// added to and removed from together.
        /// </summary>
        CurvePoints points;
        List<int> pointsSync;
        /// <summary>
        /// First container channel of each child device, a running sum of the channel counts of the
        /// devices before it.
        /// </summary>
        int[] fChannel;
        /// <summary>
        /// One ring buffer per container channel, sized to DATABUFFERLENGTH seconds of samples;
        /// null for disabled channels.
        /// </summary>
        LoopBuffer<float>[] data;
        /// <summary>
        /// Expected write position in samples for the current sync value of each channel, kept as a
        /// double so fractional samples per millisecond accumulate.
        /// </summary>
        double[] dataOffset;
        /// <summary>
        /// Last sync value written for each channel; -1 means no data since the last doReset and
        /// makes writeData seed all channels and processData skip the channel.
        /// </summary>
        int[] dataSync;
        /// <summary>
        /// Largest packet DataOffset seen per channel since the last sync seed; writeData only
        /// skips ahead when the offset grows past it.
        /// </summary>
        double[] dataSyncOffset;
        /// <summary>
        /// Per-channel ring positions: readPos is where processData reads next, writePos is where
        /// the last writeData ended, so readPos to writePos is data not yet emitted.
        /// </summary>
        int[] readPos;
        int[] writePos;
        float[] frequencies;
        bool[] channelEnable;
        /// <summary>
        /// Smallest output step in seconds, 1 divided by the GCD of the enabled channels' integer
        /// frequencies, never below 0.001.
        /// </summary>
        float minQuantum;

        int enableChannelsCount;
        int enableDevicesCount;

        /// <summary>
        /// Buffer length in seconds; reallocChannelBuffer multiplies it by each channel's sample
        /// frequency.
        /// </summary>
        private const int DATABUFFERLENGTH = 3;

        List<SylaRix> devices = new List<SylaRix>();
        /// <summary>
        /// Set by Reset when exactly one enabled device has enabled channels; selects the
        /// pass-through path in device_ReceiveData.
        /// </summary>
        SylaRix oneDeviceWithChannels = null;
        float dataDelay = 0;
        /// <summary>
        /// Environment.TickCount value before which incoming packets are dropped; 0 means no pause.
        /// </summary>
        int pauseCount = 0;
        bool directDataProcessing = false;
        /// <summary>
        /// Most recent non-negative sync value from any child, given to packets that arrive without
        /// one.
        /// </summary>
        int lastSynchroValue = -1;
        /// <summary>
        /// Packets from the single device held back until more than DataDelay seconds have queued.
        /// </summary>
        List<ReceiveDataArgs> delayedData;
        /// <summary>
        /// Created in Open only in direct mode, so BeginInvoke can post device_ReceiveData to the
        /// thread that opened the container.
        /// </summary>
        Control control;

        /// <summary>
        /// Picks the earlier of two values on the 2048 sync ring: a gap over 1000 is read as a
        /// wrap. Example: (2040, 5) gives 2040, because 5 is taken as after the wrap; (100, 300)
        /// gives 100.
        /// </summary>
        int getMinSyncValue(int value1, int value2)
        {
            // что случилось? на устройстве со временем что-то случилось? синхронный элемент 'перепрыгнул' через значение 2047?
            // найдем отклонение: разность между значениями синхроэлемента, которое вычислялось однозначным образом
            if (value1 > value2)
                return value1 - value2 > 1000 ? value1 : value2;
            else
                return value2 - value1 > 1000 ? value2 : value1;
        }

        /// <summary>
        /// Picks the later of two values on the 2048 sync ring, the mirror of getMinSyncValue.
        /// Example: (2040, 5) gives 5; (100, 300) gives 300.
        /// </summary>
        int getMaxSyncValue(int value1, int value2)
        {
            // что случилось? на устройстве со временем что-то случилось? синхронный элемент 'перепрыгнул' через значение 2047?
            // найдем отклонение: разность между значениями синхроэлемента, которое вычислялось однозначным образом
            if (value1 > value2)
                return value1 - value2 > 1000 ? value2 : value1;
            else
                return value2 - value1 > 1000 ? value1 : value2;
        }

        /// <summary>
        /// Total seconds held in delayedData, summed from the first non-empty channel of each
        /// packet at its container frequency; 0 when the list is empty.
        /// </summary>
        double getDelayedDataLength()
        {
            // Called only on the single-device path, where oneDeviceWithChannels is set, so its
            // index in devices locates the container channel that the packet's channel 0 maps to.
            double result = 0;
            int first = fChannel[devices.IndexOf(oneDeviceWithChannels)];
            
            foreach (ReceiveDataArgs e in delayedData)
                result += getDataLength(e, first);
            
            return result;
        }

        /// <summary>
        /// Turns a packet from the single device into a container-wide packet: other devices'
        /// channel slots stay null, its own arrays move to fChannel[devIndex] onward, and sync,
        /// offset and points are kept. Any exception is reported as a device error with code 0
        /// instead of escaping to the child's event.
        /// </summary>
        private void oneDeviceWithChannelsReceiveData(int devIndex, ReceiveDataArgs e)
        {
            try
            {
                ReceiveDataArgs _e = new ReceiveDataArgs();
                // Indexed by container channel, which lets addPoints call getDataLength with the
                // default first channel 0 and still read the right frequency.
                _e.Data = new float[GetChannelsCount()][];

                _e.SyncValue = e.SyncValue;
                _e.Points = e.Points;
                _e.DataOffset = e.DataOffset;



                for (int c = 0; c < devices[devIndex].GetChannelsCount(); c++)
                {
                    _e.Data[fChannel[devIndex] + c] = e.Data[c];
                }
                
                // Stored points from other devices whose time falls inside this packet are moved
                // onto it before it is raised.
                addPoints(_e);

                OnReceiveData(_e);
            }
            catch (Exception ex)
            {
                OnDeviceError(new DeviceErrorArgs(0, ex.Message));
            }

        }

        /// <summary>
        /// Signed distance in sync ticks from t1 to t2 on the 2048 ring, taking the short way round
        /// when the gap exceeds 1000. Example: (100, 150) gives 50; (2040, 5) gives 13; (5, 2040)
        /// gives -13.
        /// </summary>
        int getSyncDelta(int t1, int t2)
        {
            if (t2 > t1)
                return t2 - t1 > 1000? -(2048- (t2 - t1)) : t2 - t1;
            else
                return t1 - t2 > 1000 ? 2048 - (t1 - t2) : t2 - t1;
        }

        /// <summary>
        /// Moves waiting points onto packet e, converting each point's time to seconds from the
        /// start of e, so packets raised by the container carry points that arrived with other
        /// packets.
        /// </summary>
        void addPoints(ReceiveDataArgs e)
        //Метод добавления и перераспределения точек
        {
            if (e.Points == null)
                e.Points = new CurvePoints();


            {
                int i = 0;
                // Packet length in seconds from its first non-empty channel; points at or before
                // this time belong to this packet.
                double length = getDataLength(e);
                //Цикл обработки сохраненных точек
                while (i < points.Count)
                {
                    // A point stored without a sync value gets time 0, which places it at the
                    // start of this packet.
                    double pointTime = 0;

                    if (pointsSync[i] >= 0)
                    {
                        int deltaSync = getSyncDelta(e.SyncValue, pointsSync[i]);
                        // Time relative to this packet: original time minus the packet's
                        // DataOffset plus the sync difference in milliseconds. Example: Time 0.2,
                        // DataOffset 0, packet sync 100, point sync 150 gives 0.2 + 0.05 = 0.25 s.
                        pointTime = points[i].Time - e.DataOffset + deltaSync / 1000d;
                    }

                    // A negative time means the point's moment lies before this packet, so it can
                    // no longer be placed; it is dropped and reported with code 1 and its list
                    // index in Tag.
                    if (pointTime < 0)
                    {
                        DeviceErrorArgs err=new DeviceErrorArgs(1, String.Format(Properties.Resources.str_PointLostError, i));
                        err.Tag = i;
                        err.Text = "PointLost: Time = " + pointTime + ", SyncValue = " + e.SyncValue + ", PointSyncValue = " + pointsSync[i] + ", Type = " + points[i].Type;
                        points.RemoveAt(i); 
                        pointsSync.RemoveAt(i);
                        OnDeviceError(err);
                    }
                    else if (pointTime <= length)
                    {
                        // The stored point's Time is overwritten with the packet-relative value
                        // before it is handed on.
                        points[i].Time = pointTime;

                        e.Points.Add(points[i], false);
                        points.RemoveAt(i);
                        pointsSync.RemoveAt(i);
                    }
                    else
                    {
                        // The index only advances when a point is kept, since RemoveAt in the
                        // other branches shifts the next point into slot i.
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Определение смещения по времени указанной точки (вычисленное по синхроэлементам).
        /// Смещение положительное, означает что точка пришла раньше.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public double GetPointTime(ReceiveDataArgs e, CurvePoint point, int pointSync)
        {
            // Same time formula as addPoints, but nothing is changed; returns 0 when pointSync is
            // negative.
            double result = 0;

            if (pointSync >= 0)
            {
                int deltaSync = getSyncDelta(e.SyncValue, pointSync);
                result = point.Time - e.DataOffset + deltaSync / 1000d;
            }
            
            return result;
        }

        /// <summary>
        /// Длительность полученных данных в секундах. Определяется по первому
        /// найденному каналу устройства.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="firstChannel">Container channel of the packet's channel 0.</param>
        /// <returns></returns>
        private double getDataLength(ReceiveDataArgs e, int firstChannel = 0)
        {
            // Integer sample count over float frequency gives fractional seconds. Example: 500
            // samples at 1000 Hz gives 0.5 s. Returns 0 when Data is null or every channel is null
            // or empty.
            if (e.Data != null)
            {
                for (int c = 0; c < e.Data.Length; c++)
                    if (e.Data[c] != null && e.Data[c].Length != 0)
                        return e.Data[c].Length / frequencies[firstChannel + c];
            }
            
            return 0;
        }

        /// <summary>
        /// Signed shortest distance from startPos to endPos on a ring of the given length. Example
        /// with length 2048: from 2000 to 10 is -1990, whose size exceeds 1024, so 2048 is added,
        /// giving 58. Used both for sync values and for positions in a channel ring.
        /// </summary>
        int getDelta(int startPos, int endPos, int length)
        //Получить растояние между указанными позициями в большей с.с.
        {
            int result = endPos - startPos;
            if (Math.Abs(result) > length / 2)
            {
                if (result < 0)
                    result += length;
                else
                    result -= length;
            }

            return result;
        }

        /// <summary>
        /// Метод нахождения первого синхроэлемента, который придет после предполагаемого начала поступления данных (определяется как
        /// время, в течение которого поступило dataOffset количество данных: та самая задержка из-за фильтрации и
        /// какого-либо еще шаманства, когда данные еще не поступили, но уже могут быть обработаны).
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private int getFirstSynxro(int index)
        {
            // Converts dataOffset samples to milliseconds and steps back from the channel's
            // current sync. Example: dataSync 10, dataOffset 50 at 1000 Hz gives -40, then 2008
            // after one wrap. Only one 2048 is added.
            int result = (int)(dataSync[index] - (dataOffset[index] * 1000) / frequencies[index]);
            if (result < 0)
                result += 2048;
            return result;
        }

        /// <summary>
        /// Places one channel's samples in its ring at the position its sync value implies, so
        /// channels from different devices line up by time. Each call updates dataSync, dataOffset
        /// and writePos, which processData reads afterwards.
        /// </summary>
        private void writeData(int index, int syncValue, double syncOffset, float[] buffer)
        //Запись в буфер показаные номер канала, слово синхронизации, количество отсчетов д/обработки, буфер с данными
        {
            int deltaSyncValue;
            // After doReset every channel is -1, so the first packet to arrive gives all channels
            // the same sync origin.
            if (dataSync[index] < 0)
            {//Первого синхроэлемента еще не было
                for (int c = 0; c < dataSync.Length; c++)
                {
                    dataSync[c] = syncValue;
                    dataSyncOffset[c] = 0;
                }
            }
            deltaSyncValue = getDelta(dataSync[index], syncValue, 2048);
            // A negative distance means the sync moved backwards; the packet is discarded and no
            // channel state changes.
            if (deltaSyncValue < 0) return;//Грязные данные - на устройстве что-то сломалось

            // Each sync tick is one millisecond, so the expected position advances by delta *
            // frequency / 1000 samples. Example: 100 ticks at 1000 Hz adds 100 samples. A position
            // past the ring end is wrapped once.
            dataOffset[index] += deltaSyncValue * frequencies[index] / 1000;
            if (dataOffset[index] >= data[index].Length)
                dataOffset[index] -= data[index].Length;//Не успели придти даже после данные для текущего обрабатываемого синхроелемента



            /* если между ожидаемой и фактической позицией в буфере такая разница, что теоретически, была пропущена хоть какая-то точка,
             * то заполнить недостающие точки буфера последним значением, записанным в буфер
             */
            if (syncValue >= 0 && Math.Abs(getDelta((int)dataOffset[index], writePos[index], data[index].Length)) > 1)
            {
                // The gap between the previous write end and the expected position is filled with
                // the last written sample so readers never see stale ring contents there.
                if (dataOffset[index] > writePos[index])
                {
                    data[index].Position = writePos[index];
                    float[] arr = new float[data[index].GetSizeBetweenPos(writePos[index], (int)dataOffset[index])];
                    for (int n = 0; n < arr.Length; n++)
                        arr[n] = data[index].GetValue(writePos[index] - 1);
                    data[index].Write(arr, 0, arr.Length);
                }

                data[index].Position = (int)dataOffset[index];
            }
            else
                data[index].Position = writePos[index];




            // Compared with the largest offset seen since the last sync seed; the position moves
            // forward only by the growth in offset, converted to samples.
            if (syncOffset > dataSyncOffset[index])
            //Изменилось количество данных, не связанных с проверочными точками. Добавляем количество данных от предыдущего синхроэлемента
            {
                data[index].Position += (int)(syncOffset * frequencies[index]);
                dataSyncOffset[index] = syncOffset;
            }

            data[index].Write(buffer, 0, buffer.Length);

            // A negative sync value is stored as 0 so the channel no longer counts as unseeded.
            dataSync[index] = syncValue >= 0? syncValue : 0;
            // The ring's position after Write becomes the new write end, which processData uses to
            // measure unread data.
            writePos[index] = data[index].Position;
        }

        /// <summary>
        /// True when every enabled channel of the device has a data array in e; a disabled channel
        /// with null data does not count against it.
        /// </summary>
        private bool dataComplete(SylaRix device, ReceiveDataArgs e)
        //Метод проверки полноты данных (отсутствует ли на устройстве в списке data хотя-бы один выбранный канал)
        {
            for (int c = 0; c < device.GetChannelsCount(); c++)
                if (device.GetChannelState(c).Enabled && e.Data[c] == null)
                    return false;
            return true;
        }

        /// <summary>
        /// Main entry for child packets, run on the child's event or, in direct mode, posted
        /// through control. Chooses one of three paths: no enabled channels, a single device with
        /// channels, or buffered merging through processData.
        /// </summary>
        private void device_ReceiveData(object sender, ReceiveDataArgs e)
        {
            if (!Transmitting)
                return;

            // The pause is set by Reset while transmitting, so packets built for the old channel
            // layout are dropped for about 100 ms.
            if (pauseCount > 0)
            {
                if (Environment.TickCount < pauseCount)
                    return;
                pauseCount = 0;
            }

            // IndexOf returns the first match, so a device listed twice always resolves to its
            // first slot.
            int deviceIndex = devices.IndexOf((SylaRix)sender);
            if (deviceIndex >= 0 && devices[deviceIndex].Enabled)//Если данные пришли под видом из разрешенного устройства
            {
                if (!devices[deviceIndex].SynchronizationEnabled) //если устройство говорит, что у него нет чекпойнтов, то
                    e.SyncValue = -1; //считаем что у всех устройств нет чекпойнтов
                // A packet without sync inherits the last sync value seen from any child, so its
                // data and points can still be placed on the common timeline.
                if (e.SyncValue >= 0)
                    lastSynchroValue = e.SyncValue;
                else
                    if (lastSynchroValue >= 0)
                        e.SyncValue = lastSynchroValue;
                if (enableChannelsCount == 0)
                {//Нет разрешенных каналов
                    // All slots stay null, but listeners still get the packet's sync value and
                    // points.
                    e.Data = new float[GetChannelsCount()][];

                    OnReceiveData(e);
                }
                else
                {
                    // Child-relative channel numbers on points become container numbers by adding
                    // the device's first channel; negative numbers are left as they are.
                    if (e.Points != null)//Правка номеров каналов, с которыми связаны точки
                        for (int i = 0; i < e.Points.Count; i++)
                            if (e.Points[i].HardwareChannel >= 0)
                                e.Points[i].HardwareChannel += fChannel[deviceIndex];

                    if (oneDeviceWithChannels != null)
                    {
                        // Only the single device's data is passed on; a packet from any other
                        // device just leaves its points in the waiting list with its sync value.
                        if (sender != oneDeviceWithChannels)
                        {
                            if (e.Points != null)
                            {
                                for (int i = 0; i < e.Points.Count; i++)
                                {
                                    points.Add(e.Points[i], false);
                                    pointsSync.Add(e.SyncValue);
                                }
                                e.Points = null;
                            }
                        }
                        else if (dataDelay > 0)
                        {
                            delayedData.Add(e);

                            // Releases the oldest packets while the queue holds more than
                            // dataDelay seconds. Example: dataDelay 0.5 and 0.2 s packets: the
                            // third packet makes 0.6 s, so the first is sent, leaving 0.4 s. An
                            // empty queue measures 0, which ends the loop.
                            while (getDelayedDataLength() > dataDelay)
                            {
                                if (delayedData.Count > 0)
                                {
                                    oneDeviceWithChannelsReceiveData(deviceIndex, delayedData[0]);
                                    try
                                    {
                                        delayedData.RemoveAt(0);
                                    }
                                    catch(Exception ex)
                                    {
                                        OnDeviceError(new DeviceErrorArgs(0, ex.Message));
                                    }
                                }
                            }

                        }
                        else
                            oneDeviceWithChannelsReceiveData(deviceIndex, e);
                    }
                    else
                    {
                        // With more than one enabled device, points are kept aside because
                        // processData builds a new packet whose time span need not match this one.
                        if (e.Points != null && enableDevicesCount > 1)
                        {
                            for (int i = 0; i < e.Points.Count; i++)
                            {
                                points.Add(e.Points[i], false);
                                pointsSync.Add(e.SyncValue);
                            }
                            e.Points = null;
                        }

                        if (e.Data == null)
                            return;

                        processData(deviceIndex, e);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a packet into the channel rings, then emits as much data as every enabled channel
        /// holds, rounded down to a whole number of minQuantum steps, so all output channels cover
        /// the same time span.
        /// </summary>
        private void processData(int devIndex, ReceiveDataArgs e)
        {

            for (int c = 0; c < devices[devIndex].GetChannelsCount(); c++)
            {
                int chIndex = fChannel[devIndex] + c;
                if (channelEnable[chIndex] && e.Data[c] != null)
                {
                    writeData(chIndex, e.SyncValue, e.DataOffset, e.Data[c]);
                }
            }

            //Получение места в буфере, где данные сохранены по всем каналам в большой с.с.
            float min = -1;
            // min and max start at -1 as 'no channel measured yet'; with no seeded enabled
            // channel, min stays -1 and nothing is emitted.
            float max = -1;

            for (int c = 0; c < data.Length; c++)
            {
                if (channelEnable[c] && dataSync[c] >= 0 && data[c]!=null)
                {
                    // Seconds written but not yet read on this channel; a value over 1 s is
                    // counted as 0.
                    float length = data[c].GetSizeBetweenPos(readPos[c], writePos[c]) / frequencies[c];
                    if (length > 1)
                        length = 0;
                    
                    if (min < 0)
                        min = length;
                    else if (length < min)
                        min = length;
                    if (max < 0)
                        max = length;
                    else if (length > max)
                        max = length;
                }
            }

            //если 'размазывание' данных между каналами превосходит 90% размера буфера данных, то нужно сбросить все записано в них данные
            // - возникает очень редко, можно считать фатальной ошибкой

            if (max > 0.9)
            {
                // Ring positions, sync state and waiting points are cleared, then the error with
                // code 0 reports the largest backlog measured.
                doReset();

                points.Clear();
                delayedData.Clear();

                OnDeviceError(new DeviceErrorArgs(0, "Reset. Buffer overflow. Length = " + max));
            }
            else
            {
                // In this path DataDelay is kept back as unread data instead of whole packets
                // being queued.
                min -= DataDelay;

                if (min > minQuantum)
                {
                    // Rounds down to a whole number of quanta so each channel gets an integer
                    // sample count. Example: 0.237 s with quantum 0.01 gives 0.23 s.
                    min = (float)Math.Floor(min / minQuantum) * minQuantum;

                    ReceiveDataArgs _e = new ReceiveDataArgs();
                    _e.Data = new float[GetChannelsCount()][];

                    //Получение значения синхроэлементов
                    for (int c = 0; c < GetChannelsCount(); c++)
                    if (channelEnable[c])
                    {
                        // Milliseconds from the read position to the position of the last sync,
                        // taken from the first enabled channel; subtracting it gives the sync
                        // value at the start of the output. Example: dataSync 500, readPos 0,
                        // dataOffset 200 at 1000 Hz gives 300.
                        int offset = (int)(getDelta(readPos[c], (int)dataOffset[c], data[c].Length) * 1000 / frequencies[c]);
                        _e.SyncValue = dataSync[c] - offset;
                        while (_e.SyncValue < 0)
                            _e.SyncValue += 2048;
                        break;
                    }
                    
                    //Выделение min секунд данных по всем встречающимся каналам
                    for (int c = 0; c < GetChannelsCount(); c++)
                    {                        
                        if (channelEnable[c])
                        {
                            // Sample count for this channel's frequency. Example: 0.23 s at 250 Hz
                            // is 57.5, which Math.Round turns into 58.
                            int lng = (int)Math.Round(min * frequencies[c]);
                            _e.Data[c] = new float[lng];

                            data[c].Position = readPos[c];
                            data[c].Read(_e.Data[c], 0, lng);
                            // Moving readPos marks these samples as used, so the next measurement
                            // counts only later data.
                            readPos[c] = data[c].Position;
                        }
                    }

                    // The new packet has its own time span, so waiting points are placed against
                    // it before it is raised.
                    addPoints(_e);
                    OnReceiveData(_e);
                }
            }
        }


        /// <summary>
        /// Сброс позиций анализируемых данных. Используется на случай пересборки устройства во время приема данных или переполнении буфера анализируемых данных.
        /// </summary>
        private void doReset()
        {
            // Channel buffers stay allocated; only positions and sync state go back to their start
            // values, and waiting points are dropped.
            for (int c = 0; c < GetChannelsCount(); c++)
            {
                readPos[c] = 0;
                writePos[c] = 0;
                dataOffset[c] = 0;
                dataSync[c] = -1;
                dataSyncOffset[c] = 0;
                if (data[c] != null)
                    data[c].Position = 0;
            }
            points = new CurvePoints();
            pointsSync=new List<int>();
        }

        /// <summary>
        /// A container channel counts as enabled only when its index is in range, its owning device
        /// is enabled and the channel state is enabled.
        /// </summary>
        bool getChannelEnabled(int index)
        {
            int deviceIndex = 0;
            int channelIndex = 0;

            if (getIndexes(index, ref deviceIndex, ref channelIndex))
            {
                if ((this[deviceIndex]).Enabled)
                {
                    DeviceChannelState state = (GetChannelState(index));
                    return state.Enabled;
                }
                else
                    return false;
            }
            else
                return false;
        }

        private void device_ReceiveDataFinished(object sender, EventArgs e)
        {

        }

        private void device_DeviceError(object sender, DeviceErrorArgs e)
        {
            OnDeviceError(e);
        }

        /// <summary>
        /// Walks the devices, subtracting each channel count until the index fits. Example: devices
        /// with 4 and 8 channels; index 6 gives device 1, channel 2. Returns false, leaving the
        /// refs unchanged, when the index is past the last channel.
        /// </summary>
        bool getIndexes(int index, ref int deviceIndex, ref int channelIndex)
        //Получить указатели на устройство и канал по отображаемому номеру канала
        {
            foreach (SylaRix device in devices)
            {
                if (index < device.GetChannelsCount())
                {
                    deviceIndex = devices.IndexOf(device);
                    channelIndex = index;
                    return true;
                }
                else
                    index -= device.GetChannelsCount();
            }

            return false;
        }

        /// <summary>
        /// Определение отображаемого индекса канала по индексам устройства и канала
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="channelIndex"></param>
        /// <returns></returns>
        private int getChannelIndex(int deviceIndex, int channelIndex)
        {
            int result = 0;

            for (int c = 0; c < deviceIndex; c++)
                result += devices[c].GetChannelsCount();

            return result + channelIndex;
        }

        /// <summary>
        /// Child names joined with '+', in list order; empty when there are no children.
        /// </summary>
        protected override string GetDeviceName()
        {
            string result = "";

            foreach (SylaRix device in devices)
            {
                if (result != "")
                    result += "+";
                result += device.DeviceName;
            }

            return result;
        }

        public override string ToString()
        {
            string result = "";

            foreach (SylaRix device in devices)
            {
                if (result != "")
                    result += "+";
                result += device.ToString();
            }

            return result;
        }

        /// <summary>
        /// Количество секунд данных, откладываемых перед тем, как из них будут сформированы выходные данные
        /// </summary>
        public float DataDelay
        {
            get
            {
                return dataDelay;
            }
            set
            {
                dataDelay = value;
            }
        }

        /// <summary>
        /// The flag is passed on to every child so the whole tree switches together.
        /// </summary>
        protected override void SetEmulation(bool value)
        {
            emulation = value;
            foreach (SylaRix device in devices)
                device.Emulation = value;
        }

        #endregion

        #region Методы управления устройствами

        /// <summary>
        /// Получить имя контейнера.
        /// </summary>
        /// <returns></returns>
        public override string GetName()
        {
            // Child names are concatenated with no separator, unlike GetDeviceName.
            string result = "";

            foreach (SylaRix device in devices)
                result += device.GetName();

            return result;
        }

        /// <summary>
        /// Ignored while Active, because Open sizes fChannel and the channel arrays from the device
        /// list at that moment.
        /// </summary>
        public void AddDevice(SylaRix device)
        {
            if (Active)
                return;

            devices.Add(device);
        }

        public void InsertDevice(SylaRix device, int index)
        {
            if (Active)
                return;

            devices.Insert(index, device);
        }

        public void RemoveDevice(SylaRix device)
        {
            if (Active)
                return;
            
            devices.Remove(device);
        }

        /// <summary>
        /// Disabled children are skipped; true when every enabled child detects, including when
        /// there are no children.
        /// </summary>
        public override bool Detect()
        {
            foreach (SylaRix device in devices)
            {
                if (device.Enabled && !device.Detect())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the data handlers that Open attached; ReceiveData is only detached when not in
        /// direct mode, matching the subscription rule in Open.
        /// </summary>
        public void FreeReceiveDataEvents()
        //Удаление всех подключенных к устройствам делегатов
        {
            foreach (SylaRix device in devices)
            {
                if (!directDataProcessing)
                    device.ReceiveData -= new ReceiveDataDelegate(device_ReceiveData);
                device.ReceiveDataDirect -= new ReceiveDataDelegate(device_ReceiveDataDirect);
                device.ReceiveDataFinished -= new EventHandler(device_ReceiveDataFinished);
            }
        }

        /// <summary>
        /// Fails with no children or when already open; any enabled child that cannot be opened
        /// closes the whole container.
        /// </summary>
        public override bool Open()
        {
            if (devices.Count == 0 || Active)
                return false;

            foreach (SylaRix device in devices)
            {
                if (!directDataProcessing)
                {
                    // Removing before adding keeps exactly one subscription if Open runs again on
                    // the same children. In direct mode ReceiveData is not used;
                    // device_ReceiveDataDirect posts packets to device_ReceiveData instead.
                    device.ReceiveData -= new ReceiveDataDelegate(device_ReceiveData);
                    device.ReceiveData += new ReceiveDataDelegate(device_ReceiveData);
                }
                device.ReceiveDataDirect -= new ReceiveDataDelegate(device_ReceiveDataDirect);
                device.ReceiveDataDirect += new ReceiveDataDelegate(device_ReceiveDataDirect);

                device.ReceiveDataFinished -= new EventHandler(device_ReceiveDataFinished);
                device.ReceiveDataFinished += new EventHandler(device_ReceiveDataFinished);

                device.DeviceError -= new DeviceErrorDelegate(device_DeviceError);
                device.DeviceError += new DeviceErrorDelegate(device_DeviceError);

                device.DeviceSettingsChanged -= new EventHandler(device_DeviceSettingsChanged);
                device.DeviceSettingsChanged += new EventHandler(device_DeviceSettingsChanged);

                if (device.Enabled)
                {
                    if (!device.Active)
                        device.Open();

                    if (!device.Active)
                    {
                        Close();
                        return false;
                    }
                }
            }

            active = true;
            pointsSync = new List<int>();
            fChannel = new int[devices.Count];
            fChannel[0] = 0;
            data = new LoopBuffer<float>[GetChannelsCount()];
            dataOffset = new double[GetChannelsCount()];
            dataSync = new int[GetChannelsCount()];
            dataSyncOffset = new double[GetChannelsCount()];
            frequencies = new float[GetChannelsCount()];
            readPos = new int[GetChannelsCount()];
            writePos = new int[GetChannelsCount()];
            channelEnable = new bool[GetChannelsCount()];

            // Prefix sums of channel counts. Example: counts 4, 8, 2 give 0, 4, 12.
            for (int c = 1; c < devices.Count; c++)
            {
                fChannel[c] = fChannel[c - 1] + devices[c - 1].GetChannelsCount();
            }

            delayedData = new List<ReceiveDataArgs>();

            if (directDataProcessing)
            {
                // CreateControl makes the window handle on the calling thread, and BeginInvoke
                // later runs handlers on that thread.
                control= new Control();
                control.CreateControl();
            }

            return true;
        }

        /// <summary>
        /// Rebuilds all per-channel state from the current channel and device settings and resets
        /// the children afterwards; does nothing unless open.
        /// </summary>
        public override void Reset()
        {
            if (!Active)
                return;

            bool reset = false;

            enableDevicesCount = 0;
            enableChannelsCount = 0;

            for (int i = 0; i < GetChannelsCount(); i++)
                if (getChannelEnabled(i))
                    enableChannelsCount++;

            if (directDataProcessing)
            {
                // In direct mode nested containers are expanded, so the single device with
                // channels is chosen from their children.
                enableDevicesCount = TotalEnabledDevices().Count;

                List<SylaRix> lst = TotalEnabledDevicesWithChannels();
                if (lst.Count == 1)
                    oneDeviceWithChannels = lst[0];
                else
                    oneDeviceWithChannels = null;
            }
            else
            {
                enableDevicesCount = EnabledDevices().Count;
                
                List<SylaRix> lst = EnabledDevicesWithChannels();
                if (lst.Count == 1)
                    oneDeviceWithChannels = lst[0];
                else
                    oneDeviceWithChannels = null;
            }

            minQuantum = 0;
            int sampleFrequencyGcd = 0;

            int channelsCnt = GetChannelsCount();
            // All per-channel arrays are recreated, so any earlier buffer contents and positions
            // are discarded.
            data = new LoopBuffer<float>[channelsCnt];
            dataOffset = new double[channelsCnt];
            dataSync = new int[channelsCnt];
            dataSyncOffset = new double[channelsCnt];
            frequencies = new float[channelsCnt];
            readPos = new int[channelsCnt];
            writePos = new int[channelsCnt];
            channelEnable = new bool[channelsCnt];

            // Prefix sums are recomputed in case channel counts changed, limited to the slots
            // created in Open.
            if (fChannel != null)
                for (int c = 1; c < devices.Count; c++)
                {
                    if (c < fChannel.Length)
                        fChannel[c] = fChannel[c - 1] + devices[c - 1].GetChannelsCount();
                }

            for (int c = 0; c < channelsCnt; c++)
            {
                DeviceChannelState channel =  GetChannelState(c);

                if (Transmitting)
                {
                    // Because data was just recreated, each enabled channel gets a new buffer here
                    // and triggers a reset; while not transmitting, a reset happens anyway.
                    if (reallocChannelBuffer(c, channel))
                        reset = true;
                }
                else
                {
                    reallocChannelBuffer(c, channel);
                    reset = true;
                }

                frequencies[c] = channel.SampleFrequency;
                channelEnable[c] = getChannelEnabled(c);

                if (channelEnable[c])
                {
                    // Quantum is 1 / GCD of the enabled frequencies taken as integers. Example:
                    // 1000 Hz and 250 Hz give GCD 250 and 0.004 s, which is 4 and 1 samples. A
                    // single 2000 Hz channel gives 0.0005, which is raised to 0.001.
                    if (sampleFrequencyGcd == 0)
                        sampleFrequencyGcd = (int)channel.SampleFrequency;
                    else
                        sampleFrequencyGcd = (int)BigInteger.GreatestCommonDivisor(sampleFrequencyGcd, (int)channel.SampleFrequency);
                    minQuantum = 1f / sampleFrequencyGcd;
                }
                if (minQuantum < 0.001f)
                    minQuantum = 0.001f;
            }

            if (reset)
            {
                doReset();
                delayedData.Clear();

                // While transmitting, packets are dropped for 100 ms after the reset; see
                // device_ReceiveData.
                if (Transmitting)
                    pauseCount = Environment.TickCount + 100;
                else
                    pauseCount = 0;
            }

            // Children are reset after the container has rebuilt its own state.
            foreach (SylaRix device in devices)
                device.Reset();
        }


        /// <summary>
        /// Removes points of the given types from packets still waiting in delayedData, then asks
        /// nested containers to do the same. All with a lambda that always returns true is used as
        /// a loop over every element. Points in the waiting points list are not touched.
        /// </summary>
        public void ClearDelayedPoints(CurvePointType[] pointTypes)
        {
            if (delayedData != null)
            {
                delayedData.All(d =>
                    {
                        if (d.Points != null)
                        {
                            CurvePoint[] fp = d.Points.FindPoints(pointTypes);
                            fp.All(p =>
                            {
                                d.Points.Remove(p);
                                return true;
                            });
                        }
                        return true;
                    });
            }

            devices.All(d =>
            {
                if(d is ContainerDevice)
                    (d as ContainerDevice).ClearDelayedPoints(pointTypes);
                return true;
            });
        }

        public override void ResetFilters()
        {
            foreach (SylaRix device in devices)
                device.ResetFilters();
        }

        /// <summary>
        /// True only for an enabled device that has at least one enabled channel.
        /// </summary>
        bool hasChannels(SylaRix device)
        //Методер проверки, есть ли у указанного устройства хотя бы один разрешенный канал
        {
            if (device.Enabled)
            {
                for (int c = 0; c < device.GetChannelsCount(); c++)
                    if (device.GetChannelState(c).Enabled)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Sizes a channel ring to DATABUFFERLENGTH seconds. Example: 1000 Hz gives 3000 samples.
        /// Returns true when the buffer was created, replaced or dropped, which tells Reset that
        /// positions must be reset.
        /// </summary>
        bool reallocChannelBuffer(int index, DeviceChannelState state)
        //Установка размера циклического буфера в соответствии с информацией о частоте дискретизации
        {
            if (index >= 0 && index < data.Length)
            {
                int length = (int)Math.Round(DATABUFFERLENGTH * state.SampleFrequency); //3 - максимальный интервал между синхроэлементами (сек)		
                if (!state.Enabled)
                {
                    if (index < data.Length && data[index] != null)
                    {
                        data[index] = null;
                        return true;
                    }
                    else
                        return false;
                }
                else
                    if (data[index] == null || length != data[index].Length)
                    {
                        data[index] = new LoopBuffer<float>(length);
                        return true;
                    }
                    else
                        return false;
            }
            else
                return false;
        }

        private delegate void InvokeDelegate(object sender, ReceiveDataArgs e);

        /// <summary>
        /// Passes a remapped copy of the child's packet on through OnReceiveDataDirect; in direct
        /// mode it also posts the original packet to device_ReceiveData on the control's thread.
        /// </summary>
        private void device_ReceiveDataDirect(object sender, ReceiveDataArgs e)
        {
            if (!Transmitting)
                return;

            if (directDataProcessing)
            {
                control.BeginInvoke(new InvokeDelegate(device_ReceiveData), sender, e); // для вызова в основном потоке управляющего элемента, владельцем которого является текущий поток
            }

            int deviceIndex = devices.IndexOf((SylaRix)sender); //определяется, кто прислал данные для опознавания
            if (deviceIndex >= 0 && devices[deviceIndex].Enabled)//Если данные пришли под видом из разрешенного устройства
            {
                ReceiveDataArgs _e = new ReceiveDataArgs(); // формируются выходные данные
                _e.SyncValue = e.SyncValue;
                _e.DataOffset = e.DataOffset;
                if (e.Data != null)
                {
                    // Each child channel is placed at its container index; if the child sent no
                    // data, the copy's Data stays null.
                    _e.Data = new float[GetChannelsCount()][];
                    for (int c = 0; c < devices[deviceIndex].GetChannelsCount(); c++)
                    {
                        _e.Data[getChannelIndex(deviceIndex, c)] = e.Data[c];
                    }
                }
                // Points are passed on as they came, without the channel renumbering that
                // device_ReceiveData applies.
                _e.Points = e.Points;
                 
                OnReceiveDataDirect(_e); // формируется выходное событие из контейнера
            }
        }

        private void device_DeviceSettingsChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Transmission is stopped before children close, then every handler Open attached is
        /// removed, and the channel arrays are set to null.
        /// </summary>
        public override void Close()
        {
            if (Transmitting)
                StopTransmit();
            
            foreach (SylaRix device in devices)
            {
                if (device.Active)
                    device.Close();
                if (!directDataProcessing)
                    device.ReceiveData -= new ReceiveDataDelegate(device_ReceiveData);
                device.ReceiveDataDirect -= new ReceiveDataDelegate(device_ReceiveDataDirect);
                device.ReceiveDataFinished -= new EventHandler(device_ReceiveDataFinished);
                device.DeviceError -= new DeviceErrorDelegate(device_DeviceError);
                device.DeviceSettingsChanged -= new EventHandler(device_DeviceSettingsChanged);
            }

            active = false;
            fChannel = null;
            data = null;
            frequencies = null;
            readPos = null;
            writePos = null;
            points = null;
            channelEnable = null;
            pointsSync = null;
            control = null;
        }

        /// <summary>
        /// Reset runs first so buffers match the current settings; if any enabled child fails to
        /// start, StopTransmit stops the ones already started. base.BeginTransmit is called only
        /// after every enabled child has started.
        /// </summary>
        public override bool BeginTransmit()
        {
            if (!Active || Transmitting)
                return false;
            Reset();
            lastSynchroValue = -1;
            foreach (SylaRix device in devices)
                if (device.Enabled && !device.BeginTransmit())
                {
                    StopTransmit();
                    return false;
                }
            base.BeginTransmit();
            return true;
        }

        /// <summary>
        /// Stops the container before its children, drops queued packets and sets the channel
        /// buffers to null, so the next Reset allocates new ones.
        /// </summary>
        public override void StopTransmit()
        {
            if (!Active)
                return;
            base.StopTransmit();
            foreach (SylaRix device in devices)
                if (device.Transmitting)
                    device.StopTransmit();
            delayedData.Clear();
            if (data != null)
                for (int c = 0; c < data.Length; c++)
                    data[c] = null;
            
        }

        public List<SylaRix> Devices()
        {
            // A copy, so changes to the returned list do not change the container.
            return new List<SylaRix>(devices);
        }

        public List<SylaRix> EnabledDevices()
        {
            List<SylaRix> lst = new List<SylaRix>();
            foreach(SylaRix device in devices)
                if(device.Enabled)
                   lst.Add(device);
            return lst;
        }

        /// <summary>
        /// Keeps children that report at least one enabled channel; the children's own Enabled
        /// flags are not checked here.
        /// </summary>
        public List<SylaRix> EnabledDevicesWithChannels()
        {
            List<SylaRix> lst = new List<SylaRix>();
            foreach (SylaRix device in devices)
            {
                if (device.GetEnabledChannelsCount() > 0)
                    lst.Add(device);
            }
            return lst;
        }

        /// <summary>
        /// A nested enabled container is replaced by its enabled direct children, which are added
        /// as they are.
        /// </summary>
        public List<SylaRix> TotalEnabledDevices()
        {
            List<SylaRix> lst = new List<SylaRix>();
            
            foreach (SylaRix device in devices)
                if (device.Enabled)
                    if (device is ContainerDevice)
                        lst.AddRange((device as ContainerDevice).EnabledDevices());
                    else
                        lst.Add(device);

            return lst;
        }

        /// <summary>
        /// определяет конечный список устройств, перебирая иерархию устройств через рекурсию
        /// </summary>
        /// <returns>конечный список устройств estimated with recurrence</returns>
        public List<SylaRix> TotalEnabledDevicesWithChannels()
        {
            // Filters the list in place; the index only advances when an entry is kept, because
            // RemoveAt shifts the next one into place.
            List<SylaRix> lst = TotalEnabledDevices();
            int i = 0;
            while (i < lst.Count)
            {
                if (lst[i].GetEnabledChannelsCount() > 0)
                    i++;
                else
                    lst.RemoveAt(i);
            }
            return lst;
        }

        public bool DirectDataProcessing
        {
            get
            {
                return directDataProcessing;
            }
            // Ignored while Active, since Open chooses event subscriptions and creates the control
            // from this flag.
            set
            {
                if (!Active)
                    directDataProcessing = value;
            }
        }

        public SylaRix this[int index]
        {
            get
            {
                return devices[index];
            }
        }

        /// <summary>
        /// Sum over all children, enabled or not, so container channel numbers do not depend on
        /// enable states.
        /// </summary>
        public override int GetChannelsCount()
        {
            int result = 0;

            foreach (SylaRix device in devices)
                result += device.GetChannelsCount();
            
            return result;
        }

        public override DeviceChannelState GetChannelState(int index)
        {
            int deviceIndex = 0;
            int channelIndex=0;

            // Returns the owning child's state, or null for an index past the last channel.
            if (getIndexes(index, ref deviceIndex, ref channelIndex))
                return (this[deviceIndex]).GetChannelState(channelIndex);
            else
                return null;
        }

        public override void SetChannelState(int index, DeviceChannelState state)
        {
            int deviceIndex = 0;
            int channelIndex = 0;

            if (getIndexes(index, ref deviceIndex, ref channelIndex))
                (this[deviceIndex]).SetChannelState(channelIndex, state);
        }

        public override float GetFilterRe()
        {
            return 0;
        }

        public override object GetDeviceInterface(Type type)
        {
            // The container's own interface comes first; otherwise the first child, in list order,
            // that returns one.
            object _interface = base.GetDeviceInterface(type);

            if (_interface != null)
                return _interface;

            foreach (SylaRix device in devices)
            {
                _interface = device.GetDeviceInterface(type);
                if (_interface != null)
                    return _interface;
            }

            return null;
        }

        public override object[] GetDeviceInterfaces(Type type)
        {
            List<object> _interfaces = new List<object>();

            // The container's own interfaces first, then every child's in list order.
            _interfaces.AddRange(base.GetDeviceInterfaces(type));

            foreach (SylaRix device in devices)
            {
                _interfaces.AddRange(device.GetDeviceInterfaces(type));
            }

            return _interfaces.ToArray();
        }

        public override SylaRixState GetDeviceState()
        {
            // The container's name plus each child's non-null state; foreach over this works
            // through GetEnumerator.
            AmplifierState state = new AmplifierState();

            state.DeviceName = GetDeviceName();

            foreach (SylaRix device in this)
            {
                SylaRixState deviceState = device.GetDeviceState();
                if (deviceState != null)
                    state.AddState(deviceState);
            }

            return state;
        }

        public IEnumerator GetEnumerator()
        {
            return devices.GetEnumerator();
        }

        public override UserControl GetSetupControl()
        {
            ContainerSetupControl ctrl = new ContainerSetupControl(this);

            // Null when the setup control has no panels, so callers can tell there is nothing to
            // set up.
            if (ctrl.panels.Count == 0)
                return null;
            else
                return ctrl;
        }

        public override bool SetDeviceState(SylaRixState state)
        {
            // A state named for another device is sent to the matching device anywhere in the
            // tree, or false if none; a state named for this container is split into sub-states
            // sent by name, and unmatched ones are skipped.
            if (DeviceName != state.DeviceName)
            {
                SylaRix device = FindDevice(state.DeviceName);
                if (device != null)
                    device.SetDeviceState(state);
                else
                    return false;
            }
            else
                for (int i = 0; i < state.Count; i++)
                {
                    SylaRix device = FindDevice(state[i].DeviceName);
                    if (device != null)
                        device.SetDeviceState(state[i]);
                }
            UpdateDevicesActivity();
            return true;
        }

        /// <summary>
        /// When open, starts enabled children that are closed and detected and closes disabled
        /// ones, then repeats this in nested containers.
        /// </summary>
        public void UpdateDevicesActivity()
        {
            if (Active)
            {
                foreach (SylaRix device in devices)
                {
                    if (device.Enabled && !device.Active && device.Detect())
                    {
                        device.Open();
                    }
                    else if (!device.Enabled && device.Active)
                    {
                        device.Close();
                    }

                    if (device is ContainerDevice)
                        (device as ContainerDevice).UpdateDevicesActivity();
                }
            }
        }

        public override void SetChannelEnable(int index, bool enable)
        {
            int deviceIndex = 0;
            int channelIndex = 0;

            if (getIndexes(index, ref deviceIndex, ref channelIndex))
            {
                this[deviceIndex].SetChannelEnable(channelIndex, enable);
            }
        }

        /// <summary>
        /// Depth-first search: the container itself, then each child's subtree in list order.
        /// </summary>
        public override SylaRix FindDevice(string name)
        {
            if (DeviceName == name)
                return this;

            foreach (SylaRix device in devices)
            {
                SylaRix foundDevice = device.FindDevice(name);
                if (foundDevice != null)
                    return foundDevice;
            }

            return null;
        }

        public override bool ShowErrorMessages
        {
            get { return showErrorMessages; }
            // The value is passed on to every child before it is stored.
            set
            {
                foreach (SylaRix device in devices)
                    device.ShowErrorMessages = value;
                showErrorMessages = value;
            }
        }

        public override Type[] FindInterfaces(TypeFilter filter, Object filterCriteria)
        {
            
            // Only the children's results are collected, in list order.
            ArrayList result = new ArrayList();

            foreach (SylaRix device in devices)
            {
                Type[] array = device.FindInterfaces(filter, filterCriteria);
                foreach (Type type in array)
                    result.Add(type);
            }

            Type[] _result = new Type[result.Count];
            result.CopyTo(_result);
            return _result;
        }

        public override IStimulator[] GetStimulators()
        {
            List<IStimulator> list = new List<IStimulator>();
            foreach (SylaRix device in devices)
                list.AddRange(device.GetStimulators());

            return list.ToArray();
        }
            

        #endregion

        #region Методы проверки доступной полосы USB

        /// <summary>
        /// Gathers PID and serial number of active, synchronizing devices with a PID and serial,
        /// leaving out those whose state is a stimulator with trigger input 0 enabled. With two or
        /// more gathered, the result comes from NSUSB2.DevicesCanBeSynchronized; otherwise, or
        /// under emulation, it is true.
        /// </summary>
        public virtual bool CheckCommonUSBController()
        {
            if (Emulation)
            {
                return true;
            }
            List<ushort> PIDs = new List<ushort>();
            List<string> serials = new List<string>();

            // This local list hides the devices field and holds the expanded list of enabled
            // devices.
            List<SylaRix> devices = TotalEnabledDevices();
            foreach (SylaRix device in devices)
            {
                if (device.Active && device.DevicePID > 0 && device.SynchronizationEnabled && device.SerialNo != String.Empty)
                {
                    IStimulator st = device.GetDeviceState() as IStimulator;
                    if (st == null || st.GetTrigInEnabled(0) == false)
                    {
                        PIDs.Add(device.DevicePID);
                        serials.Add(device.SerialNo);
                    }
                    // иначе устройство содержит триггерный вход и является стимулятором
                    // - этот случай будет рассматриваться при выборе предельных частот
                }
            }

            if (PIDs.Count > 1)
            {
                return NSUSB2.DevicesCanBeSynchronized(PIDs, serials);
            }
            else
                return true;
        }

        /// <summary>
        /// The first child's PID, or 0 when there are no children.
        /// </summary>
        public override ushort DevicePID
        { 
            get
            {
                List<SylaRix> devices = this.Devices();
                if (devices != null && devices.Count > 0)
                {
                    return devices[0].DevicePID;
                }
                return 0;
            }
        }

        #endregion
    }
}
