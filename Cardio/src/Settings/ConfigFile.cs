/*
 * Reads and writes a plain-text property format: a '{' line, one 'Name(type)=value' entry per
 * line, and a closing '}', with multi-part values separated by ';'. SavePropObject writes an
 * ObjectType header, then each public property of a supported type via SaveProperty.
 * LoadPropObject parses a file back into ItemProperty entries, and SetFromProperties hands each to
 * SetProperty, which finds the property through TypeDescriptor, converts the text by its type tag
 * and sets it. Type tags are lowercased CLR type names, except 'rect' for Rectangle and
 * 'enum:<TypeName>' for enums.
 */
using System;
using Cardio.Logger;
using System.Reflection;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;

namespace Cardio.Settings
{
    public class ConfigFile
    {
        /// <summary>
        /// Flips the private isReadOnly field of the property's ReadOnlyAttribute through
        /// reflection so SetProperty can write a read-only property and then restore the flag; any
        /// failure, such as a missing property or attribute, is silently ignored.
        /// </summary>
        static public void SetReadOnlyProperty(object target, string sPropName, bool bValue)
        {
            try
            {
                var oProp = (ReadOnlyAttribute)TypeDescriptor.GetProperties(target.GetType())[sPropName].Attributes[typeof(ReadOnlyAttribute)];
                var fld = oProp.GetType().GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
                if (fld != null) fld.SetValue(oProp, bValue);
            }
            catch (Exception) {}
        }

        /// <summary>
        /// Returns false when the property is not found or the type tag is unknown; exceptions from
        /// Convert are not caught here and reach the caller.
        /// </summary>
        private static bool SetProperty(object target, string propName, ItemProperty prop)
        {
            PropertyDescriptorCollection oPropCol = TypeDescriptor.GetProperties(target);
            if (oPropCol.Count <= 0)
                return false;

            // Dotted names address nested objects: 'Grid.Color' looks up Grid on target, then
            // recurses with 'Color' on the object Grid holds.
            var props = propName.Split('.');
            if (props.Length == 0)
                return false;

            PropertyDescriptor pd = oPropCol[props[0]];
            if (pd == null)
                return false;

            
            if (props.Length > 1)
            {
                propName = props[1];
                for (int prop_i = 2; prop_i < props.Length; prop_i++)
                    propName += "." + props[prop_i];

                return SetProperty(pd.GetValue(target), propName, prop);
            }

            // Read-only properties are unlocked for the write and locked again below, using the
            // leaf name on the current target.
            bool readOnlyProp = pd.IsReadOnly;
            if (readOnlyProp)
                SetReadOnlyProperty(target, propName, false);

            bool res = true;
            if (prop.Type.CompareTo("boolean") == 0)
            {
                // Any text other than '0' reads as true, matching the 0/1 that SaveProperty
                // writes.
                bool v = prop.GetValue().CompareTo("0") != 0;
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("int32") == 0)
            {
                int v = Convert.ToInt32(prop.GetValue());
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("uint32") == 0)
            {
                uint v = Convert.ToUInt32(prop.GetValue());
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("int16") == 0)
            {
                short v = Convert.ToInt16(prop.GetValue());
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("uint16") == 0)
            {
                ushort v = Convert.ToUInt16(prop.GetValue());
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("int64") == 0)
            {
                long v = Convert.ToInt64(prop.GetValue());
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("uint64") == 0)
            {
                ulong v = Convert.ToUInt64(prop.GetValue());
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("string") == 0)
            {
                string v = Convert.ToString(prop.GetValue());
                // The value was split on ';' during parsing, so the parts are joined back: 'a;b'
                // arrives as two values and is restored as 'a;b'.
                for (int val_i = 1; val_i < prop.Count; val_i++)
                    v += ";" + prop.GetValue(val_i);
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("color") == 0)
            {
                // Example: opaque red is stored as the unsigned 4294901760, becomes -65536 after
                // the int cast, and FromArgb reads that as 0xFFFF0000.
                Color v = Color.FromArgb((int) Convert.ToUInt32(prop.GetValue()));
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("point") == 0)
            {
                // A missing part comes back from GetValue as an empty string, which
                // Convert.ToInt32 rejects with a FormatException.
                int v1 = Convert.ToInt32(prop.GetValue(0));
                int v2 = Convert.ToInt32(prop.GetValue(1));
                Point v = new Point(v1, v2);
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("size") == 0)
            {
                int v1 = Convert.ToInt32(prop.GetValue(0));
                int v2 = Convert.ToInt32(prop.GetValue(1));
                Size v = new Size(v1, v2);
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("rect") == 0)
            {
                // Parts are X;Y;Width;Height in the order SaveProperty writes them, so
                // '10;20;300;200' gives a 300 by 200 rectangle at (10,20).
                int v1 = Convert.ToInt32(prop.GetValue(0));
                int v2 = Convert.ToInt32(prop.GetValue(1));
                int v3 = Convert.ToInt32(prop.GetValue(2));
                int v4 = Convert.ToInt32(prop.GetValue(3));
                Rectangle v = new Rectangle(v1, v2, v3, v4);
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("enum") == 0)
            {
                // ItemProperty.Type has already split off the ':<TypeName>' part, so only 'enum'
                // is compared, and the number is passed on as an int.
                int v = Convert.ToInt32(prop.GetValue());
                pd.SetValue(target, v);
            }
            else if (prop.Type.CompareTo("datetime") == 0)
            {
                int v1 = Convert.ToInt32(value: prop.GetValue(0));
                int v2 = Convert.ToInt32(value: prop.GetValue(1));
                int v3 = Convert.ToInt32(value: prop.GetValue(2));
                int v4 = Convert.ToInt32(value: prop.GetValue(3));
                int v5 = Convert.ToInt32(value: prop.GetValue(4));
                int v6 = Convert.ToInt32(value: prop.GetValue(5));
                // Parts are year;month;day;hour;minute;second, as SaveProperty writes them.
                DateTime v = new DateTime(v1, v2, v3, v4, v5, v6);
                pd.SetValue(target, v);
            }
            else res = false;

            // Return read only
            if (readOnlyProp)
                SetReadOnlyProperty(target, propName, true);

            return res;
        }

