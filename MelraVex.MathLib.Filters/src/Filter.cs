/*
 * Abstract base for the filters: it holds their shared settings. These are the decimation factor,
 * phase and custom delays, the predictor that invents samples beyond the available data, and the
 * online and offline modes that control which source data the predictor sees. index counts samples
 * consumed by streaming filtering; once it is non-zero, most setters throw until Complete resets
 * it. Convenience overloads forward to the abstract DoFilter and DoFilterDirect, and changing the
 * decimation factor or a delay raises an event.
 */
using System;

namespace MelraVex.MathLib.Filters
{
    #region Описание базового класса для всех фильтров
    public abstract class Filter
    {
        #region Закрытые данные класса
        protected internal bool active = true;
        protected int downFactor = 1;
        protected int phaseDelay = 0;
        protected int customDelay = 0;
        protected int transientSegmentLength = 0;
        /// <summary>
        /// Default predictor for extending data past its edges; it can be replaced only while index
        /// is 0.
        /// </summary>
        protected SequencePredictor predictor = new SequencePredictorAverage(1);
        protected bool useSourseDataForPredictionsOnLine = false;
        protected bool useSourseDataForPredictionsOffLine = true;
        /// <summary>
        /// Input samples consumed by streaming DoFilter since the last Complete. A non-zero value
        /// locks the settings that shape the native state.
        /// </summary>
        protected int index = 0;
        /// <summary>
        /// Scratch array for DoFilterOne: input goes in slot 0 and output in slot 1, so one array
        /// serves as both source and destination.
        /// </summary>
        protected float[] buf_FilterOne = new float[2];
        #endregion
        #region Открытые свойства класса
        public virtual bool Active
        {
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
        }
        public virtual int DownFactor
        {
            get
            {
                return downFactor;
            }
            set
            {
                // Changing the factor after streaming has started would not match the state that
                // is already built, so it is refused.
                if (index > 0) throw new Exception();
                if (value <= 0) throw new Exception("Недопустимое значение коэффициента прореживания!");
                if (value != downFactor)
                {
                    downFactor = value;
                    OnDownFactorChanged();
                }
            }
        }

        public virtual int Order
        {
            get
            {
                return 0;
            }
        }

        public virtual int PhaseDelay
        {
            get
            {
                return phaseDelay;
            }
            set
            {
                if (index > 0) throw new Exception();
                if (value < 0) throw new Exception("Недопустимое значение фазовой задержки!");
                if (value != phaseDelay)
                {
                    phaseDelay = value;
                    OnDelaysChanged();
                }
            }
        }

        public virtual int CustomDelay
        {
            get
            {
                return customDelay;
            }
            set
            {
                if (index > 0) throw new Exception();
                if (value < 0) throw new Exception("Недопустимое значение пользовательской задержки!");
                if (value != customDelay)
                {
                    customDelay = value;
                    OnDelaysChanged();
                }
            }
        }

        /// <summary>
        /// Total delay: the phase delay of the coefficients plus the custom delay. FIRFilter uses
        /// it as the unit tap position when inactive and to align decimation blocks.
        /// </summary>
        public int DelayCount
        {
            get
            {
                return phaseDelay + customDelay;
            }
        }

        public virtual int TransientSegmentLength
        {
            get
            {
                return transientSegmentLength;
            }
            set
            {
                if (index > 0) throw new Exception();
                if (value <= 0) throw new Exception("Недопустимое значение длины предыстории!");
                if (value != transientSegmentLength)
                    transientSegmentLength = value;
            }
        }

        public virtual SequencePredictor Predictor
        {
            get
            {
                return predictor;
            }
            set
            {
                if (index > 0) throw new Exception();
                if (value == null) throw new Exception("Экстраполятор не задан!");
                if (value != predictor)
                    predictor = value;
            }
        }

        public bool UseSourseDataForPredictionsOnLine
        {
            get
            {
                return useSourseDataForPredictionsOnLine;
            }
            set
            {
                if (index > 0) throw new Exception();
                if (value != useSourseDataForPredictionsOnLine)
                    useSourseDataForPredictionsOnLine = value;
            }
        }

        /// <summary>
        /// Not locked by index, because only DoFilterDirect reads it and that method keeps no state
        /// between calls.
        /// </summary>
        public bool UseSourseDataForPredictionsOffLine
        {
            get
            {
                return useSourseDataForPredictionsOffLine;
            }
            set
            {
                useSourseDataForPredictionsOffLine = value;
            }
        }

        public int Index { get { return index; } }
        #endregion
        #region Защищенные методы класса
        protected virtual void OnDownFactorChanged()
        {
            if (DownFactorChanged != null) DownFactorChanged(this, EventArgs.Empty);
        }

        protected virtual void OnDelaysChanged()
        {
            if (DelaysChanged != null) DelaysChanged(this, EventArgs.Empty);
        }
        #endregion
        #region Конструкторы класса
        protected Filter()
        {
        }
        /// <summary>
        /// Finalization releases whatever the derived Complete frees, such as native filter state.
        /// </summary>
        ~Filter() { Complete(); }
        #endregion
        #region Открытые методы класса
        /// <summary>
        /// Resetting index here unlocks the settings; overrides are expected to also release their
        /// own state.
        /// </summary>
        public virtual void Complete() { index = 0; }
        public virtual void Reset() { }
        public int DoFilter(float[] sourceData, float[] destinationData)
        {
            // Filters the whole source from position 0 into the destination from position 0.
            return DoFilter(sourceData, destinationData, 0, 0, sourceData.Length);
        }
        public int DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int count)
        {
            return DoFilter(sourceData, destinationData, sourceIndex, 0, count);
        }
        /// <summary>
        /// Filters a single sample. Returns false when the implementation produces no output for
        /// it, as a decimating filter does between outputs; destinationData is then left unchanged.
        /// </summary>
        public bool DoFilterOne(float sourceData, ref float destinationData)
        {
            buf_FilterOne[0] = sourceData;
            int c = DoFilter(buf_FilterOne, buf_FilterOne, 0, 1, 1);
            if (c == 1)
            {
                destinationData = buf_FilterOne[1];
                return true;
            }
            else return false;
        }
        public abstract int DoFilter(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count);
        public int DoFilterDirect(float[] sourceData, float[] destinationData)
        {
            // The destination length is used as the input count.
            return DoFilterDirect(sourceData, destinationData, 0, 0, destinationData.Length);
        }
        public int DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int count)
        {
            return DoFilterDirect(sourceData, destinationData, sourceIndex, 0, count);
        }
        public int DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, int sourceIndex, int count)
        {
            return DoFilterDirect(sourceData, destinationData, (long)sourceIndex, 0, count);
        }
        public abstract int DoFilterDirect(float[] sourceData, float[] destinationData, int sourceIndex, int destinationIndex, int count);
        public abstract int DoFilterDirect(FilterReadDelegate sourceData, float[] destinationData, long sourceIndex, int destinationIndex, int count);
        #endregion
        #region События
        public event EventHandler DownFactorChanged;
        public event EventHandler DelaysChanged;
        #endregion
    }
    #endregion
}
