/*
 * Defines serializable device state trees, in which each state holds a device name and an ordered
 * list of child states for devices that contain other devices. Clone copies the whole tree, and
 * IsEqual compares names, child counts and children pairwise, recursing down the tree.
 * AmplifierState can append children and has channel queries that return nothing unless
 * overridden. StimulatorState adds a type check to equality.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Сохраняемое состояние устройства; состояния вложенных устройств (контейнера) хранятся
    /// в списке дочерних состояний.
    /// </summary>
    [Serializable]
    public class SylaRixState : SimpleSerializedData, INotifyPropertyChanged
    {
        [Serialize]
        public string DeviceName;

        /// <summary>
        /// Child states in order. Count and the indexer read this list, and IsEqual relies on that
        /// order to pair children.
        /// </summary>
        [Serialize]
        protected SerializedList<SylaRixState> states = new SerializedList<SylaRixState>();

        public SylaRixState()
        {
        }

        /// <summary>
        /// Deserialization constructor. It adds nothing of its own, so restoring the fields is left
        /// to the base constructor.
        /// </summary>
        protected SylaRixState(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Количество дочерних состояний
        /// </summary>
        public int Count
        {
            get { return states.Count; }
        }

        public SylaRixState this[int index]
        {
            get { return states[index]; }
        }

        /// <summary>
        /// Копия состояния вместе с копиями дочерних состояний
        /// </summary>
        public override object Clone()
        {
            SylaRixState clone = (SylaRixState)base.Clone();
            // Drops any handlers the base copy may carry, so listeners of the original are not
            // notified by changes to the copy.
            clone.PropertyChanged = null;
            // Gives the copy its own list with cloned children, so editing the copy's children
            // never touches the original tree.
            clone.states = new SerializedList<SylaRixState>();
            for (int i = 0; i < states.Count; i++)
                clone.states.Add((SylaRixState)states[i].Clone());
            return clone;
        }

        /// <summary>
        /// Совпадают ли имя устройства и дочерние состояния
        /// </summary>
        public virtual bool IsEqual(SylaRixState state)
        {
            // A null argument, a different name or a different child count ends the comparison at
            // once. For example, two states with the same name but 2 and 3 children are unequal.
            if (state == null || DeviceName != state.DeviceName || Count != state.Count)
                return false;
            // Each child is compared through its own IsEqual, so overrides such as the stimulator
            // type check apply at every level.
            for (int i = 0; i < Count; i++)
                if (!this[i].IsEqual(state[i]))
                    return false;
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// Состояние усилителя (или контейнера устройств)
    /// </summary>
    [Serializable]
    public class AmplifierState : SylaRixState
    {
        public AmplifierState()
        {
        }

        protected AmplifierState(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Appends to the end of the child list, so the order of AddState calls fixes the order
        /// that IsEqual compares.
        /// </summary>
        public void AddState(SylaRixState state)
        {
            states.Add(state);
        }

        /// <summary>
        /// Returns null by default. Only a subclass that overrides this and GetChannelsCount
        /// exposes channels.
        /// </summary>
        public virtual DeviceChannelState GetChannelState(int index)
        {
            return null;
        }

        public virtual int GetChannelsCount()
        {
            return 0;
        }
    }

    /// <summary>
    /// Состояние стимулятора
    /// </summary>
    [Serializable]
    public class StimulatorState : SylaRixState
    {
        public StimulatorState()
        {
        }

        protected StimulatorState(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override bool IsEqual(SylaRixState state)
        {
            // Requires the argument to be a StimulatorState or a subclass before the
            // name-and-children comparison. The base comparison by itself ignores the runtime
            // type.
            return state is StimulatorState && base.IsEqual(state);
        }
    }
}
