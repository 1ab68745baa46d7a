using System;
using System.Text;
using MelraVex.Hardware.Usb;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Base
{
	/// <summary>
	/// Объект чтения данных с возможность работы с номерами микрофреймов
	/// </summary>
	public partial class IsoEnumeratedReader
	{
		/// <summary>
		/// Делегат для указателя на функцию обратного вызова извещающей о получении нового пакета данных из изохронной конечной точки
		/// и производящий опрелдиление его номера микрофрейма.
		/// </summary>
		/// <param name="packets">Полный буфер данных URB запроса</param>
		/// <param name="packetNumber">Номер пакета в URB-запросе</param>
		/// <param name="packetLength">Фактический размер принятого пакета</param>
		/// <param name="packetMicroframeNumber">Номер микрофрейма данного пакета</param>
		/// <returns>
		/// true - если пакет считается принятым, 
		/// false - произошла ошибка разбора пакета (содержит ошбику).
		/// Может использоваться для распознования разрывов чтения данных.
		/// </returns>
		public delegate bool CheckPacketCallback(byte[,] packets, int packetNumber, int packetLength, out int packetMicroframeNumber);

		/// <summary>
		/// Делегат для указателя на функцию обратного вызова извещающей о получении нового пакета данных из изохронной конечной точки.
		/// </summary>
		/// <param name="packets">Полный буфер данных URB запроса</param>
		/// <param name="packetNumber">Номер пакета в URB-запросе</param>
		/// <param name="packetLength">Фактический размер принятого пакета</param>
		/// <param name="packetMicroframeNumber">Номер микрофрейма данного пакета</param>
		/// <param name="previousErrorPacketsCnt">Количество пакетов с ошибками до этого пакета.</param>
		public delegate void PacketCallback(byte[,] packets, int packetNumber, int packetLength, int packetMicroframeNumber, int previousErrorPacketsCnt);
	}

	public partial class IsoEnumeratedReader
	{
		/// <summary>
		/// Both packet callbacks are required and are checked for null in the constructor.
		/// proceedBufferCallback may be null.
		/// </summary>
		private readonly CheckPacketCallback checkPacketCallback;
		private readonly PacketCallback packetCallback;

		private readonly Action proceedBufferCallback;

		private readonly IsoReader isoReader;
		/// <summary>
		/// Expected microframe distance between consecutive packets. It must be greater than zero
		/// because it is used as a divisor.
		/// </summary>
		private readonly int packetMicroframeNumberStep;

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="checkPacketCallback">Указатель на функцию обратного вызова для распознования пакета и определения его номера микрофрейма</param>
		/// <param name="packetCallback">Указатель на функцию обратного вызова разбора пакетов полученных из изохронной конечной точки</param>
		/// <param name="proceedBufferCallback">Указатель на функцию извещающую о факте пересылки буфера ниже уровнем чтения</param>
		/// <param name="malfunctionCallback">Указатель на событие возникающее при ошибке работы</param>
		/// <param name="startCallback">Указатель на фнукцию обратного вызова извещающей о готовности к запуску чтения из изохронной конечной точки</param>
		/// <param name="stopCallback">Указатель на функцию обратного вызова извещающей об остановке исполнения потока</param>
		/// <param name="endpoint">Изохронная конечная точка</param>
		/// <param name="packetsCountInUrb">Размер URB пакета</param>
		/// <param name="urbCountInBuffer">Количество URB пакетов в буфере чтения</param>
		/// <param name="noDataSleepTimeInMilliseconds">Если данных не было доступно для чтения, на какое время поток входит в пассивный режим</param>
		/// <param name="readTimeout">Максимальное количество последовательных ожиданий доступных данных перед остановкой</param>
		/// <param name="packetsTimeout">Количество ошибочно принятых пакетов перед остановкой</param>
		/// <param name="packetMicroframeNumberStep">Количество микрофреймов между двумя последовательными пакетами</param>
		public IsoEnumeratedReader(
			CheckPacketCallback checkPacketCallback,
			PacketCallback packetCallback,
			Action proceedBufferCallback,
			IsoReader.MalfunctionCallback malfunctionCallback,
			Func<bool> startCallback,
			Action stopCallback,
			IUsbEndpointIsochronousIn endpoint,
			int packetsCountInUrb,
			int urbCountInBuffer,
			int noDataSleepTimeInMilliseconds,
			int readTimeout,
			int packetsTimeout,
			int packetMicroframeNumberStep
			)
		{
			if (packetMicroframeNumberStep <= 0) throw new ArgumentException("Значение packetMicroframeNumberStep должно быть больше нуля");
			if (checkPacketCallback == null || packetCallback == null) throw new ArgumentNullException();

			this.checkPacketCallback = checkPacketCallback;
			this.packetCallback = packetCallback;
			this.proceedBufferCallback = proceedBufferCallback;

			// The IsoReader gets no urbBeginCallback, so every URB is parsed. The inner packet
			// handler is wrapped so that microframe gaps can be detected.
			isoReader = new IsoReader(
				packetCallbackHandler,
				malfunctionCallback,
				null,
				urbEndCallbackHandler,
				startCallback,
				stopCallback,
				endpoint,
				packetsCountInUrb,
				urbCountInBuffer,
				noDataSleepTimeInMilliseconds,
				readTimeout,
				packetsTimeout);

			this.packetMicroframeNumberStep = packetMicroframeNumberStep;
		}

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
			// Clears the gap tracking before every run. previousPacketMicroframeNumber -1 marks
			// that no packet has been seen yet, so the first packet never counts as a gap.
			microframeNumberBreakCounter = 0;
			microframeNumberBreakStepErrorCounter = 0;
			previousPacketMicroframeNumber = -1;

			return isoReader.Start(isSynchronous);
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
			isoReader.Stop();
		}

		/// <summary>
		/// Запрашивает остановку чтения внешнего потока.
		/// Не действует в случае синхронного исполнения, то есть можно вызывать всегда.
		/// </summary>
		public void StopRequest()
		{
			isoReader.StopRequest();
		}

		/// <summary>
		/// Возвращает значение, указывающее, что в данный момент производится чтение
		/// </summary>
		public bool IsRun { get { return isoReader.IsRun; } }

		/// <summary>
		/// Сбор текстовой статистики
		/// </summary>
		/// <param name="sb">Объект StringBuilder</param>
		public void DbgStatisticsText(StringBuilder sb)
		{
			isoReader.DbgStatisticsText(sb);

			sb.AppendFormat(@"IsoEnumeratedReader statistics:
   microframe number break count ............ {0}
   microframe number break step error count . {1}
",
	microframeNumberBreakCounter,
	microframeNumberBreakStepErrorCounter);
		}
	}

	public partial class IsoEnumeratedReader
	{
		private int previousPacketMicroframeNumber;

		/// <summary>
		/// Returning false makes IsoReader count the packet as invalid content, which feeds its
		/// consecutive-error limit. IsoReader's own error count is not passed on; the microframe
		/// gap goes in its place.
		/// </summary>
		private bool packetCallbackHandler(byte[,] packets, int packetNumber, int packetLength, int previousErrorPacketsCnt)
		{
			int packetMicroframeNumber;

			// Чтение номера текущего микрофрейма
			if (!checkPacketCallback(packets, packetNumber, packetLength, out packetMicroframeNumber)) return false;

			int missingMicroframeCount;
			// The first packet after Start has no predecessor, so its gap is 0.
			if (previousPacketMicroframeNumber < 0)
				missingMicroframeCount = 0;
			else
			{
				// The & 0x3FFF mask keeps the difference inside a 14-bit counter, so wrap-around
				// does not count as a gap. Example: step 8, previous 16376, current 0 gives (0 -
				// 16376 - 8) & 0x3FFF = 0, no gap. Previous 100, current 124 gives 16.
				missingMicroframeCount = (packetMicroframeNumber - previousPacketMicroframeNumber - packetMicroframeNumberStep) & 0x3FFF;
				if (missingMicroframeCount != 0)
				{
					microframeNumberBreakCounter++;

					// Notified on every gap, in addition to the end of each URB.
					if (proceedBufferCallback != null)
						proceedBufferCallback();

					// Разбираемся с разрывом
					if ((missingMicroframeCount % packetMicroframeNumberStep) != 0)
					{
						// Microframes position steped on arbitraty value!!!
						previousPacketMicroframeNumber = packetMicroframeNumber;
						microframeNumberBreakStepErrorCounter++;
						return false;
					}

					// Turns microframes into missing packets. Example: a gap of 16 with step 8
					// gives 2 missing packets.
					missingMicroframeCount /= packetMicroframeNumberStep;
				}
			}

			previousPacketMicroframeNumber = packetMicroframeNumber;

			// The missing-packet count is passed in the parameter named previousErrorPacketsCnt.
			packetCallback(packets, packetNumber, packetLength, packetMicroframeNumber, missingMicroframeCount);

			return true;
		}

		/// <summary>
		/// Called at the end of each parsed URB so that buffered data is passed on regularly, not
		/// only when a gap occurs.
		/// </summary>
		private void urbEndCallbackHandler()
		{
			if (proceedBufferCallback != null)
				proceedBufferCallback();
		}

		private int microframeNumberBreakCounter;
		private int microframeNumberBreakStepErrorCounter;
	} // class IsoEnumeratedReader
}