        public static void SetFromProperties(object target, List<ItemProperty> propList)
        {
            // SetProperty's result is ignored, so entries with an unknown name or tag, such as the
            // ObjectType header, are skipped without notice.
            foreach (var prop in propList)
            {
                SetProperty(target, prop.Name, prop);
            }
        }

        public static List<ItemProperty> LoadPropObject(TextReader textReader)
        {
            // Parentheses and '=' split a name like 'Width(int32)' into 'Width' and 'int32'.
            char[] delimiter = { '(', ')', '='};
            string lineRead;
            int bracePos;
            List<ItemProperty> props = new List<ItemProperty>();
            // Skips lines until one contains '{'; if the reader ends first, null is returned
            // instead of a list. Text after the brace on that line is parsed as the first entry.
            do
            {
                lineRead = textReader.ReadLine();
                if (lineRead == null)
                    return null;
                lineRead = lineRead.Trim();
                bracePos = lineRead.IndexOf('{');
            } while ((lineRead.Length == 0) || (bracePos < 0));

            lineRead = lineRead.Substring(bracePos + 1);
            while (true)
            {
                lineRead = lineRead.Trim();
                if (lineRead.Length == 0)
                {
                    lineRead = textReader.ReadLine();
                    if (lineRead == null) break;
                    continue;
                }
                // The first line containing '}' anywhere ends the block, as does the end of the
                // reader.
                if (lineRead.IndexOf('}') >= 0) break;

                if (!lineRead.Contains("=")) // Check is valid
                {
                    Logger.Logger.LogWarning("Problem when parse line '" + lineRead + "'. Ignore this entry");
                    lineRead = string.Empty;
                }
                else
                {
                    // Only the first '=' separates name from value, so a value may itself contain
                    // '='.
                    string name = lineRead.Substring(0, lineRead.IndexOf("=", StringComparison.InvariantCulture));
                    string value = lineRead.Substring(lineRead.IndexOf("=", StringComparison.InvariantCulture) + 1);
                    var parseName = name.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                    lineRead = string.Empty;
                    // A name without exactly one '(type)' part, such as 'Width=5' or 'A(b)(c)=1',
                    // is logged and dropped.
                    if (parseName.Length != 2)
                        Logger.Logger.LogWarning("Problem when parse line '" + name + "=" + value + "'. Ignore this entry");
                    else
                    {
                        var prop = new ItemProperty(parseName[0]) { Type = parseName[1] };
                        // The quotes SaveProperty puts around numbers and strings are trimmed
                        // before the value is split on ';'.
                        prop.SetValue(value.Trim('"'));
                        props.Add(prop);
                    }
                }
            }

            return props;
        }

