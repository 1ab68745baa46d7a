using MelraVex.Devices.Properties;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Threading;

namespace MelraVex.Devices
{
    /*
        В асинхронном режиме полученные данные (DeviceData) передаются через диспетчер потока, из которого происходит
        открытие связи с устройством (обычно это поток интерфейса)
     */

    public class RALDANOR : IDisposable
    {
        /// <summary>
        /// Производит поиск подключенных к компьютеру устройств.
        /// Найденные устройства возвращаются в виде массива.
        /// В качестве параметров поиска используется тип и серийный номер устройства.
        /// Данные параметры могут быть заданы в виде побитовой маски (для поиска сразу нескольких типов/серийных номеров)
        /// </summary>
        /// <param name="deviceType">Тип устройства (по умолчанию 0x7FFF – поиск всех типов устройств, поддерживаемых IPDevice)</param>
        /// <param name="deviceSerial">Серийный номер устройства (по умолчанию пустая строка – поиск устройств с любым серийным номером)</param>
        /// <param name="scanTimeMS">Время поиска в миллисекундах (по умолчанию три секунды)</param>
        /// <returns>Найденные устройства</returns>
        public static List<IPDeviceInformation> DiscoverDevices(ushort deviceType = 0x7FFF,
            string deviceSerial = "", int scanTimeMS = 3000)
        {
            return IPDeviceLocator.DiscoverDevices(deviceType, deviceSerial, scanTimeMS);
        }

        #region Members

        /// <summary>
        /// Read and Write share one lock, so a blocking Receive holds back a Send until it returns.
        /// </summary>
        private object RWLatch = new object();   // Для исключения одновременного запись/чтение

        /// <summary>
        /// Volatile so the worker thread sees the flag cleared by StopAsyncReading without caching
        /// it.
        /// </summary>
        private volatile bool asyncReadingInProcess;

        private Dispatcher dispatcher;

        private Thread thread;

        private int asyncReadBufferSize;

        private bool directDataTransmition;
        
        #endregion

        #region IPDevice Members

        /// <summary>
        /// Устанавливает TCP/IP подключение к устройству по информации, полученной с использованием
        /// метода <see cref="DiscoverDevices"/>
        /// </summary>
        /// <param name="deviceInformation">Информация об устройстве</param>
        /// <param name="timeoutMS">Тайм-аут подключения к устройству (в миллисекундах)</param>
        public void Open(IPDeviceInformation deviceInformation, int timeoutMS = 3000)
        {
            // Opening twice is rejected; call Close first.
            if (IsActive)
                throw new InvalidOperationException(Resources.str_DeviceIsActive);

            // Производим подключение
            Client = IPDeviceLocator.ConnectDevice(deviceInformation, timeoutMS);

            if (Client == null)
                throw new Exception(Resources.str_DeviceNotFound);
        }

        /// <summary>
        /// Закрывает текущее подключение к устройству
        /// </summary>
        public void Close()
        {
            if (IsActive)
            {
                // The worker is stopped before the socket is closed, so it is no longer using the
                // socket while it closes.
                StopAsyncReading();

                Client.Close();

                // Clearing the client makes IsActive false, which lets Open be called again.
                Client = null;
            }
        }

