namespace MelraVex.Hardware.Tools
{
  using MelraVex.Hardware.Common;

  /// <summary>
  /// Base for one serial bootloader session. Subclasses supply the byte transport; every command
  /// here follows the same order: send the code and its complement, wait for ACK, then send
  /// arguments, each followed by its own ACK. A thrown NACK leaves the exchange mid-command, so the
  /// next call should start from a known state.
  /// </summary>
  public abstract class STM32_Bootloader
  {
    /// <summary>
    /// Must send every byte of the segment; the command methods send address and checksum frames as
    /// separate calls and rely on them arriving in order.
    /// </summary>
    public abstract void SendData(System.ArraySegment<byte> buffer);

    /// <summary>
    /// Must fill the whole segment or fail; callers read fixed counts and never check how many
    /// bytes came back.
    /// </summary>
    public abstract void ReceiveData(System.ArraySegment<byte> buffer, int waitFirstByteDurationMs = 1000, int waitNextBytesDurationMs = 1000);

    /// <summary>
    /// После посылки любой команды МК посылает байты подтверждения
    /// или отказа (ACK or NACK). Для удобства - вынесем эту процедуру
    /// в отдельный метод. 
    /// </summary>
    /// <param name="waitFirstByteDurationMs"></param>
    public void GetAckOrNack(int waitFirstByteDurationMs = 1000)
    {
      // Only one byte is read, so a reply longer than ACK or NACK leaves its remaining bytes for
      // the next receive.
      byte[] ba = new byte[1]; 
      ReceiveData(new System.ArraySegment<byte>(ba, 0, 1), waitFirstByteDurationMs);
      switch (ba[0])
      {
        case 0x79: break; // ACK - подтверждение выполнения
        case 0x1F: throw new MalfunctionNsException(new DeviceErrorDescriptor("NACK received.")); // NACK - отказ
        default: throw new MalfunctionNsException(new DeviceErrorDescriptor(string.Format("Instead of confirmation is received byte {0}.", ba[0]))); // чего МК скомандовал, то мы и пишем
      }
    }

