/*
 * Serialization binder that maps stored type names to current types through a table of patterns,
 * or else resolves the name as written. A key is split on '+'. Its first piece, trimmed of spaces,
 * must occur in the assembly name, and each later piece must occur in the type name, all as plain
 * substrings. The first key that matches, in dictionary order, gives the type.
 */
namespace MelraVex.Prototype.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class DataSerializationBinder : SerializationBinder
    {
        private Dictionary<string, Type> deserializationDictionary;

        public DataSerializationBinder(Dictionary<string, Type> deserializationDictionary)
        {
            this.deserializationDictionary = deserializationDictionary;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            if (deserializationDictionary != null)
            {
                foreach (var pattern in deserializationDictionary.Keys)
                {
                    var strings = pattern.Split('+');
                    if (strings.Length > 0)
                    {
                        for (int i = 0; i < strings.Length; i++)
                        {
                            var s = strings[i].Trim(' ');
                            bool contains;
                            if (i==0)
                            {
                                contains = assemblyName.Contains(s);
                            }
                            else
                            {
                                contains = typeName.Contains(s);
                            }

                            if (contains && i == strings.Length - 1)
                            {
                                return deserializationDictionary[pattern];
                            }
                            else if(!contains)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // With no match, Type.GetType returns null rather than throwing when the type cannot
            // be loaded.
            var strType = typeName + ", " + assemblyName;
            return Type.GetType(strType);
        }
    }
}
