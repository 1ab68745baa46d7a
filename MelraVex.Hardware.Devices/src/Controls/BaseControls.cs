using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Базовый класс дополнительной панели интерфейса модуля (IAmplifierBase1.Dbg_FactoryAdditionalControl).
	/// Методы по умолчанию ничего не делают.
	/// </summary>
	public class InterfaceBaseControl : UserControl
	{
		public virtual void Interface_Set(object moduleInterface)
		{
		}

		public virtual void Interface_Clear()
		{
		}

		public virtual void AfterSuccessfulModuleOn()
		{
		}

		public virtual void AfterModuleOff()
		{
		}
	}

	/// <summary>
	/// Базовый класс панели редактирования конфигурации усилителя (IAmplifierMonitoringCfg.Dbg_FactoryCfgControl):
	/// GetValue переносит значения панели в конфигурацию, SetValue - из конфигурации в панель.
	/// </summary>
	public class AmplifierCfgBaseControl : UserControl
	{
		public virtual void GetValue(IAmplifierCfg cfg)
		{
		}

		public virtual void SetValue(IAmplifierCfg cfg)
		{
		}
	}

	/// <summary>
	/// Базовый класс отладочной панели устройства.
	/// </summary>
	public class DebugBaseControl : UserControl
	{
	}
}
