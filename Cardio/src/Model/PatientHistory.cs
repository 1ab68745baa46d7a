namespace Cardio.Model
{
    /// <summary>
    /// Пациент со своими исследованиями (элемент файла экспорта *.aeix)
    /// </summary>
    public class PatientHistory
    {
        public PatientHistory()
        {
        }

        public PatientHistory(PatientData patientData, ResearchCard[] researchCards)
        {
            PatientData = patientData;
            ResearchCards = researchCards;
        }

        public PatientData PatientData { get; set; }

        public ResearchCard[] ResearchCards { get; set; }

        /// <summary>
        /// Пациенты различаются по ФИО и дате рождения
        /// </summary>
        public string GetUniqName()
        {
            return $"{PatientData?.Name} ({PatientData?.Birthdate:dd.MM.yyyy})";
        }
    }
}
