using System;
using System.Windows.Forms;

namespace MelraVex.Hardware.Devices.Controls
{
	/// <summary>
	/// Базовая панель модуля. ModuleSet связывает панель с модулем (moduleState: true - настройки читаются
	/// из модуля, false - настройки панели записываются в модуль), ModuleClear отвязывает её.
	/// isUser равно true, только пока модуль задан и значения элементов управления меняет пользователь:
	/// обработчики элементов пишут в модуль лишь при isUser.
	/// </summary>
	public class ModuleBaseControl : UserControl
	{
		protected bool isUser = false;
		private IModule module;

		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="InvalidOperationException">Модуль уже задан.</exception>
		public void ModuleSet(IModule module, bool moduleState)
		{
			if (module == null) throw new ArgumentNullException(nameof(module));
			if (this.module != null) throw new InvalidOperationException();

			isUser = false;
			moduleSet(module, moduleState);
			isUser = true;
		}

		public void ModuleClear()
		{
			if (module == null) return;

			isUser = false;
			moduleClear();
		}

		/// <summary>
		/// Переопределённые методы вызывают базовый первым.
		/// </summary>
		protected virtual void moduleSet(IModule module, bool moduleState)
		{
			this.module = module;
			Enabled = true;
		}

		/// <summary>
		/// Переопределённые методы вызывают базовый последним.
		/// </summary>
		protected virtual void moduleClear()
		{
			Enabled = false;
			module = null;
		}

		/// <summary>
		/// Панель умеет менять свой размер вслед за контейнером.
		/// </summary>
		public virtual bool IsResizingAdapted { get { return false; } }

		/// <summary>
		/// Панель относится к группе прочих (служебных) модулей.
		/// </summary>
		public virtual bool IsGroupOther { get { return false; } }
	}
}
