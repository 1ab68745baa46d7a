/*
 * Frames packets for the serial link with byte stuffing and an 8-bit CRC. WakeTx writes a whole
 * frame into a caller buffer. WakeRx is a byte-at-a-time receiver whose state lives in _rxInfo and
 * stores address, command, length and data at the indices named by WakePointers. Callers feed
 * bytes to WakeRx, take the frame with GetRxPacket after ReceiveOk, and call RxInit to start over,
 * since a receiver in Done ignores input. Addresses are seven bits, and bit 7 marks that an
 * address byte is present.
 */
using System;

namespace CalviTecPlugin
{
    public class WakeProtocol
    {
        private const int MAX_LEN_FRAME = 250;
        private const int RX_BUF_SIZE = 256;

        private const byte FEND = 0xC0;
        private const byte FESC = 0xDB;
        private const byte TFEND = 0xDC;
        private const byte TFESC = 0xDD;

        /// <summary>
        /// The starting value of every CRC, on both the send and the receive side.
        /// </summary>
        private const byte CRC_FEND = 0x82;

        private const byte ADDRESS_MASK = 0x80;
        private const byte COMMAND_MASK = 0x7F;

        /// <summary>
        /// Crc is never entered; after Length, the Data state also reads the trailing CRC byte.
        /// </summary>
        public enum State { Idle, Add, Cmd, Length, Data, Crc, Done }
        public enum WakePointers { Add, Cmd, Length, Data }
        public enum RxCode { None, Done, ErrorCrc, ReceiveOk }

        public const int THIS_ADDR = 0;
        public const int CMD_SEND_DATA = 1;
        public const int CMD_SET_OUT = 2;
        public const int CMD_SERIAL_REQUEST = 16;
        public const int CMD_SERIAL_RESPONSE = 17;

        public class WakeRxPacket : ICloneable
        {
            public byte DeviceAddress { get; set; }
            public State RxState { get; set; }
            public bool RxStuff { get; set; }
            public byte[] RxBuf { get; set; }
            public int RxPtr { get; set; }
            public int RxEnd { get; set; }
            public byte Crc { get; set; }

            /// <summary>
            /// Deep-copies RxBuf, so a returned packet stays intact when the receiver is reset or
            /// refilled.
            /// </summary>
            public object Clone()
            {
                byte[] buffer = new byte[RxBuf.Length];
                Array.Copy(RxBuf, buffer, RxBuf.Length);
                return new WakeRxPacket()
                {
                    DeviceAddress = this.DeviceAddress,
                    RxState = this.RxState,
                    RxStuff = this.RxStuff,
                    RxBuf = buffer,
                    RxPtr = this.RxPtr,
                    RxEnd = this.RxEnd,
                    Crc = this.Crc
                };
            }

            public override string ToString()
            {
                string str = "";
                foreach (var it in RxBuf)
                {
                    str += $"{it:X2}-"; 
                }

                return $"DA={DeviceAddress:X2}; RxState={RxState}; RxStuff={RxStuff}; RxPtr={RxPtr}; RxEnd={RxEnd}; CRC8={Crc}" +
                        $"\nBuffer: {str}";
            }
        }

        private WakeRxPacket _rxInfo;

        public WakeProtocol(byte addr)
        {
            RxInit(addr);
        }

        public void RxInit(byte addr)
        {
            _rxInfo = new WakeRxPacket()
            {
                DeviceAddress = addr,
                RxState = State.Idle,
                RxBuf = new byte[RX_BUF_SIZE]
            };
        }

        public WakeRxPacket GetRxPacket()
        {
            return (WakeRxPacket)_rxInfo.Clone();
        }

        public bool WakeIsDone()
        {
            return _rxInfo.RxState == State.Done;
        }

