using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace MelraVex.Prototype.DataModel
{
	/// <summary>
	/// Список призначених назначень.
	/// </summary>
	[SerializableAttribute]
	public class CheckupDataList : MelraVex.Common.SerializedList<CheckupData>
	{
		private DataModelLoadContext lc;
		
		/// <summary>
		/// Ініціалізує новий екземпляр класу <see cref="MelraVex.Prototype.DataModel.CheckupDataList" />.
		/// </summary>
		public CheckupDataList() { }

		// Serialization/deserialization:

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckupDataList"/> class.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		protected CheckupDataList(
			SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The context is held only until Deserialized runs, which then releases it.
			this.lc = context.Context as DataModelLoadContext;
		}

		/// <summary>
		/// Sets the 
		/// <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with 
		/// the names of the items in the list.
		/// </summary>
		/// <param name="info">The 
		/// <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that 
		/// receives the serialized object data.</param>
		/// <param name="context">The 
		/// <see cref="T:System.Runtime.Serialization.StreamingContext" /> that 
		/// contains contextual information about the source or destination.</param>
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(
			SerializationInfo info, StreamingContext context)
		{
			if (this.Count > 0)
			{
				// Only names are written, so an empty list writes no item array.
				this.ListItems = new object[this.Count];
				for (int i = 0; i < this.Count; i++)
				{
					// A null entry leaves a null name at its index, so the stored array keeps the
					// list's length and positions.
					if (null != this[i])
						((object[]) this.ListItems)[i] = this[i].Name;
				}
			}
			base.GetObjectData(info, context);
			// ListItems only stages the names for the base serializer; clearing it afterwards
			// stops the names lingering beside the live entries.
			this.ListItems = null;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>A new object that is a copy of this instance.</returns>
		public override object Clone()
		{
			// Copies reference the same CheckupData entries rather than duplicating them.
			this.CloneItemsByRef = true;
			return base.Clone();
		}

		/// <summary>
		/// When overridden in derived class, performs the actions required to deserialize the object.
		/// </summary>
		protected override void Deserialized()
		{
			if (null != this.ListItems && ((object[]) this.ListItems).Length > 0)
			{
				// Reserving capacity and adding one null slot per stored name keeps each slot's
				// index equal to its name's index, so the fixup can fill slot i from names[i].
				this.items.Capacity = ((object[]) this.ListItems).Length;
				
				List<string> names = new List<string>(
					((object[]) this.ListItems).Length);
				
				for (int i = 0; i < ((object[]) this.ListItems).Length; i++)
				{
					this.items.Add(null);
					names.Add(((object[]) this.ListItems)[i] as string);
				}
				// Without a load context no fixup is registered, and the list keeps its null
				// slots.
				if (null != this.lc)
					this.lc.AddFixup(new Fixup(this.items, names));
			}

			this.ListItems = null;
			this.lc = null;
		}
	}
}
