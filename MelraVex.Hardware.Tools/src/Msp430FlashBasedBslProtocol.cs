/*
 * Builds and sends command packets for a flash-based MSP430 bootstrap loader (BSL) and turns the
 * replies into return values or typed exceptions. Each Command_ method builds a frame: 0x80, a
 * 16-bit little-endian length, a command byte with its payload, then a CRC-16/CCITT-FALSE over the
 * command and payload. The frame goes through executeCmd to the abstract rxTxHandler, which a
 * subclass binds to a real link. executeCmd returns data replies as they are and turns a success
 * message into null, so each command checks the kind of reply it expects. Program runs the whole
 * flow: entry sequence, mass erase, password, buffer-size query, chunked even-aligned writes, and
 * always the exit sequence.
 */
using System;
using System.Linq;
using System.Threading;

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Tools
{
    /// <summary>
    /// Holds no state of its own; the transport and the BSL entry and exit pin sequences come from
    /// the subclass through the three abstract members.
    /// </summary>
    public abstract class Msp430FlashBasedBslProtocol
    {
        /// <summary>
        /// Error codes for the UART peripheral interface, carried by
        /// UartPeripheralInterfaceErrorMessageException; executeCmd itself never creates them.
        /// </summary>
        public enum UartPeripheralInterfaceErrorMessage : byte
        {
            ACK = 0x00,
            HeaderIncorrect = 0x51,
            ChecksumIncorrect = 0x52,
            PacketSizeZero = 0x53,
            PacketSizeExceedsBuffer = 0x54,
            UnknownError = 0x55,
            UnknownBaudRate = 0x56,
        }

        /// <summary>
        /// Status byte that follows a 0x3B message reply; executeCmd raises BslCoreMessageException
        /// for any value other than OperationSuccessful.
        /// </summary>
        public enum BslCoreMessage : byte
        {
            OperationSuccessful = 0x00,
            FlashWriteCheckFailed = 0x01,
            FlashFailBitSet = 0x02,
            VoltageChangeDuringProgram = 0x03,
            BslLocked = 0x04,
            BslPasswordError = 0x05,
            ByteWriteForbidden = 0x06,
            UnknownCommand = 0x07,
            PacketLengthExceedsBufferSize = 0x08,
        }

        /// <summary>
        /// Byte code placed as the payload of the change-baud-rate packet; it is sent as it is, not
        /// as a baud number.
        /// </summary>
        public enum BslBaudRate : byte
        {
            _9600 = 0x02,
            _19200 = 0x03,
            _38400 = 0x04,
            _57600 = 0x05,
            _115200 = 0x06,
        }

        #region public class BslException and inheritor classes

        /// <summary>
        /// Common base, so one catch of BslException covers the core, UART and host-side response
        /// errors defined below.
        /// </summary>
        public class BslException : System.Exception
        {
            public BslException() : base() { }
            public BslException(String message) : base(message) { }
        }

        public class UartPeripheralInterfaceErrorMessageException : BslException
        {
            public UartPeripheralInterfaceErrorMessage UartErrorMessage { get; private set; }
            public UartPeripheralInterfaceErrorMessageException(UartPeripheralInterfaceErrorMessage uartErrorMessage) : base("Occur BSL Uart Peripheral Interface Error: " + uartErrorMessage.ToString())
            {
                this.UartErrorMessage = uartErrorMessage;
            }
        }

        public class BslCoreMessageException : BslException
        {
            public BslCoreMessage BslCoreMessage { get; private set; }
            public BslCoreMessageException(BslCoreMessage bslCoreMessage) : base("Occur BSL Core Error: " + bslCoreMessage.ToString())
            {
                this.BslCoreMessage = bslCoreMessage;
            }
        }

        /// <summary>
        /// Errors found on the host side while checking a reply's shape, as opposed to status codes
        /// sent by the device.
        /// </summary>
        public enum BslResponseError
        {
            UartPeripheralInterfaceAcknowledgeTimeout,
            UnknownUartErrorMessage,
            BslCoreResponseTimeout,
            HeaderIncorrect,
            ChecksumIncorrect,
            PacketSizeZero,
            PacketSizeExceedsBuffer,
            UnknownError,
            UnknownBslCoreResponseCmd,
            UnknownBslCoreMessages,
            UnknownBslCoreResponseLenError,
            DataInsteadOfSuccessfulMessage,
            SuccessfulMessageInsteadOfData,
            DataLentError,
            BslBufferSizeLessThen4Bytes,
        }

        public class BslResponseErrorException : BslException
        {
            public BslResponseError BslResponseError { get; private set; }
            public BslResponseErrorException(BslResponseError bslResponseError) : base("Occur BSL Response Error: " + bslResponseError.ToString())
            {
                this.BslResponseError = bslResponseError;
            }
        }

        #endregion public class BslException and inheritor classes

        /// <summary>
        /// Sends a finished packet and sorts the reply by its first byte: 0x3A means data and is
        /// returned whole, and 0x3B means a status message, which becomes null on success. Callers
        /// treat null as "success message" and non-null as "data", so each public command can
        /// reject the wrong kind.
        /// </summary>
        private byte[] executeCmd(ArraySegment<Byte> data, bool notGetBslCoreResponse = false)
        {
            byte[] answer = this.rxTxHandler(data, notGetBslCoreResponse);

            // The handler must return at least one byte, since index 0 is read without a length
            // check.
            switch (answer[0])
            {
                // Data
                case (byte)0x3A:
                    // The 0x3A marker stays at index 0, so callers expect Length = 1 + payload and
                    // read their payload from index 1.
                    return answer;

                // Message
                case (byte)0x3B:
                    // A message reply must be exactly marker plus one status byte; any other
                    // length is rejected before the status is read.
                    if (answer.Length != (1 + 1)) throw new BslResponseErrorException(BslResponseError.UnknownBslCoreResponseLenError);

                    BslCoreMessage currentBslCoreMessage = (BslCoreMessage)answer[1];
                    if (currentBslCoreMessage != BslCoreMessage.OperationSuccessful) throw new BslCoreMessageException(currentBslCoreMessage);
                    return null;

                // unknown error
                default:
                    throw new BslResponseErrorException(BslResponseError.UnknownBslCoreResponseCmd);
            }
        }

        /// <summary>
        /// Writes a block of bytes to target memory starting at a 24-bit address; isFast only
        /// changes the command byte (0x1B instead of 0x10).
        /// </summary>
        public void Command_RX_Data_Block(Int32 addr, ArraySegment<Byte> data, bool isFast = false)
        {
            Int32 dataLen = data.Count;
            // 65531 keeps packetDataLen = 4 + dataLen within 0xFFFF, so the two length bytes never
            // wrap.
            if ((addr < 0x000000) || (addr > 0xFFFFFF) || (dataLen < 0) || (dataLen > 65531)) throw new ArgumentException();

            // Example: 4 data bytes give packetDataLen 8 and packetLen 13: header [0..2], command
            // [3], address [4..6], data [7..10], CRC [11..12].
            Int32 packetDataLen = 4 + dataLen;
            Int32 packetLen = 5 + packetDataLen;
            byte[] packet = new byte[packetLen];
            packet[0x00] = 0x80;
            packet[0x01] = (byte)packetDataLen;
            packet[0x02] = (byte)(packetDataLen >> 0x08);
            packet[0x03] = isFast ? (byte)0x1B : (byte)0x10;
            packet[0x04] = (byte)(addr);
            packet[0x05] = (byte)(addr >> 0x08);
            packet[0x06] = (byte)(addr >> 0x10);
            Array.Copy(data.Array, data.Offset, packet, 0x07, dataLen);

            // The CRC starts at 0xFFFF and covers only the command byte through the end of the
            // payload; the 0x80 header and length bytes are left out. It is stored low byte first.
            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, packetDataLen));
            packet[packetLen - 2] = (byte)(crc);
            packet[packetLen - 1] = (byte)(crc >> 0x08);

            byte[] answer = this.executeCmd(new ArraySegment<byte>(packet));
            if (answer != null) throw new BslResponseErrorException(BslResponseError.DataInsteadOfSuccessfulMessage);
        }

        /// <summary>
        /// Sends password.Count bytes as they are after command byte 0x11; the length is not
        /// checked, and Program always sends 16 bytes.
        /// </summary>
        public void Command_RX_Password(ArraySegment<Byte> password)
        {
            if (password.Array == null) throw new ArgumentNullException();

            Int32 packetDataLen = 1 + password.Count;
            Int32 packetLen = 5 + packetDataLen;
            byte[] packet = new byte[packetLen];
            packet[0x00] = 0x80;
            packet[0x01] = (byte)packetDataLen;
            packet[0x02] = (byte)(packetDataLen >> 0x08);
            packet[0x03] = 0x11;
            Array.Copy(password.Array, password.Offset, packet, 0x04, password.Count);

            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, packetDataLen));
            packet[packetLen - 2] = (byte)(crc);
            packet[packetLen - 1] = (byte)(crc >> 0x08);

            byte[] answer = this.executeCmd(new ArraySegment<byte>(packet));
            if (answer != null) throw new BslResponseErrorException(BslResponseError.DataInsteadOfSuccessfulMessage);
        }

        /// <summary>
        /// Packet is a fixed 9 bytes: the command and three little-endian address bytes, with no
        /// data.
        /// </summary>
        public void Command_Erase_Segment(Int32 addr)
        {
            if ((addr < 0x000000) || (addr > 0xFFFFFF)) throw new ArgumentOutOfRangeException();

            // 0x80 0x04 0x00 0x12 ADDR0 ADDR1 ADDR2 CRCL CRCH
            Int32 packetDataLen = 4;
            Int32 packetLen = 5 + packetDataLen;
            byte[] packet = new byte[packetLen];
            packet[0x00] = 0x80;
            packet[0x01] = (byte)packetDataLen;
            packet[0x02] = (byte)(packetDataLen >> 0x08);
            packet[0x03] = 0x12;
            packet[0x04] = (byte)(addr);
            packet[0x05] = (byte)(addr >> 0x08);
            packet[0x06] = (byte)(addr >> 0x10);

            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, packetDataLen));
            packet[packetLen - 2] = (byte)(crc);
            packet[packetLen - 1] = (byte)(crc >> 0x08);

            byte[] answer = this.executeCmd(new ArraySegment<byte>(packet));
            if (answer != null) throw new BslResponseErrorException(BslResponseError.DataInsteadOfSuccessfulMessage);
        }

        /// <summary>
        /// Builds the six-byte frame for commands that have no payload: header, length 1, the
        /// command byte and its two CRC bytes. It returns the raw executeCmd result so each caller
        /// can decide whether data or a message is allowed.
        /// </summary>
        private byte[] executeCmdWithoutAddrAndData(byte CMD)
        {
            byte[] packet = new byte[6];
            packet[0x00] = 0x80;
            packet[0x01] = 0x01;
            packet[0x02] = 0x00;
            packet[0x03] = CMD;
            // CRC over the single command byte at index 3.
            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, 0x01));
            packet[0x04] = (byte)(crc);
            packet[0x05] = (byte)(crc >> 0x08);

            return this.executeCmd(new ArraySegment<byte>(packet));
        }

        /// <summary>
        /// Accepts only a success message; a data reply is treated as a protocol error.
        /// </summary>
        public void Command_Unlock_and_Lock_Info()
        {
            byte[] answer = this.executeCmdWithoutAddrAndData(0x13);
            if (answer != null) throw new BslResponseErrorException(BslResponseError.DataInsteadOfSuccessfulMessage);
        }

        public void Command_Mass_Erase()
        {
            byte[] answer = this.executeCmdWithoutAddrAndData(0x15);
            if (answer != null) throw new BslResponseErrorException(BslResponseError.DataInsteadOfSuccessfulMessage);
        }

        /// <summary>
        /// Asks the device for a CRC over len bytes starting at addr and returns the 16-bit value
        /// it reports; this needs a data reply of exactly three bytes (marker plus CRC).
        /// </summary>
        public UInt16 Command_CRC_Check(Int32 addr, Int32 len)
        {
            if ((addr < 0x000000) || (addr > 0xFFFFFF) || (len < 0) || (len > 0xFFFF)) throw new ArgumentOutOfRangeException();

            // 0x80 0x06 0x00 0x16 ADDR0 ADDR1 ADDR2 LEN0 LEN1 CRCL CRCH
            Int32 packetDataLen = 6;
            Int32 packetLen = 5 + packetDataLen;
            byte[] packet = new byte[packetLen];
            packet[0x00] = 0x80;
            packet[0x01] = (byte)packetDataLen;
            packet[0x02] = (byte)(packetDataLen >> 0x08);
            packet[0x03] = 0x16;
            packet[0x04] = (byte)(addr);
            packet[0x05] = (byte)(addr >> 0x08);
            packet[0x06] = (byte)(addr >> 0x10);
            packet[0x07] = (byte)(len);
            packet[0x08] = (byte)(len >> 0x08);

            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, packetDataLen));
            packet[packetLen - 2] = (byte)(crc);
            packet[packetLen - 1] = (byte)(crc >> 0x08);

            byte[] answer = this.executeCmd(new ArraySegment<byte>(packet));
            if (answer == null) throw new BslResponseErrorException(BslResponseError.SuccessfulMessageInsteadOfData);
            if (answer.Length != (1 + 0x02)) throw new BslResponseErrorException(BslResponseError.DataLentError);

            // The two CRC bytes come back low byte first, after the 0x3A marker.
            return (UInt16)(answer[0x01] | (answer[0x02] << 0x08));
        }

        /// <summary>
        /// Sets the target program counter to addr; like the other write-style commands it needs a
        /// plain success message.
        /// </summary>
        public void Command_Load_PC(Int32 addr)
        {
            if ((addr < 0x000000) || (addr > 0xFFFFFF)) throw new ArgumentOutOfRangeException();

            // 0x80 0x04 0x00 0x17 ADDR0 ADDR1 ADDR2 CRCL CRCH
            Int32 packetDataLen = 4;
            Int32 packetLen = 5 + packetDataLen;
            byte[] packet = new byte[packetLen];
            packet[0x00] = 0x80;
            packet[0x01] = (byte)packetDataLen;
            packet[0x02] = (byte)(packetDataLen >> 0x08);
            packet[0x03] = 0x17;
            packet[0x04] = (byte)(addr);
            packet[0x05] = (byte)(addr >> 0x08);
            packet[0x06] = (byte)(addr >> 0x10);

            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, packetDataLen));
            packet[packetLen - 2] = (byte)(crc);
            packet[packetLen - 1] = (byte)(crc >> 0x08);

            byte[] answer = this.executeCmd(new ArraySegment<byte>(packet));
            if (answer != null) throw new BslResponseErrorException(BslResponseError.DataInsteadOfSuccessfulMessage);
        }

        /// <summary>
        /// Reads len bytes from target memory into temp starting at temp.Offset; temp must have
        /// room for len bytes there, or Array.Copy throws after the transfer.
        /// </summary>
        public void Command_TX_Data_Block(Int32 addr, Int32 len, ArraySegment<byte> temp)
        {
            if ((addr < 0x000000) || (addr > 0xFFFFFF) || (len < 0) || (len > 0xFFFF)) throw new ArgumentOutOfRangeException();

            // 0x80 0x06 0x00 0x18 ADDR0 ADDR1 ADDR2 LEN0 LEN1 CRCL CRCH
            Int32 packetDataLen = 6;
            Int32 packetLen = 5 + packetDataLen;
            byte[] packet = new byte[packetLen];
            packet[0x00] = 0x80;
            packet[0x01] = (byte)packetDataLen;
            packet[0x02] = (byte)(packetDataLen >> 0x08);
            packet[0x03] = 0x18;
            packet[0x04] = (byte)(addr);
            packet[0x05] = (byte)(addr >> 0x08);
            packet[0x06] = (byte)(addr >> 0x10);
            packet[0x07] = (byte)(len);
            packet[0x08] = (byte)(len >> 0x08);

            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, packetDataLen));
            packet[packetLen - 2] = (byte)(crc);
            packet[packetLen - 1] = (byte)(crc >> 0x08);

            byte[] answer = this.executeCmd(new ArraySegment<byte>(packet));
            if (answer == null) throw new BslResponseErrorException(BslResponseError.SuccessfulMessageInsteadOfData);
            // The reply must carry exactly len bytes after the marker; a short or long reply
            // throws instead of copying part of it.
            if (answer.Length != (1 + len)) throw new BslResponseErrorException(BslResponseError.DataLentError);

            Array.Copy(answer, 0x01, temp.Array, temp.Offset, len);
        }

        /// <summary>
        /// Returns a new 4-byte array copied from the reply, so the caller gets no reference into
        /// the reply buffer.
        /// </summary>
        public byte[] Command_TX_BSL_Version()
        {
            byte[] answer = this.executeCmdWithoutAddrAndData(0x19);
            if (answer == null) throw new BslResponseErrorException(BslResponseError.SuccessfulMessageInsteadOfData);
            if (answer.Length != (1 + 0x04)) throw new BslResponseErrorException(BslResponseError.DataLentError);

            byte[] bslVersion = new byte[0x04];
            Array.Copy(answer, 0x01, bslVersion, 0x00, 0x04);
            return bslVersion;
        }

        /// <summary>
        /// Result is the little-endian 16-bit value after the marker; Program uses it to size its
        /// write chunks.
        /// </summary>
        public UInt16 Command_TX_Buffer_Size()
        {
            byte[] answer = this.executeCmdWithoutAddrAndData(0x1A);
            if (answer == null) throw new BslResponseErrorException(BslResponseError.SuccessfulMessageInsteadOfData);
            if (answer.Length != (1 + 0x02)) throw new BslResponseErrorException(BslResponseError.DataLentError);

            return (UInt16)(answer[0x01] | (answer[0x02] << 0x08));
        }

        /// <summary>
        /// Sends a 7-byte frame with one payload byte (the BslBaudRate code) under command 0x52.
        /// The CRC covers two bytes, command and code.
        /// </summary>
        public void Command_Change_Baud_Rate(BslBaudRate value)
        {
            byte[] packet = new byte[7];
            packet[0x00] = 0x80;
            packet[0x01] = 0x02;
            packet[0x02] = 0x00;
            packet[0x03] = 0x52;
            packet[0x04] = (byte)value;
            Int32 crc = CRC.GetStdAlg(CRC.StdAlgs.CRC16_CCITT_FALSE).Compute(0xFFFF, new ArraySegment<Byte>(packet, 0x03, 0x02));
            packet[0x05] = (byte)(crc);
            packet[0x06] = (byte)(crc >> 0x08);

            // true tells rxTxHandler not to wait for a core response; executeCmd still checks
            // whatever the handler returns, so the handler must return at least one byte.
            byte[] answer = this.executeCmd(new ArraySegment<byte>(packet), true);
        }

        /// <summary>
        /// Subclass drives whatever signal sequence puts the target into the BSL; Program calls it
        /// before any command.
        /// </summary>
        public abstract void GenerateBslEntrySequence();
        /// <summary>
        /// Called by Program in its finally block; any exception it throws is discarded there.
        /// </summary>
        public abstract void GenerateBslExitSequence();
        /// <summary>
        /// Must send data and return the reply starting with its 0x3A/0x3B marker byte;
        /// notGetBslCoreResponse is passed through from executeCmd.
        /// </summary>
        protected abstract byte[] rxTxHandler(ArraySegment<Byte> data, bool notGetBslCoreResponse);

        /// <summary>
        /// Enters the BSL, erases everything, sends a 16-byte password of 0xFF and then writes each
        /// block in even-length chunks at even addresses, padding with 0xFF where needed.
        /// Cancellation is checked between steps and chunks.
        /// </summary>
        public void Program(IntelHEX.DataBlock[] progData, CancellationToken cancellationToken)
        {
            // Called before the try, so if entry fails the exit sequence is not run.
            this.GenerateBslEntrySequence();

            try
            {
                cancellationToken.ThrowIfCancellationRequested();
                this.Command_Mass_Erase();

                cancellationToken.ThrowIfCancellationRequested();
                // The password is sent after the mass erase, as sixteen 0xFF bytes.
                byte[] pass = new byte[16];
                pass.Fill<Byte>(0xFF);
                this.Command_RX_Password(new ArraySegment<Byte>(pass));

                // Rounded down to even, then reduced by 4. Example: 261 becomes 260, then 256 data
                // bytes per write; 5 becomes 4 and throws.
                Int32 bufSize = this.Command_TX_Buffer_Size();
                if ((bufSize & 0x1) != 0) bufSize--;
                if (bufSize <= 4) throw new Msp430FlashBasedBslProtocol.BslException("BSL buffer size lLess then 4 bytes");
                // Takes away the 4 bytes that Command_RX_Data_Block puts in front of the data in
                // its length field (command byte and three address bytes).
                bufSize -= 4;

                foreach (IntelHEX.DataBlock progDataCurrentBlock in progData)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Addresses must fit the 24-bit field that every command packet uses.
                    if (progDataCurrentBlock.Address > 0xFFFFFF) throw new Msp430FlashBasedBslProtocol.BslException(String.Format("Address ({0}) bigger than 0xFFFFFF.", progDataCurrentBlock.Address));

                    Int32 addr = (Int32)progDataCurrentBlock.Address;
                    Byte[] data = progDataCurrentBlock.Data;
                    Int32 len = data.Length;

                    if (len > 0)
                    {
                        Int32 i = 0;

                        // An odd start is aligned by writing one 0xFF at addr-1 before the data,
                        // so every later write starts at an even address.
                        if ((addr & 0x1) != 0)
                        {
                            Byte[] temp;
                            // The whole block fits in one padded write. An odd len gives len+1
                            // bytes; an even len gets a trailing 0xFF too. Example: addr 0x1001
                            // with 3 bytes gives [FF d0 d1 d2] at 0x1000.
                            if (len < (bufSize - 1))
                            {
                                if ((len & 0x01) == 0x00)
                                {
                                    temp = new Byte[len + 2];
                                    temp[len + 1] = 0xFF;
                                }
                                else temp = new Byte[len + 1];

                                temp[0x00] = 0xFF;
                                Array.Copy(data, 0x00, temp, 0x01, len);
                                len = 0;
                            }
                            else
                            {
                                // A full chunk of bufSize bytes: 0xFF plus bufSize-1 data bytes. i
                                // then points at the next unwritten byte, and addr+i is even
                                // because addr is odd and bufSize is even.
                                temp = new byte[bufSize];
                                temp[0x00] = 0xFF;
                                Array.Copy(data, 0x00, temp, 0x01, bufSize - 0x01);
                                len -= bufSize - 1;
                                i = bufSize - 1;
                            }

                            this.Command_RX_Data_Block(addr - 1, new ArraySegment<Byte>(temp));
                        }

                        // Sends full bufSize chunks, then a final shorter chunk padded to even
                        // length with 0xFF. A remainder of exactly bufSize goes as a full chunk,
                        // and the loop ends with len 0.
                        while (len > 0)
                        {
                            cancellationToken.ThrowIfCancellationRequested();
                            if (len < bufSize)
                            {
                                // An even remainder is sent straight from the source array with no
                                // copy.
                                if ((len & 0x01) == 0x00) this.Command_RX_Data_Block(addr + i, new ArraySegment<Byte>(data, i, len));
                                else
                                {
                                    Byte[] temp = new Byte[len + 1];
                                    Array.Copy(data, i, temp, 0x00, len);
                                    temp[len] = 0xFF;
                                    this.Command_RX_Data_Block(addr + i, new ArraySegment<Byte>(temp));
                                }
                                break;
                            }

                            this.Command_RX_Data_Block(addr + i, new ArraySegment<Byte>(data, i, bufSize));
                            i += bufSize;
                            len -= bufSize;
                        }
                    }
                }
            }
            finally
            {
                // The exit sequence is always attempted. Its own exception is swallowed so that an
                // error or cancellation from the try block is the one that propagates.
                try { this.GenerateBslExitSequence(); }
                catch { }
            }
        }
    }
}
