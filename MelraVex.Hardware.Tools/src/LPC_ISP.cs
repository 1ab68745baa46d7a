using System;
using System.IO;
using System.Text;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Tools
{
  public class LPC_ISP
  {
    private readonly Stream stream;

    private readonly StreamReader sream_reader;
    private readonly StreamWriter sream_writer;

    /// <summary>
    /// Sized for one block of 20 lines, each a length char, 60 data chars and CR LF (63 bytes),
    /// plus 12 bytes for the checksum digits and its CR LF: 20 * 63 + 12 = 1272.
    /// </summary>
    private byte[] lpc_isp_buffer = new byte[UU_encoded_lines * (chars_per_line + 3) + 12];


    /// <summary> Главный исключительный случай для всех ошибок LPC_ISP. </summary>
    public class Exception : System.Exception { public Exception(string s) : base(s) { } }


    /// <summary> Коды возврата ISP </summary>
    public enum ReturnCodesEnum
    {
      CMD_SUCCESS = 0,
      INVALID_COMMAND = 1,
      SRC_ADDR_ERROR = 2,
      DST_ADDR_ERROR = 3,
      SRC_ADDR_NOT_MAPPED = 4,
      DST_ADDR_NOT_MAPPED = 5,
      COUNT_ERROR = 6,
      INVALID_SECTOR = 7,
      SECTOR_NOT_BLANK = 8,
      SECTOR_NOT_PREPARED_FOR_WRITE_OPERATION = 9,
      COMPARE_ERROR = 10,
      BUSY = 11,
      PARAM_ERROR = 12,
      ADDR_ERROR = 13,
      ADDR_NOT_MAPPED = 14,
      CMD_LOCKED = 15,
      INVALID_CODE = 16,
      INVALID_BAUD_RATE = 17,
      INVALID_STOP_BIT = 18,
      CODE_READ_PROTECTION_ENABLED = 19,
    }
    /// <summary>
    /// Codes above this have no description entry, so they are reported as unknown.
    /// </summary>
    private const int RETURN_CODE_MAX = (int)ReturnCodesEnum.CODE_READ_PROTECTION_ENABLED;
    /// <summary> Описания кодов возврата ISP </summary>
    private static readonly string[] returnCodeToDescription = new string[RETURN_CODE_MAX + 1]
    {
      "Command is executed successfully. Sent by ISP handler only when command given by the host has been completely and successfully executed.",
      "Invalid command.",
      "Source address is not on word boundary.",
      "Destination address is not on a correct boundary.",
      "Source address is not mapped in the memory map. Count value is taken in to consideration where applicable.",
      "Destination address is not mapped in the memory map. Count value is taken in to consideration where applicable.",
      "Byte count is not multiple of 4 or is not a permitted value.",
      "Sector number is invalid or end sector number is greater than start sector number.",
      "Sector is not blank.",
      "Command to prepare sector for write operation was not executed.",
      "Source and destination data not equal.",
      "Flash programming hardware interface is busy.",
      "Insufficient number of parameters or invalid parameter.",
      "Address is not on word boundary.",
      "Address is not mapped in the memory map. Count value is taken in to consideration where applicable.",
      "Command is locked.",
      "Unlock code is invalid.",
      "Invalid baud rate setting.",
      "Invalid stop bit setting.",
      "Code read protection enabled.",
    };
    /// <summary> Исключение для ReturnCodesEnum != CMD_SUCCESS </summary>
    public class ReturnCodeNotSuccessException : Exception
    {
      private readonly ReturnCodesEnum ReturnCode;

      public ReturnCodeNotSuccessException(ReturnCodesEnum returnCode)
        : base("ISP return code " + returnCode + " \"" + returnCodeToDescription[(int)returnCode] + "\"")
      {
        ReturnCode = returnCode;
      }
    }




    /// <summary>
    /// Must match the device's echo setting: when false, every sent line is expected back before
    /// the reply.
    /// </summary>
    public bool EchoIsOff;


    private const int UU_encoded_lines = 20;
    private const int bytes_per_line = 45;
    private const int chars_per_line = 60;


    public LPC_ISP(Stream stream)
    {
      if (stream == null) throw new ArgumentNullException();
      this.stream = stream;

      sream_reader = new StreamReader(stream, Encoding.ASCII);
      sream_writer = new StreamWriter(stream, Encoding.ASCII);
      sream_writer.NewLine = "\r\n";
    }


    /// <summary>
    /// Send a string to the ISP terminal, followed by CR LF.
    /// Receive the echo, unless if echo has been turned off off.
    /// </summary>
    /// <param name="str"></param>
    /// <remarks>
    /// Bug in ISP terminal during downloadf if echo is enabled:
    /// Host: Sends "L", "D",  <4-byte start address> <4-byte file length>
    /// Echo: "L", "D"
    /// Response: 0 (CMD_SUCCESS)
    /// Host: Sends "UU-encoded binary data lines with encoded checksum after each set".
    /// Echo: mango r zbq !}mC]!n"ynE~"%N_"Nh0rMRr6S(i!p^Kpp@(w9`i" !r6&&]ZV+I9Xg89pp"-YnQnPM(S|mM/nx_".Xv$u5+++t
    /// into host serial port inbuffer.
    /// Reponse: OUTPUT BUFFER FULL" or "\nOUTPUT BUFFER FULL\n" depending of ISP terminal baud rate, number of
    /// data bytes transmitted and size of inbound Rx buffer on terminal. Text is stored in inbound Rx buffers on
    /// both host and terminal! That is LH*2*2 approximately, where LH is the number of data bytes transmitted.
    /// If EchoIsOff == false, check this bug!  
    /// </remarks>
    private void transmit_and_receive_echo_if_need(string str)
    {
      sream_writer.WriteLine(str);
      sream_writer.Flush();

      if (! EchoIsOff)
      {
        string rstr = sream_reader.ReadLine();
        if (rstr != str)
          throw new Exception("Ожидалось эхо \"" + str + "\". Получено \"" + rstr + "\"");
      }
    }

    private void receive_and_check_return_code()
    {
      string rstr = sream_reader.ReadLine();
      int rc;

      // Range is checked before the cast so that returnCodeToDescription is never indexed out of
      // bounds.
      if (int.TryParse(rstr, out rc) && (rc >= 0) && (rc <= RETURN_CODE_MAX))
      {
        ReturnCodesEnum returnCode = (ReturnCodesEnum)rc;
        if (returnCode == ReturnCodesEnum.CMD_SUCCESS) return;
        throw new ReturnCodeNotSuccessException(returnCode);
      }
      throw new Exception("Unknown ISP return code: \"" + rstr + "\"");
    }

    /// <summary>
    /// Отсылает команду на соответствующий порт. Если требуется, принимает эхо.
    /// Принимает код возврата и проверяет его на корректность, 
    /// если код не CMD_SUCCESS -- бросает исключение.
    /// </summary>
    /// <param name="str">Строка-команда</param>
    private void send_cmd_and_receive_echo_and_return_code(string str)
    {
      transmit_and_receive_echo_if_need(str);
      receive_and_check_return_code();
    }



    /// <summary>
    /// Each step waits for the device's reply before sending the next line, and any reply other
    /// than the expected text aborts the handshake.
    /// </summary>
    public void Synchronize(string crystal_frequency_in_kHz)
    {
      // Handshake to determine transmission rate
      sream_writer.Write("?");
      sream_writer.Flush();
      string rstr = sream_reader.ReadLine();
      if (rstr != "Synchronized")
        throw new Exception("Ожидалось \"Synchronized\". Получено \"" + rstr + "\"");

      // The host sends back the same word the device sent to confirm the rate.
      transmit_and_receive_echo_if_need("Synchronized");
      
      rstr = sream_reader.ReadLine();
      if (rstr != "OK")
        throw new Exception("Ожидалось \"OK\". Получено \"" + rstr + "\"");

      transmit_and_receive_echo_if_need(crystal_frequency_in_kHz);
      
      rstr = sream_reader.ReadLine();
      if (rstr != "OK")
        throw new Exception("Ожидалось \"OK\". Получено \"" + rstr + "\"");
    }



    public void Unlock()
    {
      send_cmd_and_receive_echo_and_return_code("U 23130");
    }



    public void SetBaudRate(string baud_rate, string stop_bit)
    {
      send_cmd_and_receive_echo_and_return_code("B " + baud_rate + " " + stop_bit);
    }



    public void Echo(bool setting)
    {
      send_cmd_and_receive_echo_and_return_code(setting ? "A 1" : "A 0");
    }

    // This routine converts val to a UUencoded character for output
    private static byte UUencode_6bitToChar(uint val)
    {
      // A zero 6-bit value is sent as '`' rather than a space, so no data character is blank. For
      // example, 0 becomes '`' and 1 becomes '!'.
      byte c = (byte)(val & 0x3F);
      if (c == 0) return (byte)'`';
      return (byte)(c + 32);
    }

    // This routine converts three 8-bit bytes starting at val to 4 6-bit UUencoded bytes
    private static uint UUencode_3to4(uint val)
    {
      uint result;

      result = UUencode_6bitToChar(val);            // encode the LSB
      result <<= 8;
      val >>= 6;                                    // move to the next 6 bits (12 total)
      result |= UUencode_6bitToChar(val);           // encode the next 6 bits
      result <<= 8;
      val >>= 6;                                    // move to the next 6 bits (18 total)
      result |= UUencode_6bitToChar(val);           // encode the next 6 bits
      result <<= 8;
      val >>= 6;
      result |= UUencode_6bitToChar(val);           // encode the final 6 bits (24 total)

      return result;
    }

    public void WriteToRAM(UInt32 startAddress, SubArray<byte> data)
    {
      // The device answers this header before any data lines. After that, the data goes out in
      // blocks of up to 20 lines, each block followed by its checksum.
      send_cmd_and_receive_echo_and_return_code("W " + startAddress + " " + data.Count);

      // i holds the bytes still to send and j is the read index into data. k and checksum restart
      // for each block, so a RESEND repeats only the current block.
      for (int i = data.Count, j = 0 ; i > 0 ; )
      {
        int k = 0;
        uint checksum = 0;
        
        for (int line = UU_encoded_lines; (line > 0) && (i > 0); line--)
        {
          // The length char is 32 plus the bytes on this line. Only the last line has fewer than
          // 45, for example 10 bytes gives '*'. A full line gives 32 + 45 = 'M'.
          if (i < bytes_per_line)
            lpc_isp_buffer[k++] = (byte)(i + ' ');
          else
            lpc_isp_buffer[k++] = (byte)'M';

          // 15 groups of 3 bytes make the 45 bytes and 60 characters of one line.
          for (int quad = (chars_per_line / 4); (quad > 0) && (i > 0); quad--)
          {
            uint data4;
            if (i >= 3)
            { data4 = BinaryConverter.ToUInt24_BigEndian(data, j);
              i -= 3;
              checksum += data[j++];
              checksum += data[j++];
              checksum += data[j++];
            }
            else if (i == 2)
            {
              // Missing trailing bytes are padded with zero so they fill the low bits of the
              // 24-bit group. The checksum adds only the real bytes.
              data4 = (uint)BinaryConverter.ToUInt16_BigEndian(data, j) << 8;
              checksum += data[j++];
              checksum += data[j++];
              i = 0;
            }
            else
            {
              data4 = (uint)data[j] << 16;
              checksum += data[j++];
              i = 0;
            }

            // Characters are filled from the last one back, taking the low 6 bits each time. For
            // example, bytes 41 42 43 hex give groups 16, 20, 9 and 3, which become "04)#".
            lpc_isp_buffer[k + 3] = UUencode_6bitToChar(data4);
            data4 >>= 6;
            lpc_isp_buffer[k + 2] = UUencode_6bitToChar(data4);
            data4 >>= 6;
            lpc_isp_buffer[k + 1] = UUencode_6bitToChar(data4);
            data4 >>= 6;
            lpc_isp_buffer[k] = UUencode_6bitToChar(data4);

            k += 4;
          }

          lpc_isp_buffer[k++] = 13; lpc_isp_buffer[k++] = 10;
        }

        // The checksum is the plain sum of the raw bytes in this block, at most 900 * 255 =
        // 229500. That is at most 6 digits, which fits in the 12 reserved bytes.
        string checksumStr = checksum.ToString();
        int checksumBytes = Encoding.ASCII.GetBytes(checksumStr, 0, checksumStr.Length, lpc_isp_buffer, k);
        k += checksumBytes;
        lpc_isp_buffer[k++] = 13; lpc_isp_buffer[k++] = 10;

        // The whole block, including its checksum, is resent until the device answers OK. Any
        // other reply ends the transfer.
        for (;;)
        { stream.Write(lpc_isp_buffer.ArrSeg(0, k));
          stream.Flush();

          checksumStr = sream_reader.ReadLine();
          if (checksumStr == "OK") break;
          if (checksumStr == "RESEND") continue;

          throw new Exception("Ожидалось \"OK\" или \"RESEND\". Получено \"" + checksumStr + "\"");
        }
      }
    }



    public void PrepareSectorsForWriteOperation(UInt32 start_sector_number, UInt32 end_sector_number)
    {
      send_cmd_and_receive_echo_and_return_code("P " + start_sector_number + " " + end_sector_number);
    }



    public void CopyRAMToFlash(UInt32 flash_address, UInt32 RAM_address, int no_of_bytes)
    {
      send_cmd_and_receive_echo_and_return_code("C " + flash_address + " " + RAM_address + " " + no_of_bytes);
    }



    public void Go(UInt32 address, char mode)
    {
      send_cmd_and_receive_echo_and_return_code("G " + address + " " + mode);
    }



    public void EraseSectors(UInt32 start_sector_number, UInt32 end_sector_number)
    {
      send_cmd_and_receive_echo_and_return_code("E " + start_sector_number + " " + end_sector_number);
    }



    public void BlankCheckSectors(UInt32 start_sector_number, UInt32 end_sector_number)
    {
      send_cmd_and_receive_echo_and_return_code("I " + start_sector_number + " " + end_sector_number);
    }



    public UInt32 ReadPartIdentificationNumber()
    {
      send_cmd_and_receive_echo_and_return_code("J");

      // The ID comes on its own line after the success code.
      string rstr = sream_reader.ReadLine();

      if (rstr.Length > 0)
      {
        UInt32 rv;
        if (UInt32.TryParse(rstr, out rv)) return rv;
      }

      throw new Exception("Part identification number \"" + rstr + "\"");
    }



    public Tuple<byte, byte> ReadBootCodeVersionNumber()
    {
      send_cmd_and_receive_echo_and_return_code("K");

      // The device sends two lines after the success code, and they are returned in that order as
      // (first, second).
      string rstr = sream_reader.ReadLine();

      if (rstr.Length > 0)
      {
        byte v1;
        if (Byte.TryParse(rstr, out v1))
        {
          rstr = sream_reader.ReadLine();
          
          if (rstr.Length > 0)
          {
            byte v0;
            if (Byte.TryParse(rstr, out v0)) return new Tuple<byte, byte>(v1, v0);
          }
        }
      }

      throw new Exception("Boot code version number \"" + rstr + "\"");
    }



    public void Compare(UInt32 address1, UInt32 address2, int no_of_bytes)
    {
      send_cmd_and_receive_echo_and_return_code("M " + address1 + " " + address2 + " " + no_of_bytes);
    }
  }

}