        /// <summary>
        /// Чтение данных из устройства в синхронном режиме (метод ожидает, пока не будут приняты данные)
        /// </summary>
        /// <param name="buffer">Буфер для записи данных</param>
        /// <returns>Количество принятых байт</returns>
        public int Read(byte[] buffer)
        {
            return Read(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Чтение данных из устройства в синхронном режиме (метод ожидает, пока не будут приняты данные)
        /// </summary>
        /// <param name="buffer">Буфер для записи данных</param>
        /// <param name="offset">Смещение относительно начала буфера</param>
        /// <param name="count">Максимальное количество байт для чтения</param>
        /// <returns>Количество принятых байт</returns>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (RWLatch)
            {
                // Производим чтение
                return Client.Client.Receive(buffer, offset, count, SocketFlags.None);
            }
        }

        /// <summary>
        /// Передача данных в синхронном режиме (метод ожидает, пока не будут переданы все данные)
        /// </summary>
        /// <param name="buffer">Массив с данными для передачи</param>
        /// <returns>Количество переданных байт</returns>
        public int Write(byte[] buffer)
        {
            return Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Передача данных в синхронном режиме (метод ожидает, пока не будут переданы все данные)
        /// </summary>
        /// <param name="buffer">Массив с данными для передачи</param>
        /// <param name="offset">Смещение относительно начала буфера</param>
        /// <param name="count">Максимальное количество байт для передачи</param>
        /// <returns>Количество переданных байт</returns>
        public int Write(byte[] buffer, int offset, int count)
        {
            lock (RWLatch)
            {
                // Передача данных
                return Client.Client.Send(buffer, offset, count, SocketFlags.None);
            }
        }

        /// <summary>
        /// Запуск асинхронного чтения данных из устройства (через событие <see cref="DeviceData"/>).
        /// При разрыве соединения генерится событие <see cref="Disconnected"/>
        /// </summary>
        /// <param name="bufferSize">Размер буфера для приема данных из устройства</param>
        /// <param name="receiveTimeoutMS">Тайм-аут приема данных</param>
        /// <param name="dispatcher">Диспетчер для возможности выполнения кода, обрабатывающего полученные данные, из основного потока 
        /// (как правило, потока пользовательского интерфейса). Если диспетчер не указан, то событие прийдет из потока,
        /// который запустил асинхронное чтение. Если диспетчер указан, то данное событие будет обработано тем потоком,
        /// которому принадлежит диспетчер.
        /// </param>
        public void StartAsyncReading(int bufferSize = 1024, int receiveTimeoutMS = 500,
            Dispatcher dispatcher = null)
        {
            if (!asyncReadingInProcess)
            {
                // Параметры чтения
                asyncReadBufferSize = bufferSize;
                // The timeout is set on the shared client, so it also applies to synchronous Read
                // calls made later.
                Client.ReceiveTimeout = receiveTimeoutMS;

                // Начинаем асинхронное чтение
                asyncReadingInProcess = true;

                // Получаем диспетчер, если не выбран режим прямой передачи. Если не задан, используем диспетчер текущего потока
                if (!directDataTransmition)
                    this.dispatcher = dispatcher ?? Dispatcher.CurrentDispatcher;

                thread = new Thread(ThreadProc) { Priority = ThreadPriority.Highest };
                thread.Start();
            }
        }

        /// <summary>
        /// Останавливает сеанс асинхронного чтения данных из устройства
        /// </summary>
        public void StopAsyncReading()
        {
            if (asyncReadingInProcess)
            {
                // Останавливаем асинхронное чтение
                asyncReadingInProcess = false;

                // Ожидаем завершения потока
                if (thread != null)
                {
                    // Waits for the worker to notice the cleared flag, which normally happens
                    // within one 10 ms poll plus any handler running in direct mode.
                    if (thread != Thread.CurrentThread)
                        thread.Join();
                    thread = null;
                }

                // Бросаем диспетчер
                dispatcher = null;
            }
        }

        /// <summary>
        /// Очередь полученных данных из устройства.
        /// Данный метод считывает все данные из очереди и удаляет их (выполняется только в синхронном режиме чтения-записи)
        /// </summary>
        public void ClearIncomingData()
        {
            if (Client != null)
                if (!asyncReadingInProcess)
                {
                    byte[] buffer = new byte[1024];
                    // Draining is skipped during async reading because the worker thread would
                    // compete for the same data; bytes arriving after Available drops to zero are
                    // kept.
                    while (Client.Available > 0)
                    {
                        // Example: with 3000 bytes waiting, this reads 1024, 1024, then 952.
                        int count = Math.Min(buffer.Length, Client.Available);
                        Client.Client.Receive(buffer, count, SocketFlags.None);
                    }
                }
        }

        /// <summary>
        /// Событие генерируется при разрыве связи с устройством
        /// </summary>
        public event EventHandler Disconnected;
        private void OnDisconnected()
        {
            if (Disconnected != null)
                Disconnected(this, EventArgs.Empty);
        }

        // Отправкам в "основной поток" события получения данных о произошедшем разрыве связи
        void _stopAsyncReadingDelegate()
        {
            // The dispatcher is read once into a local because StopAsyncReading may set the field
            // to null from another thread in the meantime.
            Dispatcher currentDispatcher = dispatcher;
            if (currentDispatcher == null)
                OnDisconnected();
            else
                currentDispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => OnDisconnected()));
        }

