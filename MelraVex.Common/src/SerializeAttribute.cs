using System;

namespace MelraVex.Common
{
    /// <summary>
    /// Marks a field or property (public or private) that <see cref="SimpleSerializedData"/>
    /// writes on serialization and restores on deserialization.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class SerializeAttribute : Attribute
    {
    }
}
