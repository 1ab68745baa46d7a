using System;
using System.Linq;
using System.Text;
using System.Threading;
using MelraVex.Hardware.Usb;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Base
{
	/// <summary>
	/// Представляет объект чтения данных из изохронной конечной точки
	/// </summary>
	public sealed class IsoReader
	{
		/// <summary>
		/// Делегат для указателя на функцию обратного вызова извещающей о получении нового пакета данных из изохронной конечной точки.
		/// </summary>
		/// <param name="packets">Полный буфер данных URB запроса</param>
		/// <param name="packetNumber">Номер пакета в URB-запросе</param>
		/// <param name="packetLength">Фактический размер принятого пакета</param>
		/// <param name="previousErrorPacketsCnt">Количество пакетов с ошибками до этого пакета.</param>
		/// <returns>
		/// true - если пакет считается принятым, 
		/// false - произошла ошибка разбора пакета (содержит ошбику).
		/// Может использоваться для распознования разрывов чтения данных.
		/// </returns>
		public delegate bool PacketCallback(byte[,] packets, int packetNumber, int packetLength, int previousErrorPacketsCnt);

		/// <summary>
		/// Делегат для указателя на фукнцию обратного вызова извещающей о начале обработки URb запроса.
		/// Из нескольких URb запросов образуется неявный буфер, чтение запросов из которых производится циклично.
		/// Функция обратного вызова распознавания нового пакета пока является общей для всех URb в неявном буфере (так будет удобнее, но возможно потом будет меняться).
		/// </summary>
		/// <param name="args"></param>
		/// <returns>
		/// true - если разбор пакетов данного URB запроса надо осуществлять,
		/// false - пакеты данного URB запроса игнорируются.
		/// Может испольоваться для контроля размера данных.
		/// </returns>
		public delegate bool UrbBeginCallback(OnUrbBeginArgs args);

		/// <summary>
		/// Делегат для указателя на функцию обратного вызова извещающей об ошибке в процессе работы.
		/// </summary>
		/// <param name="malfunctionReason">Тип ошибки вызвавший остановку фоновой задачи</param>
		public delegate void MalfunctionCallback(MalfunctionReason malfunctionReason);

		/// <summary>
		/// Перечисление типов ошибок вызывающих остановку фоновой задачи в процессе потока работы.
		/// </summary>
		public enum MalfunctionReason
		{
			/// <summary>
			/// Ошибка чтения URB запроса изохронной конечной точки.
			/// При синхронной работе вернётся false
			/// </summary>
			ReadError,
			/// <summary>
			/// Слишком долгое чтение URB запроса изохронной конечной точки.
			/// При синхронной работе вернётся false
			/// </summary>
			DataTimeout,
			/// <summary>
			/// Слишком длинная череда ошибок чтения пакетов из изохронной конечной точки.
			/// При синхронной работе вернётся false
			/// </summary>
			PacketTimeout,
		}

		// Указатель на функции обработки событий
		private readonly PacketCallback packetCallback;
		/// <summary>
		/// Every callback may be null; each call site checks for null before calling.
		/// </summary>
		private readonly MalfunctionCallback malfunctionCallback;
		private readonly UrbBeginCallback urbBeginCallback;
		private readonly Action urbEndCallback;
		private readonly Func<bool> startCallback;
		/// <summary>
		/// Указатель на функцию обратного вызова извещающей об остановке исполнения потока
		/// </summary>
		private readonly Action stopCallback;

		// Изохронная конечная точка
		private readonly IUsbEndpointIsochronousIn endpoint;

		// Размер URB пакета
		private readonly int packetsCountInUrb;
		// Количество URB пакетов при чтении
		private readonly int urbCountInBuffer;

		private readonly int noDataSleepTimeInMilliseconds;
		private readonly int readTimeout;
		private readonly int packetsTimeout;

		/// <summary>
		/// Non-null while a run is active, whether on a background thread or the caller's thread.
		/// It is volatile because Stop and IsRun read it from other threads.
		/// </summary>
		private volatile Thread threadHandler;
		/// <summary>
		/// Set by Stop or StopRequest from any thread and polled by the reading loop before each
		/// read and before each packet.
		/// </summary>
		private volatile bool cancelRequest;
		private bool isSynchronousRunError;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="packetCallback">Указатель на функцию обратного вызова разбора пакетов полученных из изохронной конечной точки</param>
		/// <param name="malfunctionCallback">Указатель на событие возникающее при ошибке работы</param>
		/// <param name="urbBeginCallback">Указотель на событие возникающее в начале обработки URB запроса</param>
		/// <param name="urbEndCallback">Указатель на событие возникающее при завершении обработки URB запроса</param>
		/// <param name="startCallback">Указатель на функцию обратного вызова извещающей о готовности к запуску чтения из изохронной конечной точки</param>
		/// <param name="stopCallback">Указатель на функцию обратного вызова извещающей об остановке исполнения потока</param>
		/// <param name="endpoint">Изохронная конечная точка</param>
		/// <param name="packetsCountInUrb">Размер URB пакета</param>
		/// <param name="urbCountInBuffer">Количество URB пакетов в буфере чтения</param>
		/// <param name="noDataSleepTimeInMilliseconds">Если данных не было доступно для чтения, на какое время поток входит в пассивный режим</param>
		/// <param name="readTimeout">Максимальное количество последовательных ожиданий доступных данных перед остановкой</param>
		/// <param name="packetsTimeout">Количество ошибочно принятых пакетов перед остановкой</param>
		public IsoReader(
			PacketCallback packetCallback,
			MalfunctionCallback malfunctionCallback,
			UrbBeginCallback urbBeginCallback,
			Action urbEndCallback,
			Func<bool> startCallback,
			Action stopCallback,
			IUsbEndpointIsochronousIn endpoint,
			int packetsCountInUrb,
			int urbCountInBuffer,
			int noDataSleepTimeInMilliseconds,
			int readTimeout,
			int packetsTimeout
			)
		{
			// Only endpoint is required. The counts and timeouts are not validated.
			if (endpoint == null) throw new ArgumentNullException("endpoint");

			this.packetCallback = packetCallback;
			this.malfunctionCallback = malfunctionCallback;
			this.urbBeginCallback = urbBeginCallback;
			this.urbEndCallback = urbEndCallback;
			this.startCallback = startCallback;
			this.stopCallback = stopCallback;
			this.endpoint = endpoint;
			this.packetsCountInUrb = packetsCountInUrb;
			this.urbCountInBuffer = urbCountInBuffer;
			this.noDataSleepTimeInMilliseconds = noDataSleepTimeInMilliseconds;
			this.readTimeout = readTimeout;
			this.packetsTimeout = packetsTimeout;
		}

		/// <summary>
		/// Возвращает значение, указывающее, что в данный момент производится чтение
		/// </summary>
		public bool IsRun { get { return threadHandler != null; } }

		/// <summary>
		/// Запуск работы
		/// </summary>
		/// <param name="isSynchronous">true - синхронный запуск, false - асинхронный запуск</param>
		/// <returns>
		/// false - ошибка при запуске, или отказ функции, обратного вызова, что готовность к запуску
		/// true - все хорошо
		/// В случае запуска в фоновом режиме возвращает true сразу же после успешного запуска 
		/// Ошибки возникающие во время работы передаются в MalfunctionCallback
		/// Сначала вызывается startCallback, по завершении работы или при ошибке запуска - stopCallback. 
		/// Если startCallback вернула false, stopCallback не вызывается.
		/// </returns>
		public bool Start(bool isSynchronous)
		{
			// A second Start is refused while threadHandler is set. The reading loop clears it on
			// every exit path, so a new Start is possible after any stop.
			if (threadHandler != null) throw new Exception("Вложенный запуск запрещённ");

			// Statistics are reset on each Start, so DbgStatisticsText reports only the current or
			// last run.
			staticstics = new Staticstics();

			// If startCallback refuses, the method returns before the pipe is touched, and
			// stopCallback is not called.
			if (startCallback != null)
				if (!startCallback()) return false;

			// try run
			try
			{
				endpoint.ResetPipeThrow();
				endpoint.StreamStartThrow(urbCountInBuffer, packetsCountInUrb, null);
			}
			catch (DeviceErrorException)
			{
				// stopCallback still runs on a failed stream start because startCallback has
				// already succeeded.
				if (stopCallback != null)
					stopCallback();
				return false;
			}

			// Cleared only after the stream starts. A StopRequest made before Start is therefore
			// lost.
			cancelRequest = false;

			if (isSynchronous)
			{
				isSynchronousRunError = false;
				// In synchronous mode the caller's thread runs the loop. Stop from inside a
				// callback would then throw, so StopRequest is the way to end such a run.
				threadHandler = Thread.CurrentThread;
				threadMethod();

				// isSynchronousRunError is set only on the ReadError, DataTimeout and
				// PacketTimeout exits, so a cancelled run returns true.
				return !isSynchronousRunError;
			}
			else
			{
				threadHandler = new Thread(threadMethod);
				threadHandler.Name = "Поток чтения из изохронной конечной точки";
				// Highest priority, so the isochronous stream is drained quickly enough to keep up
				// with the device.
				threadHandler.Priority = ThreadPriority.Highest;
				threadHandler.Start();

				return true;
			}
		}

		/// <summary>
		/// Останавливает исполнение внешнего потока до тех пор пока исполение этого потока не завершится.
		/// Не действует в случае синхронного исполнения, то есть можно вызывать всегда.
		/// Если исполнение потока уже завершено не делает ничего.
		/// (Скорее для использования при разрушении объекта)
		/// </summary>
		/// <exception cref="System.Exception">
		/// Ошибка, в случае вызова из функции обратного вызова. 
		/// Использование StopRequest является альтернативным способом остановки работы.
		/// </exception>
		public void Stop()
		{
			Thread cHandler = threadHandler;
			if (cHandler != null)
			{
				// Joining the current thread would deadlock, so the call is refused when made from
				// a callback.
				if (cHandler == Thread.CurrentThread) throw new Exception("Вызов данного метода из функции обратного вызова запрещён");
				cancelRequest = true;
				SpinWait.SpinUntil(() => threadHandler != cHandler);
			}
		}

		/// <summary>
		/// Запрашивает остановку чтения внешнего потока.
		/// Не действует в случае синхронного исполнения, то есть можно вызывать всегда.
		/// </summary>
		public void StopRequest()
		{
			cancelRequest = true;
		}

		/// <summary>
		/// Сбор текстовой статистики
		/// </summary>
		/// <param name="sb">Объект StringBuilder</param>
		public void DbgStatisticsText(StringBuilder sb)
		{
			staticstics.DbgStatisticsText(sb);
		}

		private void threadMethod()
		{
			bool isTimeouted = false;

			// Each row of the buffer holds one packet of up to wMaxPacketSize bytes. packetLength
			// is checked against this value below.
			ushort packetSize = endpoint.UsbEndpointDescriptor.wMaxPacketSize;

			byte[,] inputBufCont = new byte[packetsCountInUrb, packetSize]; // Буфер под данные читаемые из конечной точки
			UsbIsoPacketInfo[] dataProp = new UsbIsoPacketInfo[packetsCountInUrb]; // Буфер под данные описывающие данные

			int previousErrorPacketsCnt = 0;
			OnUrbBeginArgs useUrbHandler_arg = new OnUrbBeginArgs();
			// The first 8 successful non-empty packets are discarded without calling
			// packetCallback. The statistics text calls them the 8 first rejected.
			int dropPacketCounter = 8; // из-за измерения тока во время обнаружения устройства

			while (true)
			{
				// Reset for every URB, so readTimeout limits consecutive empty reads rather than
				// their total.
				int timeoutCounter = 0;

				while (true)
				{
					// Запрошена остановка?
					if (cancelRequest)
					{
						// Есть запрос остановки
						endpoint.StreamStop();

						if (stopCallback != null)
							stopCallback();

						// Cleared on every exit so that IsRun becomes false and Start can be
						// called again.
						threadHandler = null; // Для synchtonous running?
						return;
					}

					// Чтение буфера
					try
					{
						// isTimeouted reports that no data was ready. It is not an exception, so
						// it is handled by the counter below.
						endpoint.StreamReadDataThrow(inputBufCont, dataProp, out isTimeouted);
					}
					catch (DeviceErrorException)
					{
						// Ошибка запроса
						endpoint.StreamStop();

						if (stopCallback != null)
							stopCallback();

						if (malfunctionCallback != null)
							malfunctionCallback(MalfunctionReason.ReadError);

						threadHandler = null; // Для synchtonous running?
						isSynchronousRunError = true;
						return;
					}

					if (!isTimeouted) break;

					// Проверка таймаута
					timeoutCounter++;
					// With readTimeout N the loop stops on the (N+1)-th consecutive empty read,
					// after N sleeps.
					if (timeoutCounter > readTimeout)
					{
						endpoint.StreamStop();

						if (stopCallback != null)
							stopCallback();

						if (malfunctionCallback != null)
							malfunctionCallback(MalfunctionReason.DataTimeout);

						threadHandler = null; // Для synchtonous running?
						isSynchronousRunError = true;
						return;
					}

					// С ожиданием данных
					Thread.Sleep(noDataSleepTimeInMilliseconds);
				}

				// The total counts every packet of the URB, including URBs that urbBeginCallback
				// tells the loop to skip.
				staticstics.packetsCounterTotal += packetsCountInUrb;

				// собственно обработка данных
				if (urbBeginCallback != null)
				{
					bool useUrbHandler_res = urbBeginCallback(useUrbHandler_arg);
					// A skipped URB is not parsed and urbEndCallback is not called for it.
					if (!useUrbHandler_res) continue;
				}

				// Обработка пакетов
				for (int packetsIndex = 0; packetsIndex < packetsCountInUrb; packetsIndex++)
				{
					// Шаг цикла - запрошена остановка?
					if (cancelRequest)
					{
						endpoint.StreamStop();

						if (stopCallback != null)
							stopCallback();

						threadHandler = null; // Для synchtonous running?
						return;
					}

					// Проверка USBD_STATUS
					switch (dataProp[packetsIndex].Status)
					{
						case USBD_STATUS.USBD_STATUS_CRC:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_CRC++;
						break;
						case USBD_STATUS.USBD_STATUS_NOT_ACCESSED:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_NOT_ACCESSED++;
						break;
						case USBD_STATUS.USBD_STATUS_ISO_NOT_ACCESSED_LATE:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_ISO_NOT_ACCESSED_LATE++;
						break;
						case USBD_STATUS.USBD_STATUS_ISO_NOT_ACCESSED_BY_HW:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_ISO_NOT_ACCESSED_BY_HW++;
						break;
						case USBD_STATUS.USBD_STATUS_ISO_TD_ERROR:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_ISO_TD_ERROR++;
						break;
						case USBD_STATUS.USBD_STATUS_ISO_NA_LATE_USBPORT:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_ISO_NA_LATE_USBPORT++;
						break;
						case USBD_STATUS.USBD_STATUS_BABBLE_DETECTED:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_BABBLE_DETECTED++;
						break;
						case USBD_STATUS.USBD_STATUS_BUFFER_OVERRUN:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_BUFFER_OVERRUN++;
						break;
						case USBD_STATUS.USBD_STATUS_BAD_START_FRAME:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_BAD_START_FRAME++;
						break;
						case USBD_STATUS.USBD_STATUS_XACT_ERROR:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_XACT_ERROR++;
						break;
						case USBD_STATUS.USBD_STATUS_SUCCESS:
							// Доп проверки
							int packetLength = dataProp[packetsIndex].Length;
							// A length outside 0..packetSize is not a counted error. It throws out
							// of the thread, bypassing StreamStop and the callbacks.
							if (packetLength < 0 || packetLength > packetSize) throw new Exception("Размер пакета некорректен");

							// After this break the code falls through to the error counter below,
							// so a zero-length packet counts toward packetsTimeout.
							if (packetLength == 0)
							{
								staticstics.packetsCounterZeroLength++;
								break;
							}

							// Discarded packets are not counted as good, and they clear the error
							// run.
							if (dropPacketCounter > 0)
							{
								previousErrorPacketsCnt = 0;
								dropPacketCounter--;
								continue; // хаускипинг данные - игнорируем
							}

							// With no packetCallback every packet after the first 8 counts as
							// good.
							if (packetCallback != null && !packetCallback(inputBufCont, packetsIndex, packetLength, previousErrorPacketsCnt))
							{
								staticstics.packetContentInvalid++;
								break; // косяк в данных
							}
							else
							{
								staticstics.packetsCounterGood++;
								previousErrorPacketsCnt = 0;
								// continue skips the error counter; only the break paths reach it.
								continue; // все круто
							}
						default:
							staticstics.packetsCounterStatusUnsuccess++;
							staticstics.statusCounter_OtherNotSuccess++;
							staticstics.statusOtherUnsuccessValue = dataProp[packetsIndex].Status;
						break;
					}

					// косяк в данных или статусах
					previousErrorPacketsCnt++;
					// With packetsTimeout N the run stops on the (N+1)-th consecutive bad packet.
					// The run can span URBs because previousErrorPacketsCnt is not reset per URB.
					if (previousErrorPacketsCnt > packetsTimeout)
					{
						endpoint.StreamStop();

						if (stopCallback != null)
							stopCallback();

						if (malfunctionCallback != null)
							malfunctionCallback(MalfunctionReason.PacketTimeout);

						threadHandler = null; // Для synchtonous running?
						isSynchronousRunError = true;
						return;
					}
				}

				// Called only for URBs whose packets were parsed, and not when the run stops
				// partway through a URB.
				if (urbEndCallback != null)
					urbEndCallback();
			}
		}

		/// <summary>
		/// A struct field, so the counters are updated in place here. DbgStatisticsText from
		/// another thread may read a mix of old and new values.
		/// </summary>
		private Staticstics staticstics;

		private struct Staticstics
		{
			public int packetsCounterTotal;

			public int packetsCounterStatusUnsuccess;
			public int statusCounter_CRC;
			public int statusCounter_NOT_ACCESSED;
			public int statusCounter_ISO_NOT_ACCESSED_LATE;
			public int statusCounter_ISO_NOT_ACCESSED_BY_HW;
			public int statusCounter_ISO_TD_ERROR;
			public int statusCounter_ISO_NA_LATE_USBPORT;
			public int statusCounter_BABBLE_DETECTED;
			public int statusCounter_BUFFER_OVERRUN;
			public int statusCounter_BAD_START_FRAME;
			public int statusCounter_XACT_ERROR;
			public int statusCounter_OtherNotSuccess;
			public USBD_STATUS statusOtherUnsuccessValue;

			public int packetContentInvalid;

			public int packetsCounterGood;

			public int packetsCounterZeroLength;

			public void DbgStatisticsText(StringBuilder sb)
			{
				sb.AppendFormat(@"IsoReader statistics:
total packets count ...................... {0}
not success status packets count ......... {1}
   USBD_STATUS_CRC ....................... {2}
   USBD_STATUS_NOT_ACCESSED .............. {3}
   USBD_STATUS_ISO_NOT_ACCESSED_LATE ..... {4}
   USBD_STATUS_ISO_NOT_ACCESSED_BY_HW .... {5}
   USBD_STATUS_ISO_TD_ERROR .............. {6}
   USBD_STATUS_ISO_NA_LATE_USBPORT ....... {7}
   USBD_STATUS_BABBLE_DETECTED ........... {8}
   USBD_STATUS_BUFFER_OVERRUN ............ {9}
   USBD_STATUS_BAD_START_FRAME ........... {10}
   USBD_STATUS_XACT_ERROR ................ {11}
   other not success status .............. {12}
   other last not success status value ... {13}
zero length packets count ................ {14}
invalid content packets count ............ {15}
good packets count (8 first rejected) .... {16}
",
	packetsCounterTotal,
	packetsCounterStatusUnsuccess,
	statusCounter_CRC,
	statusCounter_NOT_ACCESSED,
	statusCounter_ISO_NOT_ACCESSED_LATE,
	statusCounter_ISO_NOT_ACCESSED_BY_HW,
	statusCounter_ISO_TD_ERROR,
	statusCounter_ISO_NA_LATE_USBPORT,
	statusCounter_BABBLE_DETECTED,
	statusCounter_BUFFER_OVERRUN,
	statusCounter_BAD_START_FRAME,
	statusCounter_XACT_ERROR,
	statusCounter_OtherNotSuccess,
	statusOtherUnsuccessValue == USBD_STATUS.USBD_STATUS_SUCCESS ? "none" : statusOtherUnsuccessValue.ToString(),
	packetsCounterZeroLength,
	packetContentInvalid,
	packetsCounterGood
					);
			}
		} // struct Staticstics

		/// <summary>
		/// Аргументы обработчика начала пакета
		/// </summary>
		public class OnUrbBeginArgs : EventArgs { }

	} // class IsoReader
}
