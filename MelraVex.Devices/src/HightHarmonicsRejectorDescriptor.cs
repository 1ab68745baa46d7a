/*
 * A serializable set of on/off flags for a harmonics rejector: a master Enabled flag plus one flag
 * for each frequency pair named in a field. The DefaultValue attributes match the field
 * initializers, which are what actually set the values on construction.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using MelraVex.Common;

namespace MelraVex.Devices
{
    [Serializable]
    public class HightHarmonicsRejectorDescriptor : SimpleSerializedData
    {
        /// <summary>
        /// Master switch; off by default.
        /// </summary>
        [MelraVex.Common.Serialize]
        public bool Enabled = false;
        /// <summary>
        /// Only the two lowest pairs default to on; every higher pair defaults to off.
        /// </summary>
        [MelraVex.Common.Serialize]
        [DefaultValue(true)]
        public bool Enabled100Hz120Hz = true;

        [MelraVex.Common.Serialize]
        [DefaultValue(true)]
        public bool Enabled150Hz180Hz = true;

        [MelraVex.Common.Serialize]
        [DefaultValue(false)]
        public bool Enabled200Hz240Hz = false;

        [MelraVex.Common.Serialize]
        [DefaultValue(false)]
        public bool Enabled250Hz300Hz = false;

        [MelraVex.Common.Serialize]
        [DefaultValue(false)]
        public bool Enabled300Hz360Hz = false;

        [MelraVex.Common.Serialize]
        [DefaultValue(false)]
        public bool Enabled350Hz420Hz = false;

        [MelraVex.Common.Serialize]
        [DefaultValue(false)]
        public bool Enabled400Hz480Hz = false;

        [MelraVex.Common.Serialize]
        [DefaultValue(false)]
        public bool Enabled450Hz540Hz = false;

        public HightHarmonicsRejectorDescriptor(){}

        /// <summary>
        /// Serialization constructor; the base class restores the fields from info.
        /// </summary>
        protected HightHarmonicsRejectorDescriptor(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
