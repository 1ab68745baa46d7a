using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MelraVex.Hardware.Tools
{
  /// <summary>Intel HEX descriptor library</summary>
  public static class IntelHEX
  {
    #region Объявление структуры DataBlock

    /// <summary>Описывает блок данных, содержащих начальный адрес и фрагмент данных. Давая структуру блоков данных, можно вычислить размер flash-памяти контроллера.
    /// Размер блока может устанавливать пользователь.</summary>
    public struct DataBlock
    {
      /// <summary>Начальный адрес относительно нуля</summary>
      public UInt64 Address;
      /// <summary>Данные, которые нужно писать, начиная с указанного адреса.</summary>
      public Byte[] Data;

      /// <summary>Конструктор инициализатора</summary>
      /// <param name="Address">Адрес, по которомо начинается блок</param>
      /// <param name="Data">Данные, которые нужно записать, начиная с этого адреса</param>
      public DataBlock(UInt64 Address, Byte[] Data)
      {
        this.Address = Address;
        this.Data = Data;
      }
    } 
    #endregion

    /// <summary>Описание ошибки, если исключение по чтению HEX-файла</summary>
    public class ErrorDescription
    {
      /// <summary>Сообщение, мессадж, записываемый в файл</summary>
      public readonly String Message;
      /// <summary>Номер строки, на которой произошла ошибка</summary>
      public readonly Int32 LineNumber;
      /// <summary>Номер символа, на котором произошла ошибка</summary>
      public readonly Int32 CharNumber;
      /// <summary>Конструктор инициализатора</summary>
      /// <param name="message">Сообщение, мессадж, записанный в файл</param>
      /// <param name="lineNumber">Номер строки, на которой произошла ошибка</param>
      /// <param name="charNumber">Номер символа, на котором произошла ошибка</param>
      public ErrorDescription(String message, Int32 lineNumber, Int32 charNumber)
      {
        this.Message = message;
        this.LineNumber = lineNumber;
        this.CharNumber = charNumber;
      }
      /// <summary>Вывести сообщение</summary>
      /// <returns>Сообщение, мессадж, записанный в файл</returns>
      public override String ToString()
      {
        return String.Format("Message: \"{0}\" Line number: {1} Char number: {2}", Message, LineNumber, CharNumber);
      }
      /// <summary>Ввести сообщение типа MessageBox</summary>
      public void DebugShowMessage()
      {
        MessageBox.Show("HEX file is wrong. " + ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Класс исключения, генерируемого при чтении HEX-файлов
    /// </summary>
    public class ErrorException : Exception
    {
      /// <summary>Описание ошибки, если исключение по чтению HEX-файла</summary>
      public readonly ErrorDescription ErrorDescription;
      /// <summary>Конструктор инициализатора</summary>
      /// <param name="error">Описание ошибки, если исключение по чтению HEX-файла</param>
      public ErrorException(ErrorDescription error)
        : base("HEX file is wrong. " + error.ToString())
      {
        this.ErrorDescription = error;
      }
    }

    #region Вводим набор строк-сообщений

    /// <summary>
    /// These messages are placed in ErrorDescription and shown to the user.
    /// </summary>
    private static String msg_EOF = "непредвиденный конец данных";
    private static String msg_SL = "ожидается символ ':'";
    private static String msg_CR_LF = "ожидается символ возврата каретки (CR, 0Dh) или символ перевода строки (LF, 0Ah)";
    private static String msg_HEX = "ожидается символ шестнадцатеричной цифры";
    private static String msg_CHECK = "неверная контрольная сумма";
    private static String msg_TYPE = "ожидается 00, 01, 02, 03, 04 или 05";
    private static String msg_00000 = "предшествующие символы должны быть :000000";
    private static String msg_02000 = "предшествующие символы должны быть :020000";
    private static String msg_04000 = "предшествующие символы должны быть :040000";

    #endregion

    /// <summary>
    /// Reads one HEX stream byte by byte; LineNumber and CharNumber feed the error positions.
    /// </summary>
    private class context
    {
      public readonly Stream src;
      public Int32 LineNumber;
      public Int32 CharNumber;

      public context(Stream src)
      {
        this.src = src;
        this.LineNumber = 1;
        this.CharNumber = 1;
      }
      public Byte readChar()
      {
        Int32 x = src.ReadByte();
        if (x == -1) throw new IntelHEX.ErrorException(new IntelHEX.ErrorDescription(msg_EOF, LineNumber, CharNumber));
        return (Byte)x;
      }

      public Byte readNibble() // полубайт
      {
        int h = readChar();
        Byte d;
        // Accepts 0-9, A-F and a-f as ASCII codes; anything else is an error at the current
        // position.
        if (h >= 48 && h <= 57) d = (Byte)(h - 48);
        else if (h >= 65 && h <= 70) d = (Byte)(h - 65 + 10);
        else if (h >= 97 && h <= 102) d = (Byte)(h - 97 + 10);
        else throw new IntelHEX.ErrorException(new IntelHEX.ErrorDescription(msg_HEX, LineNumber, CharNumber));
        // Only nibble reads advance the position, so a byte read advances it by two.
        CharNumber++;
        return d;
      }
      public Byte readByte()
      {
        Byte b = (Byte)(readNibble() << 4);
        b |= readNibble();
        return b;
      }

      public DataBlock[] Parse()
      {
        // Upper address part from record types 2 or 4; it applies to every later data record until
        // the next such record changes it.
        UInt64 HiBaseAddr = 0;      // Текущая базы адреса
        List<DataBlock> HEXbase = new List<DataBlock>();

        // контекст для сохранения номеров строк/символов
        context c2 = this;

        for (; ; )
        {
          Byte firstChar;
          {
            firstChar = readChar();
            // Blank lines and the LF after a CR are skipped here, so CRLF, LF and CR endings all
            // parse.
            if (firstChar == 13 || firstChar == 10) continue; // тривиально пропускаем
            if (firstChar != ':') throw new IntelHEX.ErrorException(new IntelHEX.ErrorDescription(msg_SL, c2.LineNumber, c2.CharNumber));
            c2.CharNumber++;
          }

          Byte len; // Сколько байтов в строке hex-кода
          Byte cmd; // Тип записи
          {
            // Running byte sum modulo 256; a valid record sums to 0 once the checksum byte is
            // added.
            Byte t;
            len = readByte();
            t = len;
            firstChar = readByte();
            t += firstChar;
            UInt16 startAddr = (UInt16)(firstChar << 8);
            firstChar = readByte();
            t += firstChar;
            startAddr |= firstChar;
            cmd = readByte();
            t += cmd;
            switch (cmd)
            {
              case 0: // Запись данных, не меняющая базу адреса
                if (len > 0)
                {
                  Byte[] data = new Byte[len];
                  for (Int32 i = 0; i < len; i++)
                  {
                    firstChar = readByte();
                    t += firstChar;
                    data[i] = firstChar;
                  }
                  // Type 2 gives base = value*16 and type 4 gives base = value<<16, so
                  // ":02000004080000..." then offset 0x0010 puts the data at 0x08000010.
                  HEXbase.Add(new DataBlock(startAddr + HiBaseAddr, data));
                }
                break;
              case 1: // Конечная запись
                // Moving back two digits makes the error point at the type byte just read.
                if (len != 0 || startAddr != 0) { c2.CharNumber -= 2; throw new IntelHEX.ErrorException(new IntelHEX.ErrorDescription(msg_00000, c2.LineNumber, c2.CharNumber)); }
                break;
              case 2: // Перекачка смещение базы адреса
              case 4: // Запись/перекачка для 32 битной адресации
                {
                  if (len != 2 || startAddr != 0) { c2.CharNumber -= 2; throw new IntelHEX.ErrorException(new IntelHEX.ErrorDescription(msg_02000, c2.LineNumber, c2.CharNumber)); }
                  firstChar = readByte();
                  t += firstChar;
                  // Assignment replaces the earlier base instead of adding to it.
                  HiBaseAddr = (UInt16)(firstChar << 8);
                  firstChar = readByte();
                  t += firstChar;
                  HiBaseAddr |= firstChar;
                  switch (cmd)
                  {
                    case 2: HiBaseAddr <<= 4; break;
                    case 4: HiBaseAddr <<= 16; break;
                    default: throw new Exception();
                  }
                }
                break;
              case 3: // Start segment address
              case 5: // Start linear address. Длина области должна быть 4 байта.
                {
                  if (len != 4 || startAddr != 0) { c2.CharNumber -= 2; throw new IntelHEX.ErrorException(new IntelHEX.ErrorDescription(msg_04000, c2.LineNumber, c2.CharNumber)); }
                  // The start address is read for checksum and length only and then dropped;
                  // blocks returned do not carry it.
                  UInt64 startLinearAddr;
                  firstChar = readByte();
                  t += firstChar;
                  startLinearAddr = ((UInt64)firstChar) << 24;
                  firstChar = readByte();
                  t += firstChar;
                  startLinearAddr |= ((UInt64)firstChar) << 16;
                  firstChar = readByte();
                  t += firstChar;
                  startLinearAddr |= ((UInt64)firstChar) << 8;
                  firstChar = readByte();
                  t += firstChar;
                  startLinearAddr |= firstChar;
                  switch (cmd)
                  {
                    case 3: break;
                    case 5: break;
                    default: throw new Exception();
                  }
                }
                break;
              default:
                c2.CharNumber -= 2;
                throw new ErrorException(new ErrorDescription(msg_TYPE, c2.LineNumber, c2.CharNumber));
            }

            firstChar = readByte();
            t += firstChar;
            // Sum of all record bytes including the checksum must be 0 mod 256, e.g. len 02 + 00 +
            // 00 + 04 + 08 + 00 = 0x0E needs checksum 0xF2.
            if (t != 0) { c2.CharNumber -= 2; throw new ErrorException(new ErrorDescription(msg_CHECK, c2.LineNumber, c2.CharNumber)); }
          }

          firstChar = readChar();
          if (firstChar != 13 && firstChar != 10) throw new ErrorException(new ErrorDescription(msg_CR_LF, c2.LineNumber, c2.CharNumber));
          c2.CharNumber++;
          // The column is reset for the next line, which makes the increment above it have no
          // lasting effect.
          c2.CharNumber = 1;
          c2.LineNumber++;

          // Reading stops at the end record; anything after it in the stream is ignored, and a
          // stream without one ends in an EOF error.
          if (cmd == 1)
            return HEXbase.ToArray();
        }
      }

    }

    /// <summary>Преобразует содержимое HEX-файла в набор объединённых блоков данных</summary>
    /// <param name="source">Содержимое HEX-файла</param>
    /// <returns>Набор объединённых блоков данных</returns>
    public static IntelHEX.DataBlock[] HexTextToBin(Byte[] source)
    {
      IntelHEX.DataBlock[] hexByte;

      using (MemoryStream s = new MemoryStream(source))
      {
        hexByte = Parse(s);
      }

      //  Объединение записи по адресам
      hexByte = IntelHEX.CombineBlocks(hexByte);
      return hexByte;
    }

    /// <summary>Парсинг HEX-файла (прямой)</summary>
    /// <param name="src">Поток данных, откуда читать</param>
    /// <returns>Массив групп файлов</returns>
    public static IntelHEX.DataBlock[] Parse(Stream src)
    {
      IntelHEX.context c = new IntelHEX.context(src);
      return c.Parse();
    }

    /// <summary>Парсинг HEX-файла (прямой)</summary>
    /// <param name="src">Поток данных, откуда читать</param>
    /// <returns>Массив групп файлов</returns>
    [Obsolete("Необходимо использовать метод Parse!!!")]
    public static IntelHEX.DataBlock[] ReadStream(Stream src)
    {
      // Returns null instead of throwing on a format error; other exceptions, e.g. from the
      // stream, still propagate.
      try
      {
        return Parse(src);
      }
      catch (IntelHEX.ErrorException)
      {
        return null;
      }
    }

    /// <summary>Парсинг HEX-файла (прямой)</summary>
    /// <param name="src">Поток данных, откуда читать</param>
    /// <param name="error">Описание ошибки, если исключение при чтении HEX-файла</param>
    /// <returns>Массив групп файлов</returns>
    [Obsolete("Необходимо использовать метод Parse!!!")]
    public static IntelHEX.DataBlock[] ReadStream(Stream src, out IntelHEX.ErrorDescription error)
    {
      error = null;
      try
      {
        return Parse(src);
      }
      catch (IntelHEX.ErrorException exc)
      {
        error = exc.ErrorDescription;
        return null;
      }
    }

    /// <summary>Отсортировать группы в порядке возростания адреса носителя</summary>
    /// <param name="src">Исходный набор данных, не обязательно отсортированный</param>
    /// <returns>Отсортированный в порядке возростания адреса носителя набор групп данных</returns>
    public static IntelHEX.DataBlock[] Sort(ICollection<IntelHEX.DataBlock> src)
    {
      // Insertion sort: a block goes before the first one with a higher address, so equal
      // addresses keep their input order.
      List<IntelHEX.DataBlock> dst = new List<IntelHEX.DataBlock>(src.Count);
      foreach (IntelHEX.DataBlock db in src)
      {
        Boolean inserted = false;
        for (Int32 j = 0; j < dst.Count; j++)
          if (db.Address < dst[j].Address)
          {
            dst.Insert(j, db);
            inserted = true;
            break;
          }
        if (!inserted)
          dst.Add(db);
      }
      return dst.ToArray();
    }

    /// <summary>Объединить группы адресов, которые находятся рядом</summary>
    /// <param name="src">Исходный набор данных, не обязательно отсортированный</param>
    /// <returns>Набор объединённых групп данных</returns>
    public static IntelHEX.DataBlock[] CombineBlocks(IEnumerable<IntelHEX.DataBlock> src)
    {
      List<IntelHEX.DataBlock> dst = new List<IntelHEX.DataBlock>();

      List<IntelHEX.DataBlock> step = new List<IntelHEX.DataBlock>();
      List<IntelHEX.DataBlock> rest = new List<IntelHEX.DataBlock>(src);
      Int32 rest_count = rest.Count;

      // Takes one block and keeps absorbing any block that overlaps or touches [low, high) until
      // nothing more joins. The scan repeats because growing the range can reach blocks that were
      // skipped earlier.
      while (rest_count > 0)
      {
        step.Clear();
        IntelHEX.DataBlock db = rest[0];
        step.Add(db);
        rest.RemoveAt(0);
        rest_count--;
        UInt64 low = db.Address;
        // high is exclusive: a 16-byte block at 0x100 covers 0x100..0x10F and high = 0x110.
        UInt64 high = low + (UInt32)db.Data.Length;
        Boolean step2;
        do
        {
          step2 = false;
          for (Int32 n = 0; n < rest_count; )
          {
            db = rest[n];
            UInt64 xlow = db.Address;
            UInt64 xhigh = (UInt64)db.Data.Length;
            xhigh += xlow;

            // The <= and >= make adjacent blocks merge too, e.g. [0x100,0x110) and [0x110,0x120)
            // join into one 32-byte block.
            if (xlow <= high && xhigh >= low)
            {
              step2 = true;
              if (xlow < low) low = xlow;
              if (xhigh > high) high = xhigh;
              step.Add(db);
              rest.RemoveAt(n);
              rest_count--;
            }
            else n++;
          }
        } while (step2 && rest_count > 0);

        // Gaps inside a merged range cannot appear, because only touching or overlapping blocks
        // join; where blocks overlap, the one later in the step list wins.
        Byte[] longData = new Byte[high - low];
        foreach (IntelHEX.DataBlock db2 in step)
          db2.Data.CopyTo(longData, (Int64)(db2.Address - low));
        dst.Add(new IntelHEX.DataBlock(low, longData));
      }
      // Output follows the order of the first block in each group, not address order; use Sort for
      // that.
      return dst.ToArray();
    }
  }
}
