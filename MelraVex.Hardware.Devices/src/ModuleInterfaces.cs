using System.Collections.Generic;

namespace MelraVex.Hardware.Devices
{
	/// <summary>
	/// Список модулей устройства.
	/// </summary>
	public interface IModulesList : IReadOnlyList<IModule>
	{
	}

	/// <summary>
	/// Описание модуля; Name показывается в заголовках сообщений о его ошибках.
	/// </summary>
	public class ModuleDescription
	{
		public readonly string Name;

		public ModuleDescription(string name)
		{
			Name = name;
		}
	}

	/// <summary>
	/// Программируемый элемент модуля (см. Update.Item).
	/// </summary>
	public interface IUpdateModule : IUpdateDscr, IUpdateFunct
	{
	}

	/// <summary>
	/// Обновление микропрограммы устройства с контроллером в USB интерфейсе (IUpdateDevices.Open).
	/// </summary>
	public interface IUpdateDevice : IUpdateDscr, IUpdateFunct
	{
	}

	/// <summary>
	/// Фотостимулятор.
	/// </summary>
	public interface IFlashStimulator : IStimulator
	{
	}
}
