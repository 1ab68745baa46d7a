/*
 * Base types for updatable modules. A subclass of Item reports its installed state and performs
 * the flash, passing progress and messages through callbacks. State pairs the current version with
 * a needs-update flag.
 */
using System;
using MelraVex.Hardware.Common;
using System.Runtime.CompilerServices;

namespace MelraVex.Hardware.Devices
{
	public class Update
	{
		public abstract class Item : IUpdateModule
		{
			private readonly string description;
			private readonly string actualVersion;

			public abstract State GetCurrentState();
			public abstract void Flash(Action<int> progressHandler, Action<string> msgHandler);

			public Item(string elementName, string actualVersion)
			{
				description = elementName;
				this.actualVersion = actualVersion;
			}

			/// <summary>
			/// The name and version are exposed only through explicit IUpdateDscr members, so
			/// callers need an interface reference to read them.
			/// </summary>
			string IUpdateDscr.Description { get { return description; } }
			string IUpdateDscr.ActualVersion { get { return actualVersion; } }
		}

		public class State
		{
			public readonly string CurrentVersion;
			public readonly bool IsNeedUpdate;

			public State(string currentVersion, bool isNeedUpdate)
			{
				CurrentVersion = currentVersion;
				IsNeedUpdate = isNeedUpdate;
			}
		}
	}
}
