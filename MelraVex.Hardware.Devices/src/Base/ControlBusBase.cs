/*
 * Sends commands to up to 16 addressed modules over a USB control bus, checks each reply's length,
 * additive checksum, address nibble and code nibble, and turns the reply into a return value, a
 * handler callback or an exception. Derived classes supply the actual transfers and mode changes;
 * the two shared buffers hold the outgoing frame and the reply of whichever command is running. A
 * background thread reads 4-byte status packets from an interrupt endpoint and routes them to
 * per-module control blocks or to public event handlers. A "slow" command gets a reply of code 0
 * with negative data, and the caller then blocks on its module block until the thread delivers the
 * completion event. A manual-reset event, created signalled, marks the thread as stopped;
 * StatusAnswerReceive_Start must run first, or every slow wait fails at once.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Usb;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;


namespace MelraVex.Hardware.Devices.Base
{
	public abstract class ControlBusBase : IDisposable
	{
		#region Public

		/// <summary>
		/// The module address fills the upper 4 bits of the first frame byte, which gives 16
		/// possible addresses (0..15).
		/// </summary>
		public const int MODULES_ADDRESSES_COUNT = 16;

		public ControlBusBase(IUsbEndpointInterruptIn StatusAnswerReceiveEndpoint)
		{
			statusAnswerReceiveEndpoint = StatusAnswerReceiveEndpoint;
		}

		/// <summary>
		/// The status thread's finally block calls Set on pullingThreadIsNotRunningEvent, so
		/// StatusAnswerReceive_Stop has to finish before this disposes that event.
		/// </summary>
		public void Dispose()
		{
			pullingThreadIsNotRunningEvent.Dispose();

			for (int i = 0; i < MODULES_ADDRESSES_COUNT; i++)
				mcb_list[i]?.Dispose();
		}


		/// <summary>
		/// Appends the two error counters kept in debugData; derived classes can override this to
		/// add their own figures.
		/// </summary>
		public virtual void debugCreateStatisticsText(StringBuilder sb)
		{
			debugData.ToText(sb);
		}


		public ModeEnum CurentMode => curentMode;
		/// <summary>
		/// The mode reads Unknown while the derived switch runs, so if setIdleMode throws,
		/// CurentMode stays Unknown rather than keeping the old mode.
		/// </summary>
		public void SetIdleMode()
		{
			curentMode = ModeEnum.Unknown;

			setIdleMode();

			curentMode = ModeEnum.Idle;
		}

		public void SetWorkMode(IList<int> pollingTable)
		{
			// Accepts 1 to 32 entries (twice the address count); the derived setWorkMode decides
			// what each entry means.
			if (pollingTable.Count < 1 || pollingTable.Count > MODULES_ADDRESSES_COUNT * 2)
				throw new ArgumentException();

			curentMode = ModeEnum.Unknown;

			setWorkMode(pollingTable);

			curentMode = ModeEnum.Work;
		}

		public void SetDebugMode(Debug_ControlBus_DebugModeParams mode)
		{
			curentMode = ModeEnum.Unknown;

			setDebugMode(mode);

			curentMode = ModeEnum.Debug;
		}
		

		/// <summary>
		/// noRetData is passed on as responseIsStatus: true means the module should answer with a
		/// status (0 on success), false means it should answer with data.
		/// </summary>
		public ushort WorkMode_ShortCmdShortAnswer(
			int moduleAddr,
			bool noRetData,
			byte cmdCode,
			ushort cmdData)
		{
			return workMode_ShortCmdShortAnswer(moduleAddr, noRetData, cmdCode, cmdData, false, false);
		}
		/// <summary>
		/// The cast keeps the bit pattern, so -1 is sent as 0xFFFF.
		/// </summary>
		public ushort WorkMode_ShortCmdShortAnswer(
			int moduleAddr,
			bool noRetData,
			byte cmdCode,
			short cmdData)
		{
			return workMode_ShortCmdShortAnswer(moduleAddr, noRetData, cmdCode, (ushort)cmdData, false, false);
		}
		/// <summary>
		/// Shared core of the short-command paths; isGoToActiveStateCmd and failRespAlternativeExc
		/// are set only by WorkMode_GoToActiveMode.
		/// </summary>
		private ushort workMode_ShortCmdShortAnswer(
			int moduleAddr,
			bool responseIsStatus,
			byte cmdCode,
			ushort cmdData,
			bool isGoToActiveStateCmd,
			bool failRespAlternativeExc)
		{
			if (moduleAddr < 0 || moduleAddr >= MODULES_ADDRESSES_COUNT) throw new ArgumentOutOfRangeException();
			// Codes 0..14 are allowed; 15 in the low nibble marks a long command or a long answer.
			if (cmdCode < 0 || cmdCode > 14) throw new ArgumentOutOfRangeException();


			// Example: module 3, code 5, data 0x1234 gives 0x35 + 0x34 + 0x12 = 0x7B as the
			// checksum, wValue 0x3435 and wIndex 0x7B12. In byte order the frame is address/code,
			// data low, data high, checksum.
			int chkSum = (moduleAddr << 4) | cmdCode;
			chkSum = ((chkSum + (cmdData & 0x00FF)) + (cmdData >> 8)) & 0x00FF;

			ushort wValue = (ushort)((moduleAddr << 4) | cmdCode | ((cmdData & 0x00FF) << 8));
			ushort wIndex = (ushort)((cmdData >> 8) | (chkSum << 8));

			moduleControlBlock mcb = get_mcb(moduleAddr);

			// The wait state is armed before sending, so a completion event the status thread gets
			// before SlowCmd_ResultWaitAndCheck starts still sets the auto-reset event and is not
			// lost.
			mcb.SlowCmd_Begin(isGoToActiveStateCmd);
			try
			{
				// Every failed check throws while r is still 0, so the first bad reply ends the
				// call and the loop never sends a second time.
				for (int r = 0; ; ++r)
				{
					WorkMode_SendShortCommand(wValue, wIndex, new ArraySegment<byte>(cmdResponseBuffer, 0, 4), out int nBytes);

					try
					{
						if (nBytes != 4) throw new failedResponseException("bytes count");

						// A short reply is address/code, data low, data high, then a checksum
						// equal to the low byte of the sum of the first three bytes.
						if (((cmdResponseBuffer[0] + cmdResponseBuffer[1] + cmdResponseBuffer[2]) & 0x00FF) != cmdResponseBuffer[3])
							throw new failedResponseException("check sum");

						if ((cmdResponseBuffer[0] >> 4) != moduleAddr)
							throw new failedResponseException("address field");

						int respCode = cmdResponseBuffer[0] & 0x0F;
						// The reply data is read as signed so that a negative value can mark a
						// slow command.
						short answerCmdData = BinaryConverter.ToSInt16_LittleEndian(cmdResponseBuffer, 1);

						//ошибка устройства
						if (respCode == 0)
						{
							// Code 0 with data 0 means the command finished with success status
							// and there is no data.
							if (answerCmdData == 0)
							{
								if (isGoToActiveStateCmd) throw new DeviceInterfaceErrorNsException(
									new DeviceErrorDescriptor("Command to change to active mode should be prolonged."));

								if (!responseIsStatus) throw new failedResponseException("expected data");
								return 0;
							}

							if (answerCmdData < 0)
							{
								// Negative data asks for a wait; for example -500 gives a timeout
								// of 500 + 1000 = 1500 ms. The result then comes from the
								// completion event.
								return mcb.SlowCmd_ResultWaitAndCheck(cmdCode, cmdData, -answerCmdData + 1000, responseIsStatus);
							}


							// A positive value under code 0 is a module error code and is raised
							// as a status error, not counted as a bad reply.
							throw new ModuleTStatusErrorException(
								(ushort)answerCmdData,
								string.Format(
									"Module returned an error. Module: {0}. Short command: {1} ({2}). Error: {3}."
									, moduleAddr
									, cmdCode
									, cmdData
									, answerCmdData));
						}

						//короткий ответ
						if (respCode == cmdCode)
						{
							// Going to active mode has to go through the slow-command path, so a
							// direct data answer is refused here.
							if (isGoToActiveStateCmd) throw new DeviceInterfaceErrorNsException(
								new DeviceErrorDescriptor("Command to change to active mode should be prolonged."));

							if (responseIsStatus) throw new failedResponseException("expected status");
							return (ushort)answerCmdData;
						}

						//длинного нет
						if (respCode == 0xF)
							throw new failedResponseException("expected short response");

						//не тот короткий ответ
						throw new failedResponseException("the command and response code do not match");
					}
					catch (failedResponseException e)
					{
						// In this mode a bad reply raises the private FailedResponse, which
						// WorkMode_GoToActiveMode catches; the error counter is not raised.
						if (failRespAlternativeExc)
						{
							if (r <= 0)
								throw new FailedResponse();
						}
						else
						{
							debugData.ControlBusCmdAnswerErrorCount++;

							if (r <= 0)
								throw new MalfunctionNsException(
									new DeviceErrorDescriptor(
										string.Format("Failed to get correct short response from the module {0} on a short command {1} ({2}). Error: {3}. Response: {4}."
										, moduleAddr, cmdCode, cmdData, e.Message, formatResponse(nBytes, cmdResponseBuffer))));
						}
					}
				}

			}
			finally { mcb.SlowCmd_End(); }
		}
		/// <summary>
		/// Always prints the first four buffer bytes, whatever count is, so that short replies can
		/// be read too.
		/// </summary>
		static string formatResponse(int count, byte[] data)
		{
			return string.Format("bytes count = {0}, data = (0x{1:X2}, 0x{2:X2}, 0x{3:X2}, 0x{4:X2})", count, data[0], data[1], data[2], data[3]);
		}

		public void WorkMode_ShortCmdLongAnswer(
			int moduleAddr,
			byte cmdCode,
			short cmdData,
			int responseDataSize,
			Action<SubArray<byte>> answerHandler)
		{
			WorkMode_ShortCmdLongAnswer(moduleAddr, cmdCode, (ushort)cmdData, responseDataSize, answerHandler);
		}
		/// <summary>
		/// This uses the same 4-byte frame as short commands, but the reply may be a long packet of
		/// responseDataSize + 3 bytes.
		/// </summary>
		public void WorkMode_ShortCmdLongAnswer(
			int moduleAddr,
			byte cmdCode,
			ushort cmdData,
			int responseDataSize,
			Action<SubArray<byte>> answerHandler)
		{
			// At most 256 data bytes: the reply buffer holds 256 plus code, length and checksum
			// bytes, and the length field stores size minus 1 so that 256 fits in a byte.
			if (responseDataSize < 1 || responseDataSize > 256) throw new ArgumentOutOfRangeException();
			if (answerHandler == null) throw new ArgumentNullException();
			if (moduleAddr < 0 || moduleAddr >= MODULES_ADDRESSES_COUNT) throw new ArgumentOutOfRangeException();
			if (cmdCode < 0 || cmdCode > 14) throw new ArgumentOutOfRangeException();


			int chkSum = (moduleAddr << 4) | cmdCode;
			chkSum = ((chkSum + (cmdData & 0x00FF)) + (cmdData >> 8)) & 0x00FF;

			ushort wValue = (ushort)((moduleAddr << 4) | cmdCode | ((cmdData & 0x00FF) << 8));
			ushort wIndex = (ushort)((cmdData >> 8) | (chkSum << 8));


			for (int r = 0; ; ++r)
			{
				WorkMode_SendShortCommand(wValue, wIndex, new ArraySegment<byte>(cmdResponseBuffer, 0, responseDataSize + 3), out int nBytes);

				try
				{
					// Either the full long packet or a 4-byte short packet (error or unexpected
					// code) is accepted at this point; the code nibble then decides which one it
					// is.
					if (!(nBytes == (responseDataSize + 3) || nBytes == 4)) throw new failedResponseException(string.Format("bytes count (expected: {0}, received: {1})", responseDataSize + 3, nBytes));

					{
						chkSum = 0;
						// The checksum covers every byte but the last; for a 4-byte reply that is
						// bytes 0..2.
						for (int i = nBytes - 2; i >= 0; i--)
							chkSum += cmdResponseBuffer[i];

						chkSum &= 0xFF;
						if (chkSum != cmdResponseBuffer[nBytes - 1])
							throw new failedResponseException("check sum");
					}

					// Only the address nibble is compared; the low nibble is checked in the switch
					// below.
					if ((cmdResponseBuffer[0] & 0xF0) != (wValue & 0xF0))
						throw new failedResponseException("address field");

					switch (cmdResponseBuffer[0] & 0x0F)
					{
						case 0xF: //длинный ответ
							{
								// For example, a 16-byte answer must carry 15 in the length field.
								if (cmdResponseBuffer[1] != (responseDataSize - 1))
									throw new failedResponseException("len field");

								// The handler gets a view into the shared reply buffer, so it has
								// to read the data before the next command reuses the buffer.
								answerHandler(new SubArray<byte>(cmdResponseBuffer, 2, responseDataSize));
								return;
							}

						case 0x00: //ошибка
							{
								// Error replies are only valid as 4-byte packets.
								if (nBytes != 4)
									throw new failedResponseException("bytes count");

								short answerCmdData = BinaryConverter.ToSInt16_LittleEndian(cmdResponseBuffer, 1);

								// Zero or a slow-command marker is not a valid answer to a command
								// that expects long data, so it counts as a bad reply.
								if (answerCmdData <= 0)
									throw new failedResponseException("expected long response");

								throw new ModuleTStatusErrorException(
									(ushort)answerCmdData,
									string.Format(
										"Module returned an error. Module: {0}. Short command: {1} ({2}). Error: {3}."
										, moduleAddr
										, cmdCode
										, cmdData
										, answerCmdData));
							}

						default: //не тот ответ
							{
								//Сделано из-за штатива, т.к. EMG.Stim больше не присылает ошибки.
								if (nBytes != 4)
									throw new failedResponseException("bytes count");

								throw new failedResponseException("expected long response");
							}
					}
				}
				catch (failedResponseException e)
				{
					debugData.ControlBusCmdAnswerErrorCount++;

					if (r <= 0)
						throw new MalfunctionNsException(
							new DeviceErrorDescriptor(
								string.Format("Failed to get correct long response from the module {0} on a short command {1} ({2}). Error: {3}. Response: {4}."
								, moduleAddr, cmdCode, cmdData, e.Message, formatResponse(nBytes, cmdResponseBuffer))));
				}
			}
		}

		/// <summary>
		/// The frame is size, command code, data and checksum. The address byte (module in the
		/// upper nibble, 15 in the lower) goes out separately as wValue.
		/// </summary>
		public ushort WorkMode_LongCmdShortAnswer(
			int moduleAddr,
			bool responseIsStatus,
			byte cmdCode,
			int cmdDataSize,
			Action<SubArray<byte>> cmdDataProvider)
		{
			if (moduleAddr < 0 || moduleAddr >= MODULES_ADDRESSES_COUNT) throw new ArgumentOutOfRangeException();
			// 255 data bytes plus size, code and checksum fill the 258-byte send buffer; with size
			// 0 the provider is never called and may be null.
			if (cmdDataSize < 0 || cmdDataSize > 255) throw new ArgumentOutOfRangeException();

			cmdSendBuffer[0] = (byte)cmdDataSize;
			cmdSendBuffer[1] = cmdCode;
			if (cmdDataSize > 0)
				cmdDataProvider(new SubArray<byte>(cmdSendBuffer, 2, cmdDataSize));

			// Example: module 3 gives 0x3F.
			byte cmd_addr = (byte)((moduleAddr << 4) | 15);

			int chkSum = cmd_addr;
			// The checksum adds the address byte to buffer bytes 0..1+size. For 2 data bytes on
			// module 3 it is 0x3F + 2 + code + d0 + d1, masked to 8 bits.
			for (int i = 1 + cmdDataSize; i >= 0; i--)
				chkSum += cmdSendBuffer[i];

			chkSum &= 0xFF;

			cmdSendBuffer[cmdDataSize + 2] = (byte)chkSum;


			moduleControlBlock mcb = get_mcb(moduleAddr);

			mcb.SlowCmd_Begin(false);

			try
			{
				for (int r = 0; ; ++r)
				{
					// The value passed as wIndex is the expected reply length: 4 here,
					// responseDataSize + 3 in the long-answer variant.
					SendLongCommandAndReciveAnswer(cmd_addr, 4, new ArraySegment<byte>(cmdSendBuffer, 0, cmdDataSize + 3)
					, new ArraySegment<byte>(cmdResponseBuffer, 0, 4), out int nBytes);

					try
					{
						if (nBytes != 4)
							throw new failedResponseException("bytes count");

						if (((cmdResponseBuffer[0] + cmdResponseBuffer[1] + cmdResponseBuffer[2]) & 0x00FF) != cmdResponseBuffer[3])
							throw new failedResponseException("check sum");

						if ((cmdResponseBuffer[0] >> 4) != moduleAddr)
							throw new failedResponseException("address field");

						short answerCmdData = BinaryConverter.ToSInt16_LittleEndian(cmdResponseBuffer, 1);

						// For long commands a data answer uses code 0xE, not the command code as
						// in the short path.
						switch (cmdResponseBuffer[0] & 0x0F)
						{
							//результат
							case 0:
								if (answerCmdData == 0)
								{
									if (!responseIsStatus) throw new failedResponseException("expected data");
									return 0;
								}

								if (answerCmdData < 0)
								{
									// Passing null cmdData makes the timeout and error texts use
									// the long-command wording.
									return mcb.SlowCmd_ResultWaitAndCheck(cmdCode, null, -answerCmdData + 1000, responseIsStatus);
								}

								throw new ModuleTStatusErrorException(
										(ushort)answerCmdData,
										string.Format("Module returned an error. Module: {0}. Long command: {1}. Error: {2}."
										, moduleAddr
										, cmdCode
										, answerCmdData));

							//короткий ответ
							case 0xE:
								// A status was asked for, so a data answer is treated as a bad
								// reply.
								if (responseIsStatus) throw new failedResponseException("expected status");
								return (ushort)answerCmdData;

							//длинного нет
							case 0xF:
								throw new failedResponseException("expected short response");

							//не тот короткий ответ
							default:
								throw new failedResponseException("expected response to a long command");
						}
					}
					catch (failedResponseException e)
					{
						debugData.ControlBusCmdAnswerErrorCount++;

						if (r <= 0)
							throw new MalfunctionNsException(
								new DeviceErrorDescriptor(
									string.Format("Failed to get correct short response from the module {0} on a long command {1}. Error: {2}. Response: {3}."
									, moduleAddr, cmdCode, e.Message, formatResponse(nBytes, cmdResponseBuffer))));
					}
				}
			}
			finally { mcb.SlowCmd_End(); }
		}

		/// <summary>
		/// Unlike WorkMode_LongCmdShortAnswer, this path arms no slow-command wait, so a negative
		/// error value is rejected as a bad reply.
		/// </summary>
		public void WorkMode_LongCmdLongAnswer(
			int moduleAddr,
			byte cmdCode,
			int cmdDataSize,
			Action<SubArray<byte>> cmdDataProvider,
			int responseDataSize,
			Action<SubArray<byte>> answerHandler)
		{
			if (responseDataSize < 1 || responseDataSize > 256) throw new ArgumentOutOfRangeException();
			if (answerHandler == null) throw new ArgumentNullException();
			if (moduleAddr < 0 || moduleAddr >= MODULES_ADDRESSES_COUNT) throw new ArgumentOutOfRangeException();
			if (cmdDataSize < 0 || cmdDataSize > 255) throw new ArgumentOutOfRangeException();


			cmdSendBuffer[0] = (byte)cmdDataSize;
			cmdSendBuffer[1] = cmdCode;
			if (cmdDataSize > 0)
				cmdDataProvider(new SubArray<byte>(cmdSendBuffer, 2, cmdDataSize));

			byte cmd_addr = (byte)((moduleAddr << 4) | 15);

			int chkSum = cmd_addr;
			for (int i = 1 + cmdDataSize; i >= 0; i--)
				chkSum += cmdSendBuffer[i];

			chkSum &= 0xFF;

			cmdSendBuffer[cmdDataSize + 2] = (byte)chkSum;

			for (int r = 0; ; ++r)
			{
				SendLongCommandAndReciveAnswer(cmd_addr, (ushort)(responseDataSize + 3)
				, new ArraySegment<byte>(cmdSendBuffer, 0, cmdDataSize + 3)
				, new ArraySegment<byte>(cmdResponseBuffer, 0, responseDataSize + 3), out int nBytes);


				try
				{
					// The length, checksum and address checks and the code switch below follow
					// WorkMode_ShortCmdLongAnswer, with cmd_addr as the address source.
					if (!(nBytes == (responseDataSize + 3) || nBytes == 4)) throw new failedResponseException("bytes count");


					chkSum = 0;
					for (int i = nBytes - 2; i >= 0; i--)
						chkSum += cmdResponseBuffer[i];

					chkSum &= 0xFF;
					if (chkSum != cmdResponseBuffer[nBytes - 1])
						throw new failedResponseException("chek sum");

					if ((cmdResponseBuffer[0] & 0xF0) != (cmd_addr & 0xF0))
						throw new failedResponseException("address field");


					switch (cmdResponseBuffer[0] & 0x0F)
					{
						//длинный ответ
						case 0xF:
							{
								if (cmdResponseBuffer[1] != (responseDataSize - 1))
									throw new failedResponseException("len field");

								answerHandler(new SubArray<byte>(cmdResponseBuffer, 2, responseDataSize));
								return;
							}

						//ошибка
						case 0:
							{
								if (nBytes != 4)
									throw new failedResponseException("bytes count");


								short answerCmdData = BinaryConverter.ToSInt16_LittleEndian(cmdResponseBuffer, 1);

								if (answerCmdData <= 0)
									throw new failedResponseException("expected long response");

								throw new ModuleTStatusErrorException(
									(ushort)answerCmdData,
									string.Format("Module returned an error. Module: {0}. Long command: {1}. Error: {2}."
									, moduleAddr
									, cmdCode
									, answerCmdData));
							}

						//не тот ответ
						default:
							{
								//Сделано из-за штатива, т.к. EMG.Stim больше не присылает ошибки.
								if (nBytes != 4)
									throw new failedResponseException("bytes count");

								throw new failedResponseException("expected long response");
							}
					}
				}
				catch (failedResponseException e)
				{
					debugData.ControlBusCmdAnswerErrorCount++;

					if (r <= 0)
						throw new MalfunctionNsException(
							new DeviceErrorDescriptor(
								string.Format("Failed to get correct long response from the module {0} on a long command {1}. Error: {2}. Response: {3}."
								, moduleAddr, cmdCode, e.Message, formatResponse(nBytes, cmdResponseBuffer))));
				}
			}
		}



		#endregion

		#region Private

		/// <summary>
		/// Used only inside this class: the catch blocks count it and turn it into
		/// MalfunctionNsException with the module, command and raw reply. It is also thrown from
		/// SlowCmd_ResultWaitAndCheck, which runs inside those try blocks.
		/// </summary>
		private class failedResponseException : Exception { public failedResponseException(string msg) : base(msg) { } }
		/// <summary>
		/// Thrown only on the go-to-active first attempt so that the caller can tell a bad reply
		/// apart from other failures.
		/// </summary>
		private class FailedResponse : Exception { public FailedResponse() { } }

		/// <summary>
		/// The command methods raise the answer error counter; the status thread raises the
		/// checksum counter.
		/// </summary>
		private struct debugDataStruct
		{
			public int ControlBusCmdAnswerErrorCount;
			public int ControlBusStatusAnswerChecksumErrorCount;

			public void ToText(StringBuilder sb)
			{
				sb.AppendLine();
				sb.Append("Control bus"); sb.AppendLine();
				sb.Append("   command answer error count: .......... "); sb.AppendLine(ControlBusCmdAnswerErrorCount.ToString());
				sb.Append("   status answer checksum error count: .. "); sb.AppendLine(ControlBusStatusAnswerChecksumErrorCount.ToString());
				sb.AppendLine();
			}
		}
		/// <summary>
		/// A field of struct type, so the ++ operations change the stored counters in place.
		/// </summary>
		private debugDataStruct debugData;


		public enum ModeEnum
		{
			Unknown,
			Idle,
			Work,
			Debug
		}
		/// <summary>
		/// Unknown until the first mode change finishes, and again during each change.
		/// </summary>
		private ModeEnum curentMode = ModeEnum.Unknown;


		protected abstract void setIdleMode();
		protected abstract void setWorkMode(IList<int> pollingTable);
		protected abstract void setDebugMode(Debug_ControlBus_DebugModeParams mode);
		/// <summary>
		/// Raw transfer calls for debug mode; the derived class decides what the buffers carry.
		/// </summary>
		public abstract void DebugMode_Send(ArraySegment<byte> buffer);
		public abstract int DebugMode_Receive(ArraySegment<byte> buffer);
		public abstract string WorkMode_GetStatusAnswerErrors(bool isClear);
		private const int CmdRepeatCountDefaultValue = 0;


		/// <summary>
		/// 258 bytes: size, code, up to 255 data bytes and the checksum of a long command.
		/// </summary>
		private readonly byte[] cmdSendBuffer = new byte[258];
		/// <summary>
		/// 259 bytes: code, length, up to 256 data bytes and the checksum of a long answer.
		/// </summary>
		private readonly byte[] cmdResponseBuffer = new byte[259];
		/// <summary>
		/// The derived class sends the short frame and fills buffer with the reply, setting nBytes
		/// to the number of bytes received; the checks in the callers rely on that count.
		/// </summary>
		protected abstract void WorkMode_SendShortCommand(ushort wValue, ushort wIndex, ArraySegment<byte> buffer, out int nBytes);
		/// <summary>
		/// Sends the long frame with wValue as the address byte and reads the reply into
		/// CmdAnswerBuffer, setting nBytesCmdAnswer.
		/// </summary>
		protected abstract void SendLongCommandAndReciveAnswer(ushort wValue, ushort wIndex, ArraySegment<byte> CmdSendBuffer, ArraySegment<byte> CmdAnswerBuffer, out int nBytesCmdAnswer);


		#region Модули

		const int MODULES_COUNT_MAX = 16;

		private readonly IUsbEndpointInterruptIn statusAnswerReceiveEndpoint;

		/// <summary>
		/// Non-null exactly while a thread started by StatusAnswerReceive_Start has not been joined
		/// by StatusAnswerReceive_Stop.
		/// </summary>
		private Thread statusAnswerReceiveThread;
		/// <summary>
		/// Volatile so that the status thread sees a stop request set by another thread without a
		/// lock.
		/// </summary>
		private volatile bool statusAnswerReceiveCancelRequest;

		/// <summary>
		/// Only one status thread can run at a time; a second start without a stop throws.
		/// </summary>
		public void StatusAnswerReceive_Start()
		{
			if (statusAnswerReceiveThread != null)
				throw new Exception();

			statusAnswerReceiveEndpoint.ResetPipeThrow();

			// Clears any slow-command wait left from an earlier session, so a module block does
			// not start out waiting.
			foreach (var mcb in mcb_list)
				mcb?.SlowCmd_End();

			statusAnswerReceiveCancelRequest = false;

			// Clearing the not-running event lets slow waits and error-handler attaches go ahead
			// while the thread is alive.
			if (!pullingThreadIsNotRunningEvent.Reset()) throw new Exception();
			statusAnswerReceiveThread = new Thread(modulesPullingThreadMethod);

			// Highest priority keeps the interrupt endpoint drained so that completion events
			// reach waiting callers quickly.
			statusAnswerReceiveThread.Priority = ThreadPriority.Highest;
			statusAnswerReceiveThread.Start();
		}
		/// <summary>
		/// Does nothing when no thread is running, so it can be called more than once.
		/// </summary>
		public void StatusAnswerReceive_Stop()
		{
			if (statusAnswerReceiveThread == null)
				return;

			statusAnswerReceiveCancelRequest = true;

			// Aborting the pipe wakes the thread from a blocked read; a device error from the
			// abort is ignored because the thread's exit is what matters.
			try { statusAnswerReceiveEndpoint.AbortPipeThrow(); } catch (DeviceErrorException) { }
			statusAnswerReceiveThread.Join();
			// Clearing the field lets StatusAnswerReceive_Start be called again.
			statusAnswerReceiveThread = null;
		}

		public bool StatusAnswerReceive_IsRun => statusAnswerReceiveThread != null;


		private void modulesPullingThreadMethod()
		{
			try
			{
				// One buffer sized to the endpoint's max packet; one read can bring several 4-byte
				// records.
				var statusAnswerReceiveBuffer = new byte[statusAnswerReceiveEndpoint.UsbEndpointDescriptor.MaxPacketSize];

				while (true)
				{
					if (statusAnswerReceiveCancelRequest)
						return;

					int nBytes = statusAnswerReceiveEndpoint.ReadDataThrow(new ArraySegment<byte>(statusAnswerReceiveBuffer));

					// The flag is checked again after the read, so a read cut short by the pipe
					// abort ends the thread quietly.
					if (statusAnswerReceiveCancelRequest)
						return;

					// Records are exactly 4 bytes long, so a count that is zero or not a multiple
					// of 4 cannot be split into records.
					if (nBytes == 0 || (nBytes & 3) != 0)
						throw new DeviceInterfaceErrorNsException();

					int i = 0;
					do
					{
						// Record layout: address in the upper nibble and event code in the lower,
						// data low, data high, checksum. Example: 0x21, 0x05, 0x00, 0x26 is module
						// 2, event 1, status 5.
						byte pktB = statusAnswerReceiveBuffer[i++];
						byte pktEventData0 = statusAnswerReceiveBuffer[i++];
						byte pktEventData1 = statusAnswerReceiveBuffer[i++];
						byte pktCS = statusAnswerReceiveBuffer[i++];

						if (((pktB + pktEventData0 + pktEventData1) & 0xFF) != pktCS)
						{
							debugData.ControlBusStatusAnswerChecksumErrorCount++;
							// In a do-while, continue jumps to the loop condition; i has already
							// moved 4 bytes, so the next record is read.
							continue;
						}

						int moduleAddr = pktB >> 4;

						byte eventCode = (byte)(pktB & 0x0F);
						ushort eventData = (ushort)(pktEventData0 | (pktEventData1 << 8));

						// Event 0 carries module state, 1 a slow-command status, 0xE slow-command
						// data; other codes go to the public handler table. A module with no
						// control block yet ignores events 0, 1 and 0xE.
						switch (eventCode)
						{
							case 0:
								{
									mcb_list[moduleAddr]?.HandleEventZero(eventData);
									break;
								}
							case 1:
								{
									mcb_list[moduleAddr]?.HandleEvent_SlowCmdCompleted(eventData, false);
									break;
								}
							case 0xE:
								{
									mcb_list[moduleAddr]?.HandleEvent_SlowCmdCompleted(eventData, true);
									break;
								}
							default:
								{
									moduleAsyncEventHandlers[moduleAddr]?.Invoke(eventCode, eventData);
									break;
								}
						}

					}
					while (i != nBytes);
				}

			}
			catch (DeviceErrorException e)
			{
				// Errors caused by the stop request are expected and are not reported.
				if (statusAnswerReceiveCancelRequest) return;
				deviceAsyncErrorHandle(new DeviceErrorInfo(e, false));
			}
			finally
			{
				// This runs on every exit, whether stopped, failed or by an unexpected exception.
				// Signalling the event ends all pending slow and passive-state waits.
				var ded = new DeviceErrorDescriptor("Modules pulling thread completed the work.");

				// This takes the same lock as ModuleAsyncErrorHandlerAttach, so an attach either
				// sees the thread already stopped and throws, or its handler gets this notice.
				lock (pullingThreadIsNotRunningEvent)
				{
					if (!pullingThreadIsNotRunningEvent.Set()) throw new Exception();

					foreach (var mcb in mcb_list)
						mcb?.ErrorHandler_InvokeAsync(ded);
				}
			}
		}

		/// <summary>
		/// Indexed by module address and called on the status thread for event codes other than 0,
		/// 1 and 0xE, so handlers should return quickly.
		/// </summary>
		public readonly Action<byte, ushort>[] moduleAsyncEventHandlers = new Action<byte, ushort>[MODULES_ADDRESSES_COUNT];
		protected abstract void deviceAsyncErrorHandle(DeviceErrorInfo ei);

		/// <summary>
		/// Requires a running status thread, since otherwise nothing could ever call the handler.
		/// </summary>
		public void ModuleAsyncErrorHandlerAttach(int moduleAddr, Action<DeviceErrorInfo> handler)
		{
			if (handler == null) throw new ArgumentNullException(nameof(handler));

			lock (pullingThreadIsNotRunningEvent)
			{
				if (pullingThreadIsNotRunningEvent.WaitOne(0))
					throw new MalfunctionNsException(new DeviceErrorDescriptor("Modules pulling thread is not work."));

				var mcb = get_mcb(moduleAddr);
				mcb.ErrorHandler_Attach(handler);
			}
		}
		public void ModuleAsyncErrorHandlerDetach(int moduleAddr)
		{
			// Does nothing for a module that has never been used.
			mcb_list[moduleAddr]?.ErrorHandler_Detach();
		}


		#region Функционал каждого модуля

		/// <summary>
		/// Filled lazily by get_mcb; null entries mean the address has not been used yet.
		/// </summary>
		private readonly moduleControlBlock[] mcb_list = new moduleControlBlock[MODULES_ADDRESSES_COUNT];
		private moduleControlBlock get_mcb(int moduleAddr)
		{
			var mcb = mcb_list[moduleAddr];
			if (mcb == null)
			{
				// Each block gets the shared not-running event so that its waits also end when the
				// status thread stops.
				mcb = new moduleControlBlock(moduleAddr, pullingThreadIsNotRunningEvent);
				mcb_list[moduleAddr] = mcb;
			}

			return mcb;
		}

		/// <summary>
		/// Command 14 is the go-to-active request, and it must be answered as a slow command. If
		/// the first reply is malformed, the method waits for the module's passive-state message
		/// and then sends the request again with normal error reporting. A timeout during that wait
		/// does not throw; the second attempt goes ahead anyway.
		/// </summary>
		public void WorkMode_GoToActiveMode(int moduleAddr, int waitTimeoutMs = 5000)
		{
			try
			{
				workMode_ShortCmdShortAnswer(moduleAddr, true, 14, 0, true, true);
				return;
			}
			catch (FailedResponse) { }

			var mcb = get_mcb(moduleAddr);
			mcb.WaitPassiveStateEvent(waitTimeoutMs);

			workMode_ShortCmdShortAnswer(moduleAddr, true, 14, 0, true, false);
		}

		//закончил работу поток опроса
		private readonly ManualResetEvent pullingThreadIsNotRunningEvent = new ManualResetEvent(true);

		#region Общий функционал модулей
		/// <summary>
		/// Holds one module's slow-command and passive-state wait state. The status thread writes
		/// this state and the caller's thread reads it, under waitStateLockObj, and both
		/// notification flags are one-shot.
		/// </summary>
		private class moduleControlBlock : IDisposable
		{
			public readonly int moduleAddr;

			public moduleControlBlock(int moduleAddr, ManualResetEvent pullingThreadIsNotRunningEvent)
			{
				this.moduleAddr = moduleAddr;
				this.pullingThreadIsNotRunningEvent = pullingThreadIsNotRunningEvent;
			}
			public void Dispose()
			{
				waitEvent.Dispose();
			}

			private readonly ManualResetEvent pullingThreadIsNotRunningEvent;



			/// <summary>
			/// Runs the handler on the thread pool so the status thread never blocks in user code.
			/// The lock keeps handler calls one at a time, and once ErrorHandler_Detach returns,
			/// later queued calls find the handler null.
			/// </summary>
			public void ErrorHandler_InvokeAsync(DeviceErrorDescriptor ded)
			{
				if (moduleAsyncErrorHandler == null)
					return;

				if (!ThreadPool.QueueUserWorkItem((state) =>
				{
					lock (errorHandlerLockObj)
					{
						moduleAsyncErrorHandler?.Invoke(new DeviceErrorInfo(ded, false));
					}
				}))
					throw new Exception();
			}

			public void ErrorHandler_Attach(Action<DeviceErrorInfo> handler)
			{
				lock (errorHandlerLockObj)
				{
					// Both one-shot notices start disarmed; they are armed again only by a
					// successful go-to-active completion in HandleEvent_SlowCmdCompleted.
					moduleNotAnswerErrorMsgHandleEnable = false;
					moduleIsInPassiveStateMsgHandleEnable = false;

					moduleAsyncErrorHandler = handler;
				}
			}
			public void ErrorHandler_Detach()
			{
				lock (errorHandlerLockObj)
				{
					moduleAsyncErrorHandler = null;
				}
			}
			/// <summary>
			/// When set, the next "module does not respond" event is reported once through the
			/// error handler and the flag is cleared.
			/// </summary>
			public bool moduleNotAnswerErrorMsgHandleEnable;
			public bool moduleIsInPassiveStateMsgHandleEnable;
			private Action<DeviceErrorInfo> moduleAsyncErrorHandler;
			/// <summary>
			/// Set by a no-response event during a slow command, so that SlowCmd_End can report it
			/// afterwards rather than during the wait.
			/// </summary>
			private bool isModuleNotAnswerMsgRecivedDuringOperation;



			/// <summary>
			/// 0xFFFF is treated as "module does not respond". Any other value is a state message:
			/// it ends a passive-state wait, or ends a slow wait with a passive-state result unless
			/// the wait is for a go-to-active command.
			/// </summary>
			public void HandleEventZero(ushort eventData)
			{
				lock (waitStateLockObj)
				{
					if (eventData == 0xFFFF)
					{
						if (waitState == waitStateEnum.WaitSlowOperatonCompletionMsg)
							isModuleNotAnswerMsgRecivedDuringOperation = true;
						else
						{
							if (moduleNotAnswerErrorMsgHandleEnable)
							{
								moduleNotAnswerErrorMsgHandleEnable = false;
								ErrorHandler_InvokeAsync(new DeviceErrorDescriptor(
									string.Format("The module does not respond. Module: {0}.", moduleAddr)));
							}
						}
					}
					else
					{
						switch (waitState)
						{
							//Сообщение модуля об окончании внут.тестировки, переводящее из пассивного в активное состояние
							case waitStateEnum.WaitPassiveStateMsg:
								{
									waitState = waitStateEnum.None;

									if (!waitEvent.Set())
										throw new Exception();
									break;
								}

							//Сообщение обизменении статуса модуля (перешел в пассивное состояние) 
							//Модуль самостоятельно сбрасывается если в течении 2.1+-0.2 секунд нет команд
							//Встостоянии паузы 3.0 секунды, после этого переходит в пассивное состояние, если рук. сбросится - сообщит eventData
							case waitStateEnum.WaitSlowOperatonCompletionMsg:
								{
									//во время вывода из пассивного состояния не ждем события
									//(тут нету возможности исегать перевод модуля в пассивное состояние по этой причине
									//кроме как сбросить уведомление об этом при попытке вывести из пассивного состояния)
									if (!isGoToActiveStateCmd)
									{
										waitState = waitStateEnum.None;

										slowCmdResulType = slowCmdResulTypeEnum.PassiveStateStatus;
										slowCmdResult = eventData;

										if (!waitEvent.Set())
											throw new Exception();
									}
									break;
								}
						}

						//перешел в пассивное сосотояние без указания пользователя
						if (moduleIsInPassiveStateMsgHandleEnable)
						{
							moduleIsInPassiveStateMsgHandleEnable = false;
							ErrorHandler_InvokeAsync(new DeviceErrorDescriptor(
								string.Format("The module is in a passive state. Module: {0}. Status: {1}", moduleAddr, eventData)));
						}
					}
				}
			}


			#region Ожидание сообщения модуля об окончании внут.тестировки, переводящее из пассивного в активное состояние

			/// <summary>
			/// Ends normally on the message or on timeout, and throws only if the status thread has
			/// stopped; the caller retries either way.
			/// </summary>
			public void WaitPassiveStateEvent(int waitTimeoutMs)
			{
				lock (waitStateLockObj)
				{
					if (!waitEvent.Reset())
						throw new Exception();

					waitState = waitStateEnum.WaitPassiveStateMsg;
				}


				// When both handles are signalled, WaitAny returns the lowest index, so a message
				// that came just before the thread stopped still counts.
				switch (WaitHandle.WaitAny(new WaitHandle[] { waitEvent, pullingThreadIsNotRunningEvent }, waitTimeoutMs))
				{
					case 0:
						{
							break;
						}
					case 1:
						{
							waitState = waitStateEnum.None;
							throw new MalfunctionNsException(new DeviceErrorDescriptor("Modules pulling thread is not work."));
						}
					case WaitHandle.WaitTimeout:
						{
							waitState = waitStateEnum.None;

							break;
						}
					default:
						throw new Exception();
				}
			}
			#endregion


			#region Ожидание сообщения модуля о результатах медленной команды

			/// <summary>
			/// Events that come when no slow command is waiting, such as after a timeout, are
			/// dropped.
			/// </summary>
			public void HandleEvent_SlowCmdCompleted(ushort eventData, bool isData)
			{
				lock (waitStateLockObj)
				{
					if (waitState != waitStateEnum.WaitSlowOperatonCompletionMsg)
						return;

					waitState = waitStateEnum.None;

					slowCmdResulType = isData ? slowCmdResulTypeEnum.Data : slowCmdResulTypeEnum.Status;
					slowCmdResult = eventData;

					//Модуль переводят в пассивное состояния,
					//если после вывода из пассивного состояния
					//модуль прислал не ноль,
					//всталяем обработчик сообщения
					//(только последнее соощение от модуля получит пользователь, в случае если модуль рук. выведут из пассивного состояния)
					if (isGoToActiveStateCmd && slowCmdResulType == slowCmdResulTypeEnum.Status && slowCmdResult == 0)
					{
						moduleNotAnswerErrorMsgHandleEnable = true;
						moduleIsInPassiveStateMsgHandleEnable = true;
					}

					if (!waitEvent.Set())
						throw new Exception();

				}
			}


			/// <summary>
			/// Resetting clears a signal left from an earlier, timed-out command, which would
			/// otherwise end the next wait at once with an old result.
			/// </summary>
			public void SlowCmd_Begin(bool isGoToActiveStateCmd)
			{
				lock (waitStateLockObj)
				{
					if (!waitEvent.Reset())
						throw new Exception();

					waitState = waitStateEnum.WaitSlowOperatonCompletionMsg;
					this.isGoToActiveStateCmd = isGoToActiveStateCmd;
					isModuleNotAnswerMsgRecivedDuringOperation = false;
				}
			}

			/// <summary>
			/// Returns quietly if the completion has already been handled; only a pending slow wait
			/// may be cleared, and a pending passive-state wait makes this throw.
			/// </summary>
			public void SlowCmd_End()
			{
				lock (waitStateLockObj)
				{
					if (waitState == waitStateEnum.None)
						return;

					if (waitState != waitStateEnum.WaitSlowOperatonCompletionMsg)
						throw new Exception();

					waitState = waitStateEnum.None;

					if (isModuleNotAnswerMsgRecivedDuringOperation)
						if (moduleNotAnswerErrorMsgHandleEnable)
						{
							moduleNotAnswerErrorMsgHandleEnable = false;
							ErrorHandler_InvokeAsync(new DeviceErrorDescriptor(
								string.Format("The module does not respond. Module: {0}.", moduleAddr)));
						}
				}
			}

			/// <summary>
			/// The result fields are written under the lock before waitEvent is set, so once the
			/// wait returns 0 they hold this command's result.
			/// </summary>
			public ushort SlowCmd_ResultWaitAndCheck(byte cmdCode, ushort? cmdData, int waitTimeoutMs, bool responseIsStatus = true)
			{
				switch (WaitHandle.WaitAny(new WaitHandle[] { waitEvent, pullingThreadIsNotRunningEvent }, waitTimeoutMs))
				{
					case 0:
						{
							break;
						}
					case 1:
						{
							throw new MalfunctionNsException(new DeviceErrorDescriptor("Modules pulling thread is not work."));
						}

					case WaitHandle.WaitTimeout:
						{
							if (cmdData != null)
								throw new MalfunctionNsException(new DeviceErrorDescriptor(
									string.Format("The module has not returned the event of the completion of the slow command. Module: {0}. Short command: {1} ({2})."
									, moduleAddr, cmdCode, cmdData.Value)));

							throw new MalfunctionNsException(new DeviceErrorDescriptor(
									string.Format("The module has not returned the event of the completion of the slow command. Module: {0}. Long command: {1}."
									, moduleAddr, cmdCode)));
						}

					default:
						throw new Exception();
				}

				// A passive-state result always fails. A status succeeds only when it is 0 and a
				// status was asked for, and data is returned only when data was asked for.
				switch (slowCmdResulType)
				{
					//модуль перешел в пассивное
					case slowCmdResulTypeEnum.PassiveStateStatus:
						{
							throw new MalfunctionNsException(new DeviceErrorDescriptor(
								string.Format("The module is in a passive state. Module: {0}. Status: {1}", moduleAddr, slowCmdResult)));
						}

					//обычный статус
					case slowCmdResulTypeEnum.Status:
						{
							if (slowCmdResult != 0)
							{
								if (cmdData != null)
									throw new ModuleTStatusErrorException(
										slowCmdResult,
										string.Format(
											"Module returned an error (event). Module: {0}. Short command: {1} ({2}). Error: {3}."
											, moduleAddr
											, cmdCode
											, cmdData.Value
											, slowCmdResult));

								throw new ModuleTStatusErrorException(
										slowCmdResult,
										string.Format("Module returned an error (event). Module: {0}. Long command: {1}. Error: {2}."
										, moduleAddr
										, cmdCode
										, slowCmdResult));
							}

							if (!responseIsStatus)
								throw new failedResponseException("expected data");
							return 0;
						}

					case slowCmdResulTypeEnum.Data:
						{
							if (responseIsStatus) throw new failedResponseException("expected status");
							return slowCmdResult;
						}
				}

				throw new Exception();
			}

			/// <summary>
			/// Auto-reset, so a successful wait uses up the signal.
			/// </summary>
			private readonly AutoResetEvent waitEvent = new AutoResetEvent(false);
			private volatile ushort slowCmdResult;
			private volatile slowCmdResulTypeEnum slowCmdResulType;
			private volatile bool isGoToActiveStateCmd;

			private enum slowCmdResulTypeEnum
			{
				PassiveStateStatus,
				Status,
				Data
			};
			#endregion

			private readonly object waitStateLockObj = new object();
			/// <summary>
			/// None, or the kind of event the caller is waiting for; the status thread reads it to
			/// decide what an event means.
			/// </summary>
			private volatile waitStateEnum waitState;
			private enum waitStateEnum
			{
				None,
				WaitPassiveStateMsg,
				WaitSlowOperatonCompletionMsg
			}

			/// <summary>
			/// Serialises error-handler calls with attach and detach.
			/// </summary>
			private readonly object errorHandlerLockObj = new object();

		}

		#endregion

		#endregion

		#endregion
	}

	#endregion
}
