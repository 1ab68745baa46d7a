/*
 * Writes each member marked with SerializeAttribute under a key, restores members by the same keys
 * in the serialization constructor, and builds equality, hashing and cloning over that same member
 * set. GetSerializedMembers walks the runtime type up to object once per type and caches the
 * resulting list. Every reader and writer goes through the SerializedMember accessors. After the
 * formatter finishes the whole graph, OnDeserialization calls the virtual Deserialized hook, so
 * derived classes rebuild their own state only once restored members hold values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace MelraVex.Common
{
    /// <summary>
    /// Base of the serializable data classes: the members marked with <see cref="SerializeAttribute"/>
    /// of the runtime type and all its bases are written by name and restored by the serialization
    /// constructor. Names missing from the data are skipped, so such members keep their initial values.
    /// </summary>
    [Serializable]
    public class SimpleSerializedData : ICloneable, ISerializable, IDeserializationCallback
    {
        protected SimpleSerializedData()
        {
        }

        protected SimpleSerializedData(SerializationInfo info, StreamingContext context)
        {
            // Copying the entries into a dictionary lets each member look up its key directly
            // instead of scanning the info once per member.
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (SerializationEntry entry in info)
                values[entry.Name] = entry.Value;

            foreach (SerializedMember m in GetSerializedMembers(GetType()))
            {
                object value;
                // A key absent from the data is skipped, so that member keeps whatever value the
                // field initializer gave it.
                if (!values.TryGetValue(m.Key, out value))
                    continue;
                // Conversion covers a stored value whose type differs from the member, for example
                // a boxed long 5 restored into an int field becomes int 5.
                m.SetValue(this, ConvertValue(value, m.MemberType));
            }
        }

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Passing MemberType records the declared type, not the value's runtime type,
            // alongside each key.
            foreach (SerializedMember m in GetSerializedMembers(GetType()))
                info.AddValue(m.Key, m.GetValue(this), m.MemberType);
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            Deserialized();
        }

        /// <summary>
        /// Runs once the whole object graph has been deserialized.
        /// </summary>
        protected virtual void Deserialized()
        {
        }

        public virtual object Clone()
        {
            // The copy is shallow: reference-type members are shared with the original until a
            // derived class replaces them, as SerializedList does with its item list.
            return MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            // Runtime types must match exactly, so a derived instance never equals a base instance
            // with the same member values.
            if (obj == null || obj.GetType() != GetType())
                return false;
            // The structural comparer compares arrays element by element, so array members with
            // equal contents count as equal.
            foreach (SerializedMember m in GetSerializedMembers(GetType()))
                if (!StructuralComparisons.StructuralEqualityComparer.Equals(m.GetValue(this), m.GetValue(obj)))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash = GetType().GetHashCode();
            foreach (SerializedMember m in GetSerializedMembers(GetType()))
            {
                // For example, with a running hash of 7 and a member hashing to 2, the new hash is
                // 7 * 31 + 2 = 219. Unchecked overflow wraps around.
                hash = hash * 31 + StructuralComparisons.StructuralEqualityComparer.GetHashCode(m.GetValue(this));
            }
            return hash;
        }

        private static object ConvertValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value;
            // An int? member converts against int, so Enum.ToObject and Convert.ChangeType get a
            // concrete target type.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
                return Enum.ToObject(target, value);
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
            return value;
        }

        private sealed class SerializedMember
        {
            public string Key;
            public Type MemberType;
            public FieldInfo Field;
            public PropertyInfo Property;

            public object GetValue(object obj)
            {
                return Field != null ? Field.GetValue(obj) : Property.GetValue(obj, null);
            }

            public void SetValue(object obj, object value)
            {
                // A property without a setter is silently left unchanged on restore.
                if (Field != null)
                    Field.SetValue(obj, value);
                else if (Property.CanWrite)
                    Property.SetValue(obj, value, null);
            }
        }

        /// <summary>
        /// The cache is keyed by runtime type and shared across all instances, so every access is
        /// made under the lock.
        /// </summary>
        private static readonly Dictionary<Type, List<SerializedMember>> membersCache = new Dictionary<Type, List<SerializedMember>>();

        /// <summary>
        /// The [Serialize] members of the type and its bases. A name already taken by a member of a
        /// derived class is prefixed with the declaring type's name.
        /// </summary>
        private static List<SerializedMember> GetSerializedMembers(Type type)
        {
            lock (membersCache)
            {
                List<SerializedMember> list;
                if (membersCache.TryGetValue(type, out list))
                    return list;

                list = new List<SerializedMember>();
                HashSet<string> keys = new HashSet<string>();
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                // The walk starts at the most derived type, so its members claim plain names
                // before base-class members.
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(flags))
                        if (f.IsDefined(typeof(SerializeAttribute), true))
                            Add(list, keys, t, f.Name, f.FieldType, f, null);
                    // The getter's base-definition check admits an overridden property only at its
                    // first declaring type, so the property is listed once.
                    foreach (PropertyInfo p in t.GetProperties(flags))
                        if (p.IsDefined(typeof(SerializeAttribute), true) && p.CanRead && p.GetIndexParameters().Length == 0 &&
                            p.GetGetMethod(true).GetBaseDefinition().DeclaringType == t)
                            Add(list, keys, t, p.Name, p.PropertyType, null, p);
                }
                membersCache[type] = list;
                return list;
            }
        }

        private static void Add(List<SerializedMember> list, HashSet<string> keys, Type declaring, string name, Type memberType, FieldInfo f, PropertyInfo p)
        {
            // If a derived class and a base class named Base both have a member Value, the keys
            // become "Value" and "Base.Value".
            string key = keys.Contains(name) ? declaring.Name + "." + name : name;
            keys.Add(key);
            list.Add(new SerializedMember { Key = key, MemberType = memberType, Field = f, Property = p });
        }
    }
}
