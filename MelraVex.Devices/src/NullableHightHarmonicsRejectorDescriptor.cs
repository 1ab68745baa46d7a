namespace MelraVex.Devices
{
    /// <summary>
    /// Настройки режекции гармоник сети, где null означает "значение не задано" (например, общее
    /// значение нескольких каналов с разными настройками).
    /// </summary>
    public class NullableHightHarmonicsRejectorDescriptor
    {
        public bool? Enabled;
        public bool? Enabled100Hz120Hz;
        public bool? Enabled150Hz180Hz;
        public bool? Enabled200Hz240Hz;
        public bool? Enabled250Hz300Hz;
        public bool? Enabled300Hz360Hz;
        public bool? Enabled350Hz420Hz;
        public bool? Enabled400Hz480Hz;
        public bool? Enabled450Hz540Hz;

        /// <summary>
        /// Значения берутся из descriptor; при null все значения не заданы
        /// </summary>
        public NullableHightHarmonicsRejectorDescriptor(HightHarmonicsRejectorDescriptor descriptor)
        {
            if (descriptor == null)
                return;
            Enabled = descriptor.Enabled;
            Enabled100Hz120Hz = descriptor.Enabled100Hz120Hz;
            Enabled150Hz180Hz = descriptor.Enabled150Hz180Hz;
            Enabled200Hz240Hz = descriptor.Enabled200Hz240Hz;
            Enabled250Hz300Hz = descriptor.Enabled250Hz300Hz;
            Enabled300Hz360Hz = descriptor.Enabled300Hz360Hz;
            Enabled350Hz420Hz = descriptor.Enabled350Hz420Hz;
            Enabled400Hz480Hz = descriptor.Enabled400Hz480Hz;
            Enabled450Hz540Hz = descriptor.Enabled450Hz540Hz;
        }

        /// <summary>
        /// Переносит заданные (не null) значения в hiRejector
        /// </summary>
        public void ApplyToHiRejector(NullableHightHarmonicsRejectorDescriptor hiRejector)
        {
            hiRejector.Enabled = Enabled ?? hiRejector.Enabled;
            hiRejector.Enabled100Hz120Hz = Enabled100Hz120Hz ?? hiRejector.Enabled100Hz120Hz;
            hiRejector.Enabled150Hz180Hz = Enabled150Hz180Hz ?? hiRejector.Enabled150Hz180Hz;
            hiRejector.Enabled200Hz240Hz = Enabled200Hz240Hz ?? hiRejector.Enabled200Hz240Hz;
            hiRejector.Enabled250Hz300Hz = Enabled250Hz300Hz ?? hiRejector.Enabled250Hz300Hz;
            hiRejector.Enabled300Hz360Hz = Enabled300Hz360Hz ?? hiRejector.Enabled300Hz360Hz;
            hiRejector.Enabled350Hz420Hz = Enabled350Hz420Hz ?? hiRejector.Enabled350Hz420Hz;
            hiRejector.Enabled400Hz480Hz = Enabled400Hz480Hz ?? hiRejector.Enabled400Hz480Hz;
            hiRejector.Enabled450Hz540Hz = Enabled450Hz540Hz ?? hiRejector.Enabled450Hz540Hz;
        }

        /// <summary>
        /// Сбрасывает в null значения, отличающиеся от значений hiRejector
        /// </summary>
        public void IntersectBy(NullableHightHarmonicsRejectorDescriptor hiRejector)
        {
            if (Enabled != hiRejector.Enabled) Enabled = null;
            if (Enabled100Hz120Hz != hiRejector.Enabled100Hz120Hz) Enabled100Hz120Hz = null;
            if (Enabled150Hz180Hz != hiRejector.Enabled150Hz180Hz) Enabled150Hz180Hz = null;
            if (Enabled200Hz240Hz != hiRejector.Enabled200Hz240Hz) Enabled200Hz240Hz = null;
            if (Enabled250Hz300Hz != hiRejector.Enabled250Hz300Hz) Enabled250Hz300Hz = null;
            if (Enabled300Hz360Hz != hiRejector.Enabled300Hz360Hz) Enabled300Hz360Hz = null;
            if (Enabled350Hz420Hz != hiRejector.Enabled350Hz420Hz) Enabled350Hz420Hz = null;
            if (Enabled400Hz480Hz != hiRejector.Enabled400Hz480Hz) Enabled400Hz480Hz = null;
            if (Enabled450Hz540Hz != hiRejector.Enabled450Hz540Hz) Enabled450Hz540Hz = null;
        }
    }
}