        public RxCode WakeRx(byte data)
        {
            // Once Done, every byte is ignored and Done is returned until RxInit.
            if (_rxInfo.RxState != State.Done)
            {
                // FEND restarts a frame from any state, even mid-frame, resetting the pointer, the
                // stuffing flag and the CRC.
                if (data == FEND)
                {
                    _rxInfo.RxState = State.Add;
                    _rxInfo.RxPtr = 0;
                    _rxInfo.RxStuff = false;
                    _rxInfo.Crc = CRC_FEND;
                    return RxCode.None;
                }

                if (data == FESC)
                {
                    _rxInfo.RxStuff = true;
                    return RxCode.None;
                }

                // After FESC only TFESC or TFEND are valid, restoring FESC or FEND; any other byte
                // drops back to Idle until the next FEND.
                if (_rxInfo.RxStuff)
                {
                    if (data == TFESC)
                    {
                        data = FESC;
                    }
                    else if (data == TFEND)
                    {
                        data = FEND;
                    }
                    else
                    {
                        _rxInfo.RxState = State.Idle;
                        return RxCode.None;
                    }

                    _rxInfo.RxStuff = false;
                }

                switch (_rxInfo.RxState)
                {
                    // With bit 7 set the byte is an address, compared after masking and stored in
                    // RxBuf[0]. Without it there is no address byte, so 0 goes to RxBuf[0], this
                    // command byte goes to RxBuf[1], and the state moves straight to Length.
                    case State.Add:
                        _rxInfo.RxState = State.Cmd;
                        if ((data & ADDRESS_MASK) != 0)
                        {
                            data &= COMMAND_MASK;
                            if (data != _rxInfo.DeviceAddress)
                            {
                                _rxInfo.RxState = State.Idle;
                                return RxCode.None;
                            }
                        }
                        else
                        {
                            _rxInfo.RxBuf[_rxInfo.RxPtr++] = THIS_ADDR;
                            _rxInfo.RxState = State.Length;
                        }
                        break;

                    case State.Cmd:
                        _rxInfo.RxState = State.Length;
                        break;

                    case State.Length:
                        _rxInfo.RxState = State.Data;
                        // A length above 250 is clamped. RxEnd counts the three header bytes, so
                        // length 2 gives RxEnd 5 and the byte arriving at RxPtr 5 is the CRC.
                        if (data > MAX_LEN_FRAME)
                        {
                            data = MAX_LEN_FRAME;
                        }
                        _rxInfo.RxEnd = data + (int)WakePointers.Data;
                        break;

                    case State.Data:
                        if (_rxInfo.RxPtr == _rxInfo.RxEnd)
                        {
                            _rxInfo.RxState = State.Done;
                            // The CRC byte is compared but neither stored nor added to the running
                            // CRC.
                            if (_rxInfo.Crc != data)
                            {
                                return RxCode.ErrorCrc;
                            }
                            else
                            {
                                return RxCode.ReceiveOk;
                            }
                        }
                        break;

                    // Idle ignores every byte except FEND.
                    default:
                        return RxCode.None;
                }

                _rxInfo.Crc = WakeCrc8(data, _rxInfo.Crc);
                _rxInfo.RxBuf[_rxInfo.RxPtr++] = data;
            }

            // Done here means a byte was accepted, not that the frame is complete; only ReceiveOk
            // and ErrorCrc end a frame.
            return RxCode.Done;
        }

        /// <summary>
        /// Writes FEND, an optional address with bit 7 set, the 7-bit command, the length, the
        /// payload and the CRC, stuffing any byte equal to FEND or FESC, and returns the count.
        /// With addr 0 no address byte is sent or added to the CRC. Example: one zero byte with
        /// CMD_SET_OUT gives FEND, 02, 01, 00 and the CRC, five bytes, or six if the CRC needs
        /// stuffing; dst must hold up to twice the unstuffed size plus one.
        /// </summary>
        public int WakeTx(byte[] dst, byte[] src, byte srcLen, byte cmd, byte addr)
        {
            var crc = CRC_FEND;
            var len = 0;
            dst[len++] = FEND;
            if (addr != THIS_ADDR)
            {
                crc = WakeCrc8(addr, crc);
                addr |= ADDRESS_MASK;
                HandleTxByte(dst, addr, ref len);
            }

            cmd &= COMMAND_MASK;
            crc = WakeCrc8(cmd, crc);
            // A masked command never equals FEND or FESC, so it is written without stuffing.
            dst[len++] = cmd;

            crc = WakeCrc8(srcLen, crc);
            HandleTxByte(dst, srcLen, ref len);
            for (int i = 0; i < srcLen; i++)
            {
                crc = WakeCrc8(src[i], crc);
                HandleTxByte(dst, src[i], ref len);
            }

            HandleTxByte(dst, crc, ref len);

            return len;
        }

        private void HandleTxByte(byte[] dst, byte toWrite, ref int len)
        {
            if (toWrite == FEND)
            {
                dst[len++] = FESC;
                dst[len++] = TFEND;
            }
            else if (toWrite == FESC)
            {
                dst[len++] = FESC;
                dst[len++] = TFESC;
            }
            else
            {
                dst[len++] = toWrite;
            }
        }

        /// <summary>
        /// Bit-serial CRC-8, least significant bit first; the two branches amount to shifting right
        /// and XORing 0x8C when the low bits of data and crc differ, the reflected form of
        /// polynomial 0x31.
        /// </summary>
        private byte WakeCrc8(byte data, byte crc)
        {
            for (byte i = 0; i < 8; i++)
            {
                if (((data ^ crc) & 1) != 0)
                {
                    crc = (byte)(((crc ^ 0x18) >> 1) | 0x80);
                }
                else
                {
                    crc = (byte)((crc >> 1) & ~0x80);
                }
                data >>= 1;
            }

            return crc;
        }
    }
}
