/*
 * Drives a serial bootloader session with a target device: the DTR and RTS lines are toggled to
 * force entry, then framed commands are exchanged with CRC checks. Start opens the port, runs the
 * entry sequence and a fixed chain of handshake commands, and keeps the reported device buffer
 * size, returning null on any failure. Write then splits data into chunks that fit that buffer.
 * Every exchange goes through SendBslCommand, which relies on read for timed, all-or-nothing
 * reception.
 */
using System;
using System.IO.Ports;

using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Tools
{
	public class Bsl_Msp430F5xxx: IDisposable
	{
		SerialPort _port;
		int _mspBufferSize;

		private Bsl_Msp430F5xxx() { }


		/// <summary>
		/// Both helpers invert the logical state, so passing true clears the control line and false
		/// asserts it.
		/// </summary>
		static void rst( SerialPort port, bool state ) { port.DtrEnable = !state; }
		static void test( SerialPort port, bool state ) { port.RtsEnable = !state; }

		/// <summary>
		/// Does nothing if the port is null or closed; otherwise pulses the test line while reset
		/// is held, then releases reset after 10 ms.
		/// </summary>
		public static void Reset( SerialPort port )
		{
			if( port == null ) return;
			if( !port.IsOpen ) return;

			System.Threading.Thread.Sleep( 50 );

			test( port, false );
			rst( port, true );
			test( port, true );
			test( port, false );
			test( port, true );
			test( port, false );
			rst( port, false );
			System.Threading.Thread.Sleep( 10 );
			rst( port, true );
		}


		/// <summary>
		/// Accumulates partial reads until toRead bytes arrive; returns false on a timeout (timeout
		/// is in milliseconds) or when the port stops being usable.
		/// </summary>
		bool read( byte[] buffer, int offset, int toRead, int timeout )
		{
			bool e = false;
			int readed = 0;
			_port.ReadTimeout = timeout;

			do
			{
				try { readed += _port.Read( buffer, offset + readed, toRead - readed ); }
				catch( TimeoutException ) { e = true; }
				catch( InvalidOperationException ) { break; }
			}
			while( !e && readed < toRead );

			return readed == toRead && !e;
		}

		/// <summary>
		/// Frames a request as 0x80, a little-endian length of command plus data, the bytes, then a
		/// little-endian CRC. For command 0x19 with no data, the header is 80 01 00. Succeeds only
		/// with a zero ACK and a reply whose CRC matches.
		/// </summary>
		bool SendBslCommand( byte[] Cmd, ArraySegment<byte> CmdData, uint ExecTimeout, out byte bslAck, out byte[] bslMsg )
		{
			bslAck = 0xFF;
			bslMsg = null;

			// Drains stale input with 1 ms reads so an old byte is not taken as this command's
			// ACK.
			byte[] buff = new byte[1];
			while( read( buff, 0, 1, 1 ) ) ;

			// An empty command only drains input, returning true with bslAck 0xFF and a null
			// bslMsg.
			if( Cmd == null || Cmd.Length == 0 ) return true;

			int len = Cmd.Length;
			int crc = CRC.GetStdAlg( CRC.StdAlgs.CCITT, false, false ).Compute( 0xFFFF, Cmd );

			if( CmdData.Array != null && CmdData.Count != 0 )
			{
				len += CmdData.Count;
				// The CRC continues from the command's value, so it covers command and data as one
				// stream.
				crc = CRC.GetStdAlg( CRC.StdAlgs.CCITT, false, false ).Compute( crc, CmdData );
			}

			buff = new byte[] { 0x80, (byte)(len), (byte)(len >> 8) };
			_port.Write( buff, 0, buff.Length );

			_port.Write( Cmd, 0, Cmd.Length );
			if( CmdData.Array != null && CmdData.Count != 0 )
			{
				_port.Write( CmdData.Array, CmdData.Offset, CmdData.Count );
			}

			// Write CRC
			buff = new byte[] { (byte)(crc), (byte)(crc >> 8) };
			_port.Write( buff, 0, buff.Length );

			// Check the ACK
			buff = new byte[1];
			// The ACK wait grows with the frame length, 100 ms plus 1 ms per byte.
			if( !read( buff, 0, buff.Length, len + 100 ) ) return false;
			if( (bslAck = buff[0]) != 0 ) return false;


			// Now read the device response.
			// The response start with 0x80, the rest of the response length (2 bytes little endian), the rest of the response.
			buff = new byte[3];
			if( !read( buff, 0, buff.Length, (int)ExecTimeout ) ) return false;
			if( buff[0] != 0x80 ) return false;

			// The reply length covers the body only; the two CRC bytes are read separately.
			len = buff[1] + (buff[2] << 8);

			byte[] msg = new byte[len];
			if( !read( msg, 0, len, len + 100 ) ) return false;

			crc = CRC.GetStdAlg( CRC.StdAlgs.CCITT, false, false ).Compute( 0xFFFF, msg );
			buff = new byte[2];
			if( !read( buff, 0, 2, 100 ) ) return false;
			if( (buff[0] + (buff[1] << 8)) != crc ) return false;

			bslMsg = msg;
			return true;
		}


		/// <summary>
		/// Returns null if the port cannot be opened or any handshake step fails; the port is then
		/// disposed.
		/// </summary>
		public static Bsl_Msp430F5xxx Start( string portName )
		{
			Bsl_Msp430F5xxx dev = new Bsl_Msp430F5xxx();

			try
			{
				dev._port = new SerialPort( portName, 9600, Parity.None, 8, StopBits.One );
				dev._port.Handshake = Handshake.None;
				dev._port.WriteTimeout = -1;
				dev._port.Open();
			}
			catch
			{
				dev.Dispose();
				return null;
			}

			// Reset the MSP Device and wait for its end.
			rst( dev._port, false );
			test( dev._port, false );
			System.Threading.Thread.Sleep( 10 );

			test( dev._port, true );
			test( dev._port, false );
			test( dev._port, true );
			test( dev._port, false );
			test( dev._port, true );


			rst( dev._port, true );
			test( dev._port, false );

			System.Threading.Thread.Sleep( 100 );

			// The loop runs once and serves as a block that any failed step leaves by break.
			for( ; ; )
			{
				byte bslAck;
				byte[] bslMsg;

				byte[] emptyBuffer = new byte[0];

				if( !dev.SendBslCommand( new byte[] { 0x19 }, new ArraySegment<byte>( emptyBuffer, 0, 0 ), 20, out bslAck, out bslMsg ) || bslAck != 0 || bslMsg.Length != 2 || bslMsg[0] != 0x3B || bslMsg[1] != 0x04 ) break;

				if( !dev.SendBslCommand( new byte[] { 0x15 }, new ArraySegment<byte>( emptyBuffer, 0, 0 ), 500, out bslAck, out bslMsg ) || bslAck != 0 || bslMsg.Length != 2 || bslMsg[0] != 0x3B || bslMsg[1] != 0x00 ) break;

				// Send RX Password
				if( !dev.SendBslCommand( new byte[] { 0x11 }, new ArraySegment<byte>( new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255, 255 } ), 50, out bslAck, out bslMsg ) || bslAck != 0 || bslMsg.Length != 2 || bslMsg[0] != 0x3B || bslMsg[1] != 0x00 ) break;

				// Catch Msp Buffer Size
				if( !dev.SendBslCommand( new byte[] { 0x1A }, new ArraySegment<byte>( emptyBuffer, 0, 0 ), 50, out bslAck, out bslMsg ) || bslAck != 0 || bslMsg.Length != 3 || bslMsg[0] != 0x3A ) break;

				// Save the Msp Buffer Size
				dev._mspBufferSize = bslMsg[1] + (bslMsg[2] << 8);

				// All is ok, return the device
				return dev;
			}

			dev.Dispose();
			return null;
		}

		/// <summary>
		/// Returns false until Start has set a nonzero buffer size. Empty content sends nothing and
		/// returns true.
		/// </summary>
		public bool Write( ulong targetAddress, byte[] content )
		{
			if( _mspBufferSize == 0 || _port == null || !_port.IsOpen ) return false;

			int writeSize = content.Length;
			byte[] buffer = content;

			// The buffer lenght must be an even number
			if( writeSize % 2 != 0 )
			{
				// Array.Resize allocates a new array, so the caller's content is not modified by
				// the padding.
				Array.Resize<byte>( ref buffer, writeSize + 1 );
				buffer[writeSize] = 0xFF;
				writeSize = buffer.Length;
			}


			int idstart = 0;
			// Four bytes of each frame go to the command and address. With a buffer size of 260,
			// 513 bytes pad to 514 and go out as 256, 256 and 2.
			int msgSize = _mspBufferSize - 4;

			while( writeSize > 0 )
			{
				// Select the maximum chunk size we can transfer to the MSP
				int chunkSize = Math.Min( writeSize, msgSize );

				byte bslAck;
				byte[] bslMsg;

				// Send RxData BSL command with address
				byte[] cmd = new byte[] { 0x10, 0, 0, 0 };

				ulong currentAddress = targetAddress + (ulong)idstart;
				cmd[1] = (byte)(currentAddress >> 0);
				cmd[2] = (byte)(currentAddress >> 8);
				// Only the low 24 bits of the address are sent.
				cmd[3] = (byte)(currentAddress >> 16);

				ArraySegment<byte> dataCmd = new ArraySegment<byte>( buffer, idstart, chunkSize );
				if( !SendBslCommand( cmd, dataCmd, 50, out bslAck, out bslMsg ) || bslAck != 0 || bslMsg.Length != 2 || bslMsg[0] != 0x3B || bslMsg[1] != 0x00 ) return false;

				idstart += chunkSize;
				writeSize -= chunkSize;
			}

			return true;
		}

		#region IDisposable Membres

		public void Dispose( )
		{
			Dispose( true );
			GC.SuppressFinalize( this );
		}

		/// <summary>
		/// After the first call _port is null, so repeated calls do nothing.
		/// </summary>
		protected virtual void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( _port != null )
				{
					if( _port.IsOpen ) _port.Close();
					_port.Dispose();
					_port = null;
				}
			}
		}

		#endregion
	}
}
