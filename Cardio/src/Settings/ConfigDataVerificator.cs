/*
 * Defines attribute rules that ConfigData uses to give each property a default and to correct its
 * loaded value, with a string variant that replaces null or blank text.
 */
using System;

namespace Cardio.Settings
{
    [AttributeUsage(AttributeTargets.All)]
    public abstract class ConfigDataVerificator : Attribute
    {
        /// <summary>
        /// Returns null to keep the value, or the value to store instead.
        /// </summary>
        public abstract object VerifyValue(object value);
        public abstract object GetDefaultValue();
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ConfigDataVerificatorString : ConfigDataVerificator
    {
        public string Default;

        public ConfigDataVerificatorString()
        {
            Default = string.Empty;
        }

        public override object GetDefaultValue()
        {
            return Default;
        }

        /// <summary>
        /// Example: with Default 'COM1', a value of '  ' yields 'COM1'; with an empty Default a
        /// blank value is kept, and a non-string value throws.
        /// </summary>
        public override object VerifyValue(object obj)
        {
            if (obj == null)
                return Default;

            if (!(obj is string str))
                throw new Exception(string.Format("Incorrect object type is specified! Expected string, received {0}", obj.GetType()));

            if (!string.IsNullOrWhiteSpace(str)) 
                return null;

            return !string.IsNullOrWhiteSpace(Default) ? Default : null;
        }
    }
}
