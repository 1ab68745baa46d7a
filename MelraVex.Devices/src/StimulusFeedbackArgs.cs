using System;
using MelraVex.Common;

namespace MelraVex.Devices
{
    /// <summary>
    /// Информация о реальных параметрах стимуляции.
    /// Для слуховой стимуляции зачатую требуется несколько проходов генерации, чтобы получить реальное значение тона,
    /// длительности и т.д. Это нужно, чтобы учесть поправочные коэффициенты, например, автостимулятора.
    /// Изменение параметров стимуляции после вызова UpdateStimulatorDeviceState() невозможно без последующего 
    /// вызова UpdateStimulatorDeviceState(), так что нужно сохранять заданные и реальные параметры в разных 
    /// переменных.
    /// </summary>
    public class StimulusFeedbackArgs
    {
        /// <summary>
        /// RealStimulusValue2 stays NaN when this constructor is used.
        /// </summary>
        public StimulusFeedbackArgs(StimulusErrorCode code, CurvePointType stimulusPointType,
            float realStimulusValue)
        {
            Code = code;
            this.StimulusPointType = stimulusPointType;
            RealStimulusValue = realStimulusValue;
        }

        public StimulusFeedbackArgs(StimulusErrorCode code, CurvePointType stimulusPointType, 
            float realStimulusValue, float realStimulusValue2)
        {
            Code = code;
            this.StimulusPointType = stimulusPointType;
            RealStimulusValue = realStimulusValue;
            RealStimulusValue2 = realStimulusValue2;
        }

        public StimulusErrorCode Code;
        public CurvePointType StimulusPointType;
        /// <summary>
        /// NaN marks a value that the generator did not report.
        /// </summary>
        public float RealStimulusValue = Single.NaN;
        public float RealStimulusValue2 = Single.NaN;
    }
}
