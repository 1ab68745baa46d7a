/*
 * Holds one timestamped pacemaker-form sample as a CurvePoint of type PacemakerForm, carrying a
 * float frequency and two float arrays.
 */
using System;
using MelraVex.Common;
using System.Runtime.Serialization;

namespace MelraVex.Devices
{
    [Serializable]
    public class PacemakerFormCurvePoint : CurvePoint
    {
        [Serialize] private float freq;
        [Serialize] private float[] curve1;
        [Serialize] private float[] curve2;

        /// <summary>
        /// Keeps the caller's array references without copying them, so later changes to those
        /// arrays show through Curve1 and Curve2.
        /// </summary>
        public PacemakerFormCurvePoint(float freq, float[] curve1, float[] curve2, double time)
            : base(CurvePointType.PacemakerForm, time)
        {
            this.freq = freq;
            this.curve1 = curve1;
            this.curve2 = curve2;
        }

        protected PacemakerFormCurvePoint(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public float Freq
        {
            get { return freq; }
        }

        public float[] Curve1
        {
            get { return curve1; }
        }

        /// <summary>
        /// Returns the stored array itself, so callers share it with this point.
        /// </summary>
        public float[] Curve2
        {
            get { return curve2; }
        }
    }
}
