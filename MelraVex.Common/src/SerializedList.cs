using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace MelraVex.Common
{
    /// <summary>
    /// A serializable list. The items are written as an object array under "ListItems" (or what a
    /// derived class has staged in <see cref="ListItems"/>) and rebuilt once the object graph is
    /// deserialized, after which <see cref="ListDeserializationComplete"/> is raised.
    /// </summary>
    [Serializable]
    public class SerializedList<T> : SimpleSerializedData, IList<T>
    {
        protected List<T> items = new List<T>();

        /// <summary>
        /// Serialized form of the items; a derived class may stage its own array here.
        /// </summary>
        [Serialize]
        protected object ListItems;

        /// <summary>
        /// False: Clone() clones the ICloneable items; true: the copy refers to the same items.
        /// </summary>
        protected bool CloneItemsByRef;

        [NonSerialized]
        private bool deserializationCompleted;

        [NonSerialized]
        private Action listDeserializationComplete;

        /// <summary>
        /// Raised after the list has been rebuilt from serialized data. A handler added after that
        /// runs at once.
        /// </summary>
        public event Action ListDeserializationComplete
        {
            add
            {
                listDeserializationComplete += value;
                if (deserializationCompleted && value != null)
                    value();
            }
            remove { listDeserializationComplete -= value; }
        }

        public SerializedList()
        {
        }

        protected SerializedList(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            object staged = ListItems;
            if (staged == null)
                ListItems = items.Cast<object>().ToArray();
            try
            {
                base.GetObjectData(info, context);
            }
            finally
            {
                ListItems = staged;
            }
        }

        protected override void Deserialized()
        {
            base.Deserialized();
            items = new List<T>();
            object[] array = ListItems as object[];
            if (array != null)
                items.AddRange(array.Cast<T>());
            ListItems = null;
            deserializationCompleted = true;
            listDeserializationComplete?.Invoke();
        }

        public override object Clone()
        {
            SerializedList<T> copy = (SerializedList<T>)base.Clone();
            copy.listDeserializationComplete = null;
            copy.items = new List<T>(items.Count);
            foreach (T item in items)
            {
                ICloneable c = item as ICloneable;
                copy.items.Add(!CloneItemsByRef && c != null ? (T)c.Clone() : item);
            }
            return copy;
        }

        public T this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(T item)
        {
            items.Add(item);
        }

        public void Insert(int index, T item)
        {
            items.Insert(index, item);
        }

        public bool Remove(T item)
        {
            return items.Remove(item);
        }

        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public void Clear()
        {
            items.Clear();
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