        /// <summary>
        /// Событие генерируется при получении данных из устройства в асинхронном режиме
        /// </summary>
        public event IPDeviceDataHandler DeviceData;
        private void OnDeviceData(byte[] buffer)
        {
            if (DeviceData != null)
                DeviceData(this, buffer);
        }

        void ThreadProc()
        {
            // The buffer size is fixed when the thread starts; a later StartAsyncReading with
            // another size has no effect until a restart.
            byte[] buffer = new byte[asyncReadBufferSize];
            Socket socket = Client.Client;

            while (asyncReadingInProcess)
            {
                try
                {
                    // Poll waits 10000 microseconds (10 ms) and reports readable both when data
                    // has arrived and when the peer has closed, so the Available check below tells
                    // the two apart.
                    if (socket.Poll(10000, SelectMode.SelectRead))
                    {
                        int available = socket.Available;
                        // Readable with nothing to read means the remote side closed the
                        // connection; the thread reports it and ends.
                        if (available == 0) // Соединение разорвано
                        {
                            _stopAsyncReadingDelegate();
                            return;
                        }

                        try
                        {
                            // Читаем в буфер доступные данные
                            if (available > asyncReadBufferSize) available = asyncReadBufferSize;
                            // Going through Read takes RWLatch, so this receive never overlaps a
                            // Write from another thread.
                            int bytesReceived = Read(buffer, 0, available);

                            // Передаем даные в основную программу
                            if (bytesReceived > 0)
                            {
                                // The receive buffer is reused on every pass, so each event gets
                                // its own copy; a handler queued through the dispatcher would
                                // otherwise see later data.
                                byte[] data = new byte[bytesReceived];
                                Buffer.BlockCopy(buffer, 0, data, 0, bytesReceived);
                                if (directDataTransmition)
                                    OnDeviceData(data); // Передаем полученные данные через событие "в потоке"
                                else
                                    dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action<byte[]>(OnDeviceData), data); //Передаем полученные данные 
                            }
                        }
                        catch (SocketException e)
                        {
                            // A timeout or would-block is not treated as a disconnect; the loop
                            // just polls again.
                            if ((e.SocketErrorCode == SocketError.TimedOut) || (e.SocketErrorCode == SocketError.WouldBlock))
                            {
                                // Read timeout
                                continue;
                            }
                            else
                            {
                                _stopAsyncReadingDelegate();
                                return;
                            }
                        }
                    }
                    else
                    {
                        // No data within 10 ms: only a socket already marked as disconnected ends
                        // the thread.
                        if (!socket.Connected) // Соединение разорвано
                        {
                            _stopAsyncReadingDelegate();
                            return;
                        }
                        continue;
                    }
                }
                catch
                {
                    // На случай если соединение нарушится в момент опроса socket.Poll.
                }
            }
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Признак, что устройство открыто (связь с ним установлена)
        /// </summary>
        public bool IsActive => Client != null;

        /// <summary>
        /// Клиент устройства, с которым установлена связь или null, если соединения нет
        /// </summary>
        public TcpClient Client { get; private set; }

        /// <summary>
        /// Признак, что идет асинхронное чтение из устройства
        /// </summary>
        public bool AsyncReadingInProcess => asyncReadingInProcess;

        /// <summary>
        /// Режим прямой передачи данных (полученные данные передаются через событие DeviceData в потоке устройства)
        /// </summary>
        public bool DirectDataTransmition
        {
            get => directDataTransmition;
            set
            {
                // The mode cannot change mid-session because the choice of dispatcher is made once
                // in StartAsyncReading.
                if (asyncReadingInProcess)
                    throw new InvalidOperationException(Resources.str_DeviceIsInTransmitMode);

                directDataTransmition = value;
            }
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Explicit implementation: Dispose is reachable only through IDisposable, for example by a
        /// using block.
        /// </summary>
        void IDisposable.Dispose()
        {
            Close();
        }
        #endregion
    }
}
