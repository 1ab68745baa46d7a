/*
 * Defines a fixed set of string constants. Each one names an entry of extended checkup data, such
 * as blood pressure, body measurements, staff names, observation notes and exam flags. The class
 * has no state and no methods. Callers use these fields instead of literal strings, so every use
 * of a key shares one spelling.
 */
namespace MelraVex.Common
{
    /// <summary>
    /// The members are const, so C# copies each value into every assembly that references it at
    /// compile time. A changed value reaches other assemblies only after they are rebuilt.
    /// </summary>
    public static class CheckupExtDataKeys
    {
        /// <summary>
        /// The value is an abbreviation that differs from the field name. Renaming the field leaves
        /// the string "SBP" unchanged, while editing the value changes the key for every caller.
        /// </summary>
        public const string SystolicBP = "SBP";
        public const string DiastolicBP = "DBP";
        public const string Hl = "Hl";
        public const string ConclusionKey = "ConclusionKey";
        public const string PregWeeksCount = "PregWeeksCount";
        public const string Computer = "Computer";
        public const string Options = "Options";
        public const string AnalysisUserName = "Analysis_UserName";
        public const string Assistant = "Assistant";
        public const string Medicaments = "Medicaments";
        public const string Nurse = "Nurse";
        public const string Doctor = "Doctor";
        public const string Height = "Height";
        public const string Weight = "Weight";
        public const string StartRecordTime = "StartRecordTime";
        public const string ObservComment = "ObservComment";
        public const string ContactDegree = "ContactDegree";
        public const string BehaviouralPattern = "BehaviouralPattern";
        public const string Motion = "Motion";
        public const string Emotions = "Emotions";
        public const string StressDemagesSymptoms = "StressDemagesSymptoms";
        public const string ObservationKey = "ObservationKey";
        public const string PatientGenus = "PatientGenus";
        public const string CheckupState = "CheckupState";
        public const string DataStorageCheckupId = "DataStorageCheckupId";
        public const string Class = "Class";
        public const string VC = "VC";
        public const string ChestGirth = "ChestGirth";
        /// <summary>
        /// These five fields follow one pattern, and each numbered suffix is carried into the
        /// value.
        /// </summary>
        public const string PWV_L1 = "PWV_L1";
        public const string PWV_L2 = "PWV_L2";
        public const string PWV_L3 = "PWV_L3";
        public const string PWV_L4 = "PWV_L4";
        public const string PWV_L5 = "PWV_L5";
        public const string BParmL = "BParmL";
        public const string BParmR = "BParmR";
        public const string BPankleL = "BPankleL";
        public const string BPankleR = "BPankleR";
        public const string WaistCircle = "WaistCircle";
        public const string ThighCircle = "ThighCircle";
        public const string IsVideoPresent = "IsVideoPresent";
        public const string ExamDuration = "ExamDuration";
        public const string IsAmbulatory = "IsAmbulatory";
        public const string IsPSG = "IsPSG";
        public const string WasEdited = "WasEdited";
        public const string IsVideoEdited = "IsVideoEdited";
        public const string CheckupTypeName = "CheckupTypeName";
        /// <summary>
        /// This is the only value here that begins with the full class name.
        /// </summary>
        public const string CheckupExtDataKeys_PState = "CheckupExtDataKeys_PState";
        public const string AddictionExtent = "AddictionExtent";
        public const string AddictionExtentGroup = "AddictionExtentGroup";
        public const string ContraIndication = "ContraIndication";

    }
}
