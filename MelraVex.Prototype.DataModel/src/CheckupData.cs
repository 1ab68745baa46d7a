using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using MelraVex.Common;

namespace MelraVex.Prototype.DataModel
{
	/// <summary>
	/// Named item of the checkup data model. Its parent is not serialized: the container that
	/// holds the item sets it again.
	/// </summary>
	[Serializable]
	public class CheckupData : SimpleSerializedData, INotifyPropertyChanged
	{
		[Serialize]
		private string name;

		private CheckupData parent;

		[field: NonSerialized]
		public event DataNotificationHandler Changed;

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public CheckupData(CheckupData parent)
		{
			this.parent = parent;
		}

		protected CheckupData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		public CheckupData Parent
		{
			get { return parent; }
			set { parent = value; }
		}

		protected virtual void OnChanged(DataNotification notification, object item)
		{
			Changed?.Invoke(this, new DataNotificationEventArgs(notification, item));
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// The copy has the same parent and no subscribers.
		/// </summary>
		public override object Clone()
		{
			CheckupData copy = (CheckupData)base.Clone();
			copy.Changed = null;
			copy.PropertyChanged = null;
			return copy;
		}
	}
}
