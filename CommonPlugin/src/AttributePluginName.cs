using System;

namespace CommonPlugin
{
    /// <summary>
	/// Атрибут, задающий имя плагину
	/// </summary>
    public class AttributePluginName : Attribute
    {
        /// <summary>
        /// Имя плагина
        /// </summary>
        public string PluginName { get; }

        /// <summary>
        /// Конструктор, присваивающий
        /// название
        /// </summary>
        /// <param name="pluginName">
        /// Название плагина
        /// </param>
        public AttributePluginName(string pluginName)
        {
            // The name is stored exactly as given, with no check for null or empty values.
            PluginName = pluginName;
        }
    }
}
