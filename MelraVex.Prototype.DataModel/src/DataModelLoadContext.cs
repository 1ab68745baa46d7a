using System;
using System.Collections.Generic;

namespace MelraVex.Prototype.DataModel
{
	/// <summary>
	/// Context of one deserialization (passed as StreamingContext.Context). Lists that store their
	/// items by name register fixups here; the loader resolves them once all items exist.
	/// </summary>
	public class DataModelLoadContext
	{
		private readonly List<Fixup> fixups = new List<Fixup>();

		public void AddFixup(Fixup fixup)
		{
			fixups.Add(fixup);
		}

		/// <summary>
		/// Runs every registered fixup with the given name lookup, then forgets them.
		/// </summary>
		public void ResolveFixups(Func<string, CheckupData> resolve)
		{
			foreach (Fixup fixup in fixups)
				fixup.Resolve(resolve);
			fixups.Clear();
		}
	}

	/// <summary>
	/// Puts the object named names[i] into items[i]; a null name leaves the slot empty.
	/// </summary>
	public class Fixup
	{
		private readonly List<CheckupData> items;
		private readonly List<string> names;

		public Fixup(List<CheckupData> items, List<string> names)
		{
			this.items = items;
			this.names = names;
		}

		public void Resolve(Func<string, CheckupData> resolve)
		{
			for (int i = 0; i < names.Count && i < items.Count; i++)
				if (names[i] != null)
					items[i] = resolve(names[i]);
		}
	}
}
