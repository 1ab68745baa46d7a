namespace MelraVex.Components.Converters.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx (the localized texts of the converters).
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("MelraVex.Components.Converters.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>Неподдерживаемая версия файла EDF.</summary>
        internal static string str_VersionNotValid => ResourceManager.GetString("str_VersionNotValid", Culture);

        /// <summary>Ошибка чтения файла EDF. </summary>
        internal static string str_ReadingError => ResourceManager.GetString("str_ReadingError", Culture);

        /// <summary>Ошибка</summary>
        internal static string str_Error => ResourceManager.GetString("str_Error", Culture);
    }
}