    /// <summary>
    /// Получение версии загрузчика и списка поддерживаемых команд
    /// </summary>
    /// <returns></returns>
    public System.ArraySegment<byte> GetCommand_0x00()
    {
      // Sized 256 so that any count byte value 0..255 plus one fits; a count of 255 gives 256
      // bytes and still fits.
      byte[] data = new byte[256];
      data[0] = 0x00; // код команды
      data[1] = 0xFF; // обратный код команды
      SendData(new System.ArraySegment<byte>(data, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды
      // теперь нам передаются данные в формате 01,02,03,11,21,31,ACK, где 0x79 - конечный байт подтверждения
      ReceiveData(new System.ArraySegment<byte>(data, 0, 1)); // получаем количество байт N, не считая вначале и ACK в конце
      // The bootloader sends N where N+1 bytes follow, so 0x0B means 12 bytes.
      int count = data[0] + 1;
      ReceiveData(new System.ArraySegment<byte>(data, 0, count)); // получаем список поддерживаемых команд
      this.GetAckOrNack(); // после получения списка загрузчик дополнительного посылает ACK
      // The segment shares the array that held the count byte; the count has already been
      // overwritten by the list.
      return new System.ArraySegment<byte>(data, 0, count); // сообщаем список команд
    }

    /// <summary>
    /// Получение версии загрузчика и информации о состоянии защиты памяти от чтения
    /// </summary>
    /// <returns>1-байтная версия загрузчика и 2 байта с состоянием защиты</returns>
    public byte[] GetVersionAndReadProtectionStatusCommand_0x01()
    {
      // The same array holds the outgoing 2-byte command and then the 3-byte reply, so the
      // returned array is the reply only.
      byte[] data = new byte[3];
      data[0] = 0x01; //код команды
      data[1] = 0xFE; // обратный код команды
      this.SendData(new System.ArraySegment<byte>(data, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды
                           // теперь нам передаются 3 байта данных
      this.ReceiveData(new System.ArraySegment<byte>(data, 0, 3));
      this.GetAckOrNack(); // после получения списка загрузчик дополнительного посылает ACK
      return data;  // описание байтов см. выше
    }

    /// <summary>
    /// Получение версии микросхемы и информации о состоянии защиты памяти от чтения
    /// </summary>
    /// <returns></returns>
    public System.ArraySegment<byte> GetIdCommand_0x02()
    {
      byte[] data = new byte[256];
      data[0] = 0x02; //код команды
      data[1] = 0xFD; // обратный код команды
      SendData(new System.ArraySegment<byte>(data, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды
      // теперь нам передаются байты типа 01,xx,yy,20,ACK, где 0x79 - конечный байт подтверждения
      ReceiveData(new System.ArraySegment<byte>(data, 0, 1)); // получаем количество байт
      // Same N+1 rule as the command list: a count byte of 1 means 2 id bytes follow.
      int count = data[0] + 1; // длину не xx и yx
      ReceiveData(new System.ArraySegment<byte>(data, 0, count)); // получаем список идентификатор
      this.GetAckOrNack(); // после получения списка загрузчик дополнительного посылает ACK
      return new System.ArraySegment<byte>(data, 0, count); // сообщаем список параметров
    }

    /// <summary>
    /// (!Внимание!: Код 0х22 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Команда чтения фрагмента памяти размером от 1 до <paramref name="buffer.Count"/> байт по адресу <paramref name="startAddr"/>
    /// </summary>
    /// <param name="startAddr">Начальный адрес</param>
    /// <param name="buffer">Буфер для чтения данных с указанного адреса</param>
    public void ReadMemoryCommand_0x11(uint startAddr, System.ArraySegment<byte> buffer)
    {
      // The count goes out as one byte N = Count-1, so 256 is the largest length that still
      // encodes (N = 255).
      if (buffer.Count < 1 || buffer.Count > 256)
        throw new System.ArgumentException(); // размер фрагмента, который можно читать за один раз не может быть больше 256 байт (ограничение загрузчика), как минимум мы должны что-то прочитать
      byte[] ba = new byte[5];
      ba[0] = 0x11; // код команды
      ba[1] = 0xEE; // дополнительный код команды чтения только основной памяти
      this.SendData(new System.ArraySegment<byte>(ba, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      // The address overwrites the command bytes in the same array; the command frame has already
      // been acknowledged, so reusing it is fine.
      Common.BinaryConverter.FromInt32_BigEndian(ba, 0, startAddr); // // по этим 4м байтам вычислим останалые
      // Address checksum is the XOR of the four big-endian bytes, e.g. 0x08000000 gives 0x08.
      ba[4] = (byte)(ba[0] ^ ba[1] ^ ba[2] ^ ba[3]); // контрольная сумма
      this.SendData(new System.ArraySegment<byte>(ba, 0, 5)); // отсылаем адрес
      this.GetAckOrNack();
      ba[0] = (byte)(buffer.Count - 1); // N - количество байт для чтения
      // The length frame is N followed by its complement, e.g. a 16-byte read sends 0x0F 0xF0.
      ba[1] = (byte)~ba[0];
      this.SendData(new System.ArraySegment<byte>(ba, 0, 2)); // отсылаем N
      this.GetAckOrNack();
      // Data follows directly after the last ACK, with no trailing ACK to read.
      this.ReceiveData(buffer); // получаем запрошенные данные
    }

    /// <summary>
    /// Чтение фрагмента памяти произвольного размера <paramref name="buffer.Count"/> байт по адресу <paramref name="startAddr"/> (частями не более 256 байт)
    /// </summary>
    /// <param name="startAddr">Начальный адрес</param>
    /// <param name="buffer">Буфер для чтения данных с указанного адреса</param>
    public void ReadMemory(uint startAddr, System.ArraySegment<byte> buffer)
    {
      int residualByteCountToRead = buffer.Count;
      if (residualByteCountToRead == 0)
        return;
      // Chunks are written into the caller's array starting at its own offset, so the data lands
      // in place without copying.
      int currentOffset = buffer.Offset;
      for (; ; )
      {
        if (residualByteCountToRead <= 256)
        {
          ReadMemoryCommand_0x11(startAddr, new System.ArraySegment<byte>(buffer.Array, currentOffset, residualByteCountToRead));
          break;
        }
        else
        {
          ReadMemoryCommand_0x11(startAddr, new System.ArraySegment<byte>(buffer.Array, currentOffset, 256));
          currentOffset += 256;
          residualByteCountToRead -= 256;
          // The address moves with the chunk, so a 600-byte read becomes 256 at A, 256 at A+256,
          // 88 at A+512. Addresses past 0xFFFFFFFF wrap, since uint arithmetic here is unchecked.
          startAddr += 256;
        }
      }
    }

    /// <summary>
    /// Код 0х21. Команда запуска прошивки. После подтверждения кода запуска загрузчик просит ввести начальный адрес, с которого начнется выполнение. 
    /// </summary>
    /// <param name="startAddr">Начальный адрес старта</param>
    public void GoCommand_0x21(uint startAddr)
    {
      byte[] ba = new byte[5];
      ba[0] = 0x21; // код команды GoCommand
      ba[1] = 0xDE; // дополнительный код команды GoCommand
      SendData(new System.ArraySegment<byte>(ba, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды

      // After the ACK the command bytes are no longer needed, so the address reuses the buffer.
      Common.BinaryConverter.FromInt32_BigEndian(ba, 0, startAddr); // по этим 4м байтам вычислим останалые
      ba[4] = (byte)(ba[0] ^ ba[1] ^ ba[2] ^ ba[3]); // контрольная сумма
      SendData(new System.ArraySegment<byte>(ba, 0, 5)); // отсылаем адрес, с которого требуется выполнить программу
      this.GetAckOrNack();
    }

    /// <summary>
    /// 	Код 0х31 (!Внимание!: Код 0х32 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Команда записи фрагмента памяти размером <paramref name="data.Count"/> байт (от 1 до 256) начиная с адреса <paramref name="startAddr"/>.<para/>
    /// !Внимание!: В отличие от AN3155 (версия V3.0), требуется через каждые 4 байта! делать выравнивание на границу 4х байтового слова и выравнивание длины кратно 4байтам, т. е. <paramref name="startAddr"/> = 0,4,8,12 и <paramref name="data"/>.Count = 4,8,12 до 256
    /// </summary>
    /// <param name="startAddr"></param>
    /// <param name="data"></param>
    public void WriteMemoryCommand_0x31(uint startAddr, System.ArraySegment<byte> data)
    {
      // Address and length must be multiples of 4, so a 10-byte write is rejected rather than
      // padded.
      if (((startAddr & 3) != (System.UInt32)0) || (data.Count & 3) != 0) // нужно выравнивать на границу четырехбайтового слова
        throw new System.ArgumentException();
      if (data.Count < 1 || data.Count > 256)
        throw new System.ArgumentException(); // размер фрагмента, который можно записать за один раз не может быть больше 256 байт (ограничение загрузчика), как минимум мы должны что-то записать
      // Sized for the final frame, N + data + checksum; the 5-byte address frame fits too because
      // Count is at least 4.
      byte[] buffer = new byte[data.Count + 2]; // массив для пердачи
      buffer[0] = 0x31; // код команды WriteMemoryCommand
      buffer[1] = 0xCE; // дополнительный код команды WriteMemoryCommand
      this.SendData(new System.ArraySegment<byte>(buffer, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      Common.BinaryConverter.FromInt32_BigEndian(buffer, 0, startAddr); // по этим 4м байтам вычислим останалые
      buffer[4] = (byte)(buffer[0] ^ buffer[1] ^ buffer[2] ^ buffer[3]); // контрольная сумма
      this.SendData(new System.ArraySegment<byte>(buffer, 0, 5)); // отсылаем адрес
      this.GetAckOrNack();
      buffer[0] = (byte)(data.Count - 1); // N - количество байт для записи
      System.Array.Copy(data.Array, data.Offset, buffer, 1, data.Count); // копируем основные данные
      // The checksum covers the length byte as well as the data, e.g. N=0x03 with data 01 02 03 04
      // gives 0x03^0x01^0x02^0x03^0x04 = 0x07.
      byte checksumCalculated = buffer[0]; // XOR-им остальное
      for (int i = 0; i < data.Count; ++i)
        checksumCalculated ^= data.Array[data.Offset + i];  // XOR-им остальное
      buffer[1 + data.Count] = checksumCalculated; // вычислили контрольную сумму XOR
      this.SendData(new System.ArraySegment<byte>(buffer, 0, data.Count + 2)); // передаем количество байт (1), данные(N), контрольную сумму (1)
      this.GetAckOrNack(); ;
    }

    /// <summary>
    /// Запись фрагмента памяти произвольного размера <paramref name="buffer.Count"/> байт начиная с адреса <paramref name="startAddr"/> (частями не более 256 байт)
    /// </summary>
    /// <param name="startAddr">Начальный адрес</param>
    /// <param name="buffer">Данные для записи по указанному адресу</param>
    public void WriteMemory(uint startAddr, System.ArraySegment<byte> buffer)
    {
      int residualByteCountToWrite = buffer.Count;
      if (residualByteCountToWrite == 0)
        return;
      int currentOffset = buffer.Offset;
      for (; ; )
      {
        // Every chunk goes through the alignment check, so the total length must also be a
        // multiple of 4 or the last chunk throws after the earlier ones have been written.
        if (residualByteCountToWrite <= 256)
        {
          WriteMemoryCommand_0x31(startAddr, new System.ArraySegment<byte>(buffer.Array, currentOffset, residualByteCountToWrite));
          break;
        }
        else
        {
          WriteMemoryCommand_0x31(startAddr, new System.ArraySegment<byte>(buffer.Array, currentOffset, 256));
          currentOffset += 256;
          residualByteCountToWrite -= 256;
          // Full chunks are 256 bytes, a multiple of 4, so later chunk addresses stay aligned when
          // the first one is.
          startAddr += 256;
        }
      }
    }

    /// <summary>
    /// 	Код 0х43 (!Внимание!: Код 0х44 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Стирание памяти<para/>
    /// При стирании памяти может возникнуть ошибка, если загрузчик занимает Flash пространство и он включен в процесс стирания. Вам следует это учитывать.
    /// </summary>
    public void EraseMemoryCommand_0x43()
    {
      byte[] data = new byte[2];
      data[0] = 0x43; // код команды EraseMemoryCommand
      data[1] = 0xBC; // дополнительный код команды EraseMemoryCommand
      SendData(new System.ArraySegment<byte>(data, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      // 0xFF then 0x00 asks for a global erase; it uses the same shape as a length byte plus
      // checksum, with 0x00 = ~0xFF.
      data[0] = 0xFF; // код команды "полное стирание"
      data[1] = 0x00; // дополнительный код команды полное стирание
      this.SendData(new System.ArraySegment<byte>(data, 0, 2)); // отсылаем код полное стирание
      this.GetAckOrNack(int.MaxValue); // mass erase can take far longer than one second
    }

    /// <summary>
    /// Код 0х43 (!Внимание!: Код 0х44 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Команда стирания указанных страниц памяти
    /// </summary>
    /// <param name="pageNumbers">Список страниц, подлежащих стиранию. В массиве должно быть от 1 до 255 значений.</param>
    public void EraseMemoryCommand_0x43(System.ArraySegment<byte> pageNumbers)
    {
      // The page count goes out as one byte N = Count-1, and 0xFF means global erase, so at most
      // 255 pages are allowed.
      if (pageNumbers.Count < 1 || pageNumbers.Count > 255)
        throw new System.ArgumentException(); // размер фрагмента, который можно записать за один раз не может быть больше 256 байт (ограничение загрузчика), как минимум мы должны что-то записать
      // One byte more than the frame needs; the sent frame is Count+2 bytes.
      byte[] buffer = new byte[pageNumbers.Count + 2 + 1]; // массив для пердачи
      buffer[0] = 0x43; // код команды EraseMemoryCommand
      buffer[1] = 0xBC; // дополнительный код команды EraseMemoryCommand
      this.SendData(new System.ArraySegment<byte>(buffer, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      buffer[0] = (byte)(pageNumbers.Count - 1); // Кол-во секторов
      System.Array.Copy(pageNumbers.Array, pageNumbers.Offset, buffer, 1, pageNumbers.Count); // копируем данные
      byte checksumCalculated = buffer[0];
      for (int i = 0; i < pageNumbers.Count; ++i)
        checksumCalculated ^= pageNumbers.Array[pageNumbers.Offset + i];  // не забываем про контрольную сумму
      buffer[1 + pageNumbers.Count] = checksumCalculated; // вычислили контрольную сумму XOR
      this.SendData(new System.ArraySegment<byte>(buffer, 0, pageNumbers.Count + 2));
      this.GetAckOrNack(int.MaxValue); // erasing many pages can take far longer than one second
    }

    /// <summary>
    /// Код 0х44. Extended Erase memory command, описано в AN3155 (версия V4.3)
    /// </summary>
    /// <param name="specialEraseCode"></param>
    public void ExtendedEraseMemoryCommand_0x44(byte specialEraseCode = 0x0F)
    {
      // Only the low nibble is used, so the codes run from 0xFFF0 to 0xFFFF; the default 0x0F
      // gives 0xFFFF.
      if (specialEraseCode > 0x0F)
        throw new System.ArgumentException(); // допустимы только специальные коды от 0x0 до 0xF
      byte[] buffer = new byte[3]; // массив для пердачи
      buffer[0] = 0x44; // код команды Extended Erase memory command
      buffer[1] = 0xBB; // дополнительный код команды Extended Erase memory command
      this.SendData(new System.ArraySegment<byte>(buffer, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды 
      buffer[0] = 0xFF; // запишем 2 байта спец-кода (Special Erase Codes) - "Mass Erase" = 0xFFF0
      buffer[1] = (byte)(0xF0 | specialEraseCode); // дополнительный код команды Special Erase Codes
      // The checksum of the two code bytes is 0xFF ^ low byte, e.g. 0xFFFF gives 0x00.
      buffer[2] = (byte)(0xFF ^ buffer[1]);  // не забываем про контрольную сумму
      this.SendData(new System.ArraySegment<byte>(buffer, 0, 3));
      this.GetAckOrNack(int.MaxValue); // mass erase can take far longer than one second
    }

    /// <summary>
    /// Код 0х44. Extended Erase memory command, описано в AN3155 (версия V4.3)
    /// </summary>
    /// <param name="pageNumbers">Список страниц, подлежащих стиранию. В массиве должно быть от 1 до 65520 значений.</param>
    public void ExtendedEraseMemoryCommand_0x44(System.ArraySegment<ushort> pageNumbers)
    {
      // The 16-bit count N = Count-1 must stay below the 0xFFF0 range kept for the special erase
      // codes, so 65520 pages is the limit.
      if (pageNumbers.Count < 1 || pageNumbers.Count > 65520)
        throw new System.ArgumentException(); // количество страниц должно быть от 1 до 65520
      // 2 bytes for N, then 2 bytes per page, e.g. 3 pages make 8 bytes plus 1 checksum.
      int bufferSize = 2 + 2 * pageNumbers.Count;
      byte[] buffer = new byte[bufferSize + 1]; // массив для пердачи
      buffer[0] = 0x44; // код команды Extended Erase memory command
      buffer[1] = 0xBB; // дополнительный код команды Extended Erase memory command
      this.SendData(new System.ArraySegment<byte>(buffer, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды 
      int pagesCount1 = pageNumbers.Count - 1;
      buffer[0] = (byte)(pagesCount1 >> 8); // старший байт
      buffer[1] = (byte)pagesCount1; // младший байт
      for (int i = 0; i < pageNumbers.Count; ++i)
        Common.BinaryConverter.FromInt16_BigEndian(buffer, 2 + 2 * i, pageNumbers.Array[pageNumbers.Offset + i]); // пишем подряд 2 байта с кодом страницы (старший, младший). Не виданное доселе количество кодов 2х-байтных!
      // Unlike the 1-byte forms, this checksum starts at zero and covers every byte of the frame,
      // including both count bytes.
      byte checksumCalculated = 0;
      for (int i = 0; i < bufferSize; ++i)
        checksumCalculated ^= buffer[i]; // не забываем про контрольную сумму
      buffer[bufferSize] = checksumCalculated; // вычислили контрольную сумму XOR и записали ее в конец
      this.SendData(new System.ArraySegment<byte>(buffer, 0, bufferSize + 1));
      this.GetAckOrNack(int.MaxValue); // erasing many pages can take far longer than one second
    }

    /// <summary>
    /// Код 0х63 (!Внимание!: Код 0х73 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Команда записывает защиту на секторы, указанные в массиве <paramref name="sectorNumbers"/>
    /// </summary>
    /// <param name="sectorNumbers">Список секторов, нужд защитой. В массиве должно быть от 1 до 255 значений.</param>
    public void WriteProtectCommand_0x63(System.ArraySegment<byte> sectorNumbers)
    {
      // Same one-byte N = Count-1 limit as the page erase.
      if (sectorNumbers.Count < 1 || sectorNumbers.Count > 255)
        throw new System.ArgumentException(); // размер фрагмента, который можно записать за один раз не может быть больше 256 байт (ограничение загрузчика), как минимум мы должны что-то записать
      byte[] buffer = new byte[sectorNumbers.Count + 2 + 1]; // массив для пердачи
      buffer[0] = 0x63; // код команды WriteProtectCommand
      buffer[1] = 0x9C; // дополнительный код команды WriteProtectCommand
      this.SendData(new System.ArraySegment<byte>(buffer, 0, 2));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      buffer[0] = (byte)(sectorNumbers.Count - 1); // кол-во секторов
      System.Array.Copy(sectorNumbers.Array, sectorNumbers.Offset, buffer, 1, sectorNumbers.Count); // копируем основные данные
      byte checksumCalculated = buffer[0]; // контрольная сумма
      for (int i = 0; i < sectorNumbers.Count; ++i)
        checksumCalculated ^= sectorNumbers.Array[sectorNumbers.Offset + i];  // не забываем про контрольную сумму
      buffer[1 + sectorNumbers.Count] = checksumCalculated; // вычислили контрольную сумму XOR
      this.SendData(new System.ArraySegment<byte>(buffer, 0, sectorNumbers.Count + 2));
      this.GetAckOrNack();
    }

    /// <summary>
    /// Код 0х73 (!Внимание!: Код 0х73 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Через 1 секунду снимает защиту со всех секторов.
    /// </summary>
    public void WriteUnprotectCommand_0x73()
    {
      byte[] buffer = new byte[2]; // массив для передачи
      buffer[0] = 0x73; // код команды WriteUnprotectCommand
      buffer[1] = 0x8C; // дополнительный код команды WriteUnprotectCommand
      // The segment spans the whole 2-byte array.
      this.SendData(new System.ArraySegment<byte>(buffer));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      // A second ACK arrives only after the operation finishes, so it is awaited without the
      // default one-second limit.
      this.GetAckOrNack(int.MaxValue); // через 2 секунды!!! мы получим еще один ACK о том, что сняли защиту, но записали мэмори клеар (очистка памяти)
    }

    /// <summary>
    /// Код 0х82 (!Внимание!: Код 0х82 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Устанавливает защиту памяти чтения. После этой команды запишется RDP и SPROTMEM. 
    /// </summary>
    public void ReadoutProtectCommand_0x82()
    {
      byte[] buffer = new byte[2]; // массив для передачи
      buffer[0] = 0x82; // код команды ReadoutProtectCommand
      buffer[1] = 0x7D; // дополнительный код команды ReadoutProtectCommand
      this.SendData(new System.ArraySegment<byte>(buffer));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      // Again a second ACK comes once the protection has been written.
      this.GetAckOrNack(); ; // еще раз подтверждающий ACK после выполнения команды
    }

    /// <summary>
    /// Код 0х92 (!Внимание!: Код 0х92 устарел и не рекомендован к использованию под STM32L и STM32F07/09). Снимает защиту памяти чтения. После этой команды стирается вся память, убирается RDP и SPROTMEM. 
    /// </summary>
    public void ReadoutUnprotectCommand_0x92()
    {
      byte[] buffer = new byte[2]; // массив для передачи
      buffer[0] = 0x92; // код команды ReadoutUnprotectCommand
      buffer[1] = 0x6D; // дополнительный код команды ReadoutUnprotectCommand
      this.SendData(new System.ArraySegment<byte>(buffer));
      this.GetAckOrNack(); // ждем подтверждения приема команды   
      // The second ACK comes once the whole flash is erased, which can take far longer than one second.
      this.GetAckOrNack(int.MaxValue); // еще раз подтверждающий ACK после выполнения команды
      // The pause after the second ACK gives the device time before the next command.
      System.Threading.Thread.Sleep(1000); // даем время на стирание всей памяти
    }
  }
}
