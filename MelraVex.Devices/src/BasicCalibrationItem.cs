/*
 * Calibration values for one stimulus: a left and a right SPL figure, which subclasses extend with
 * an integer frequency and an nHL or HL level. Wideband stimuli use WidebandCalibration, while
 * frequency-specific ones use the transient (nHL) or continuous (HL) items, kept in lists ordered
 * by Freq. Every field in these classes is a float or an int, so a shallow member copy yields a
 * fully separate object.
 */
using System;

namespace MelraVex.Devices 
{
    public class BasicCalibrationItem : ICloneable
    {
        /// <summary>
        /// Calibration for SPL LEFT
        /// </summary>
        private float f_spl_Left;

        /// <summary>
        /// Calibration for SPL RIGHT
        /// </summary>
        private float f_spl_Right;

        /// <summary>
        /// Read and write access to current instance SPL Left calibration.<para/>
        /// </summary>
        public float SPL_Left
        {
            get
            {
                return f_spl_Left;
            }
            set
            {
                f_spl_Left = value;
            }
        }
        /// <summary>
        /// Read and write access to current instance SPL Right calibration.<para/>
        /// </summary>
		public float SPL_Right
        {
            get
            {
                return f_spl_Right;
            }
            set
            {
                f_spl_Right = value;
            }
        }

        /// <summary>
        /// Both returns the lower of the two sides, e.g. Left 92.5 and Right 90.0 give 90.0; any
        /// other StimulusSide value returns 0.
        /// </summary>
        public float GetSPLCalibration(StimulusSide side)
        {
            if (side == StimulusSide.Left)
                return SPL_Left;
            else if (side == StimulusSide.Right)
                return SPL_Right;
            else if (side == StimulusSide.Both)
                return Math.Min(SPL_Right, SPL_Left);
            else return 0.0f;
        }
        
        /// <summary>
        /// A shallow copy is enough here: derived instances keep their runtime type and their Freq
        /// and level fields.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    public class BasicFrequencyCalibrationItem : BasicCalibrationItem
    {
        private int f_freq;

        public int Freq
        {
            get
            {
                return f_freq;
            }
            set
            {
                f_freq = value;
            }
        }
    }

    public class WidebandCalibration : BasicCalibrationItem
    {
        private float f_nHL;

        public float NHL
        {
            get
            {
                return f_nHL;
            }
            set
            {
                f_nHL = value;
            }
        }
    }

    /// <summary>
    /// Adds an nHL level per frequency on top of the inherited SPL values and Freq.
    /// </summary>
    public class TransientFrequencySpecificCalibration : BasicFrequencyCalibrationItem
    {
        private float f_nHL;

        public float NHL
        {
            get
            {
                return f_nHL;
            }
            set
            {
                f_nHL = value;
            }
        }
    }

    /// <summary>
    /// Adds an HL level per frequency on top of the inherited SPL values and Freq.
    /// </summary>
    public class ContinuousFrequencySpecificCalibration : BasicFrequencyCalibrationItem
    {
        private float f_HL;

        public float HL
        {
            get
            {
                return f_HL;
            }
            set
            {
                f_HL = value;
            }
        }
    }
}
