namespace MelraVex.Common
{
    /// <summary>
    /// Ключи для хранения и получения PatientFullInfo.ExtData
    /// </summary>
    public static class PatientExtDataKeys
    {
        /// <summary>
        /// Структурное подразделение организации
        /// </summary>
        public const string Department = "Department";

        /// <summary>
        /// Место рождения
        /// </summary>
        public const string BirthAddress = "BirthAddress";

        /// <summary>
        /// Сопутствующий диагноз
        /// </summary>
        public const string ConcomitantDiagnosis = "ConсDiagnos";

        /// <summary>
        /// Предварительное заключение психолога 
        /// </summary>
        public const string PsychoTest_Behavior = "PsychoTest_Behavior";
        /// <summary>
        /// Результат по шкале Дембо-Рубинштейн
        /// </summary>
        public const string PsychoTest_JEL = "PsychoTest_JEL";
        /// <summary>
        /// Код обследования
        /// </summary>
        public const string PsychoTest_SurveyCode = "PsychoTest_SurveyCode";
        /// <summary>
        /// Результат по шкале коммуникации
        /// </summary>
        public const string PsychoTest_ContactDegree = "PsychoTest_ContactDegree";
        /// <summary>
        /// Результат по шкале семьи (супружества)
        /// </summary>
        public const string PsychoTest_FamilyStatus = "PsychoTest_FamilyStatus";
        /// <summary>
        /// Результат по шкале эмоциональной обстановкой
        /// </summary>
        public const string PsychoTest_EmotionalBackground = "PsychoTest_EmotionalBackground";
        /// <summary>
        /// Результат по шкале двигательной активности
        /// </summary>
        public const string PsychoTest_MovementActivity = "PsychoTest_MovementActivity";
        /// <summary>
        /// Результат по шкале симптомов стресса
        /// </summary>
        public const string PsychoTest_SymptomsOfStress = "PsychoTest_SymptomsOfStress";

        /// <summary>
        /// Образование
        /// </summary>
        public const string Education = "Education";

        /// <summary>
        /// Социальный статус
        /// </summary>
        public const string SocialStatus = "SocialStatus";
        /// <summary>
        /// Профессия
        /// </summary>
        public const string Profession = "Profession";
        /// <summary>
        /// Место работы
        /// </summary>
        public const string EmplPlace = "EmplPlace";
        /// <summary>
        /// Служба
        /// </summary>
        public const string ServiceRecord = "ServiceRecord";
        /// <summary>
        /// Участие в в/с конфликтах
        /// </summary>
        public const string ArmedConflictWork = "ArmedConflictWork";
        /// <summary>
        /// Назначение (от кого)
        /// </summary>
        public const string AssignFrom = "AssignFrom";
        /// <summary>
        /// Параметр
        /// </summary>
        public const string Param = "Param";
        /// <summary>
        /// Значение
        /// </summary>
        public const string Value = "Value";
        /// <summary>
        /// Семейное положение ('холост', 'замужем', 'не замужем', ...)
        /// </summary>
        public const string Family_Status = "Family_Status";
        /// <summary>
        /// Группа крови ( O, A, B, AB )
        /// </summary>
        public const string BloodGroup = "BloodGroup";
        /// <summary>
        /// Резус-фактор ( +/- )
        /// </summary>
        public const string Rhesus = "Rhesus";

        /// <summary>
        /// Окружность грудной клетки (при выдохе) в см
        /// </summary>
        public const string ChestGirth = "ChestGirth";

        /// <summary>
        /// Жизненная емкость легких (ЖЕЛ) в л
        /// </summary>
        public const string VC = "VC";

        /// <summary>
        /// Скорость распространения пульсовой волны в м/c
        /// </summary>
        public const string PWV_L1 = "PWV_L1";

        /// <summary>
        /// Скорость распространения пульсовой волны в м/c
        /// </summary>
        public const string PWV_L2 = "PWV_L2";

        /// <summary>
        /// Скорость распространения пульсовой волны в м/c
        /// </summary>
        public const string PWV_L3 = "PWV_L3";

        /// <summary>
        /// Скорость распространения пульсовой волны в м/c
        /// </summary>
        public const string PWV_L4 = "PWV_L4";

        /// <summary>
        /// Скорость распространения пульсовой волны в м/c
        /// </summary>
        public const string PWV_L5 = "PWV_L5";

        /// <summary>
        /// Инвалидность ('I', 'II', 'III')
        /// </summary>
        public const string Disablement = "Disablement";

        /// <summary>
        /// Число
        /// </summary>
        public const string EntryDay = "EntryDay";

        /// <summary>
        /// Учетная форма направления
        /// </summary>
        public const string Certificate = "Certificate";

        /// <summary>
        /// Диагноз основного заболевания
        /// </summary>
        public const string ReasonDis = "ReasonDis";

        /// <summary>
        /// Степень утраты трудоспособности
        /// </summary>
        public const string DegreeDis = "DegreeDis";

        /// <summary>
        /// Область
        /// </summary>
        public const string Province = "Province";

        /// <summary>
        /// Район
        /// </summary>
        public const string Area = "Area";

        /// <summary>
        /// Населенный пункт
        /// </summary>
        public const string Settlement = "Settlement";

        /// <summary>
        /// Номер школы
        /// </summary>
        public const string SchoolNum = "SchoolNum";

        /// <summary>
        /// Класс
        /// </summary>
        public const string Class = "Class";

        /// <summary>
        /// Отметка об индивидуальном положении сиденья
        /// </summary>
        public const string IndividualSeatPosition = "SeatPosition";
        /// <summary>
        /// The stored key is "PedalsPosition", not the member name. Entries already saved depend on
        /// this string, so it must not change.
        /// </summary>
        public const string IndividualPedalsPosition = "PedalsPosition";

        /// <summary>
        /// Порода
        /// </summary>
        public const string Breed = "Breed";

        /// <summary>
        /// Вид
        /// </summary>
        public const string Species = "Species";

        /// <summary>
        /// Владелец
        /// </summary>
        public const string OwnerName = "OwnerName";

        /// <summary>
        /// ID животного
        /// </summary>
        public const string AnimalID = "AnimalID";

        /// <summary>
        /// День обучения (начиная с 1)
        /// </summary>
        public const string DayOfTraining = "DayOfTraining";

        /// <summary>
        /// Id начального владельца
        /// </summary>
        public const string OriginalOwnerId = "OriginalOwnerId";
    }
}
