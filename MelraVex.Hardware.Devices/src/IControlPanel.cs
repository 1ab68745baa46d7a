/*
 * Control panel contract: Start registers handlers for panel data and for errors, and Stop pairs
 * with it. It can also create a debug visual control.
 */
using MelraVex.Hardware.Common;
using MelraVex.Hardware.Devices.Controls;

namespace MelraVex.Hardware.Devices
{
    public interface IControlPanel : IModule
    {
        void Start(AsyncAction<ControlPanelData> dataHandler, AsyncAction<DeviceErrorInfo> errorHandler);

        void Stop();

        bool IsRun { get; }

        ControlPanelVisualBaseControl Debug_CreateVisual();
    }
}
