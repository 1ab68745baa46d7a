/*
 * Declares the contract for a control bus that runs in idle, debug or work mode, plus the
 * baud-rate choice for debug mode. In work mode a caller names a module address and a command
 * code. The command carries either a 16-bit value or a buffer filled by a provider callback. The
 * answer comes back as a 16-bit value, as nothing, or as a buffer passed to a handler. In debug
 * mode raw bytes are sent and received directly.
 */
using System;
using MelraVex.Hardware.Common;

namespace MelraVex.Hardware.Devices.Base
{
    public interface IControlBus
    {
        String WorkMode_GetStatusAnswerErrors(bool isClear);

        void SetIdleMode();
        void SetDebugMode(Debug_ControlBus_DebugModeParams mode);
        void SetWorkMode(System.Collections.Generic.IList<int> pollingTable);

        ushort WorkMode_ShortCmdShortAnswer(int moduleAddr, byte cmdCode, ushort cmdData);

        void WorkMode_ShortCmdResultAnswer(int moduleAddr, byte cmdCode, ushort cmdData);

        void WorkMode_ShortCmdLongAnswer(int moduleAddr, byte cmdCode, ushort cmdData, int answerDataSize, Action<SubArray<byte>> answerHandler);

        ushort WorkMode_LongCmdShortAnswer(int moduleAddr, byte cmdCode
                                            , int cmdDataSize, Action<SubArray<byte>> cmdDataProvider);

        void WorkMode_LongCmdResultAnswer(int moduleAddr, byte cmdCode
                                            , int cmdDataSize, Action<SubArray<byte>> cmdDataProvider);

        /// <summary>
        /// This is the only variant with both a data provider and an answer handler, and each
        /// callback is paired with the size argument just before it.
        /// </summary>
        void WorkMode_LongCmdLongAnswer(int moduleAddr, byte cmdCode
                                            , int cmdDataSize, Action<SubArray<byte>> cmdDataProvider
                                            , int answerDataSize, Action<SubArray<byte>> answerHandler);

        void ModulesPullingThreadStart();
        void ModulesPullingThreadStop();

        // Устанавливает модуль в активный режим работы и ожидает приема корректного сообщения.
        void WorkMode_ModuleGoToActivMode(int moduleAddr, int waitTimeoutMs = 5000);



        // Передает данные в режиме отладки.
        void DebugMode_Transmit(ArraySegment<byte> data);

        // Принимает данные в режиме отладки.
        Int32 DebugMode_Receive(ArraySegment<byte> data);
    }

    public enum Debug_ControlBus_DebugModeParams
    {
        /// <summary>
        /// Member names start with an underscore because C# identifiers cannot begin with a digit.
        /// </summary>
        _115200
        , _230400
    }
}