        /// <summary>
        /// Writes one 'name(type)=value' line tagged with the lowercased CLR type name; null values
        /// are skipped, and a type that is neither listed below nor an enum writes nothing.
        /// </summary>
        private static void SaveProperty(TextWriter filestr, object item, string name, PropertyDescriptor p)
        {
            var val = p.GetValue(item);
            if (val == null)
                return;

            // The name argument is a prefix placed directly before the property name;
            // SavePropObject passes an empty one.
            name = name.Length == 0 ? p.Name : name + p.Name;
            string typeFull = p.PropertyType.Name.ToLower();

            if (typeFull.CompareTo("boolean") == 0)
            {
                // Booleans are written as 0 or 1 to match the '0' test in SetProperty.
                filestr.WriteLine("{0}(boolean)={1}", name, val.ToString().ToLower().CompareTo("false") == 0 ? 0 : 1);
            }
            else if ((typeFull.CompareTo("int32") == 0) ||
                     (typeFull.CompareTo("uint32") == 0) ||
                     (typeFull.CompareTo("int16") == 0) ||
                     (typeFull.CompareTo("uint16") == 0) ||
                     (typeFull.CompareTo("int64") == 0) ||
                     (typeFull.CompareTo("uint64") == 0) ||
                     (typeFull.CompareTo("string") == 0))
            {
                // Quoted text is written as is. Embedded ';' or '"' is not escaped; SetProperty
                // joins the ';' parts of a string back together when reading.
                filestr.WriteLine("{0}({2})=\"{1}\"", name, val, typeFull);
            }
            else if (typeFull.CompareTo("color") == 0)
            {
                var v = (Color)val;
                // The cast to uint makes the written number non-negative; SetProperty reads it
                // back with ToUInt32.
                filestr.WriteLine("{0}(color)={1}", name, (uint)v.ToArgb());
            }
            else if (typeFull.CompareTo("point") == 0)
            {
                var point = (Point)val;
                filestr.WriteLine("{0}(point)={1};{2}", name, point.X, point.Y);
            }
            else if (typeFull.CompareTo("size") == 0)
            {
                var size = (Size)val;
                filestr.WriteLine("{0}(size)={1};{2}", name, size.Width, size.Height);
            }
            else if (typeFull.CompareTo("rectangle") == 0)
            {
                var rect = (Rectangle)val;
                // The tag written is 'rect', not the 'rectangle' type name, since 'rect' is the
                // tag SetProperty recognizes.
                filestr.WriteLine("{0}(rect)={1};{2};{3};{4}", name, rect.X, rect.Y, rect.Width, rect.Height);
            }
            else if (typeFull.CompareTo("datetime") == 0)
            {
                var date = (DateTime)val;
                // Only whole seconds are stored; milliseconds are lost on the round trip.
                filestr.WriteLine("{0}(datetime)={1};{2};{3};{4};{5};{6}", name, date.Year, date.Month, date.Day, 
                    date.Hour, date.Minute, date.Second);
            }
            else // Non-standard: enum is written with its type name and numeric value
            {
                Type baseType = p.PropertyType.BaseType;
                if (baseType != null && baseType.Name.ToLower().CompareTo("enum") == 0)
                {
                    // Example: a Mode property holding a member whose value is 2 is written
                    // 'Mode(enum:Mode)=2'.
                    var enumVal = (int)val;
                    filestr.WriteLine("{0}(enum:{2})={1}", name, enumVal, p.PropertyType.Name);
                }
            }
        }

        public static void SavePropObject(TextWriter textWriter, object obj, string type)
        {
            // The '{' line and the unquoted ObjectType entry form the header that Load compares
            // with ObjectName.
            textWriter.WriteLine("{{\nObjectType(object)={0}", type);
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(obj))
            {
                // Properties carrying NotSaveAttribute are left out of the file.
                if (p.Attributes[typeof(NotSaveAttribute)] == null)
                    SaveProperty(textWriter, obj, string.Empty, p);
            }
            textWriter.WriteLine("}");
        }

        /// <summary>
        /// One parsed entry: name, type tag, optional type name after ':', and the ';'-separated
        /// value parts in order.
        /// </summary>
        public class ItemProperty
        {
            public string Name;
            private string _type;
            public string Type
            {
                get => _type;
                set
                {
                    // Example: 'enum:Mode' gives Type 'enum' and TypeName 'Mode'; 'int32' leaves
                    // TypeName empty.
                    string[] props = value.Split(':');
                    if (props.Length == 1)
                    {
                        _type = props[0];
                        TypeName = string.Empty;
                    }
                    else if (props.Length > 1)
                    {
                        _type = props[0];
                        TypeName = props[1];
                    }
                }
            }

            public string TypeName { get; private set; }
            private readonly List<string> _values = new List<string>();

            public ItemProperty(string name)
            {
                Name = name;
                _type = string.Empty;
                TypeName = string.Empty;
            }

            public void SetValue(string value)
            {
                // Each call appends, so two calls accumulate parts; an empty string still adds one
                // empty part.
                string[] values = value.Split(';');
                foreach (string t in values)
                {
                    AddValue(t);
                }
            }

            public void AddValue(string value)
            {
                _values.Add(value);
            }

            public int Count => _values.Count;

            public string GetValue()
            {
                return _values.Count > 0 ? _values[0] : string.Empty;
            }

            /// <summary>
            /// An out-of-range index yields an empty string rather than throwing.
            /// </summary>
            public string GetValue(int index)
            {
                return (index >= 0) && (index < _values.Count) ? _values[index] : string.Empty;
            }
        }
    }
}
