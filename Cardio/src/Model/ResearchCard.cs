using System;

namespace Cardio.Model
{
    /// <summary>
    /// Карта исследовании
    /// </summary>
    public class ResearchCard : AData
    {
        /// <summary>
        /// Id карты обследовании
        /// </summary>
        public int Id { get; set; } = -1;

        /// <summary>
        /// ID пациента
        /// </summary>
        public int PatientId { get; set; }

        /// <summary>
        /// Дата обследования
        /// </summary>
        public DateTime DateOfResearch { get; set; }

        /// <summary>
        /// Есть ли вредные привычки
        /// </summary>
        public bool BadHabits { get; set; }

        /// <summary>
        /// Список вредных привычек
        /// </summary>
        public string ListOfBadHabits { get; set; }

        /// <summary>
        /// Есть ли хронические заболевания
        /// </summary>
        public bool ChronicDiseases { get; set; }

        /// <summary>
        /// Список хронических заболеваний
        /// </summary>
        public string ListOfChronicDiseases { get; set; }

        /// <summary>
        /// Занятия спортом
        /// </summary>
        public bool Fitness { get; set; }

        /// <summary>
        /// Корректирующая информация о занятиях спортом
        /// </summary>
        public string FitnessInformation { get; set; }

        /// <summary>
        /// Занятия спорт. единоборствами
        /// </summary>
        public bool Sport { get; set; }

        /// <summary>
        /// Виды занятий спорт. единоборств
        /// </summary>
        public string SportInformation { get; set; }

        /// <summary>
        /// Употребляемые препараты
        /// </summary>
        public bool Drugs { get; set; }

        /// <summary>
        /// Список действующих/употребляемых препаратов
        /// </summary>
        public string ListOfDrugs { get; set; }

        /// <summary>
        /// Употребление тоников
        /// </summary>
        public bool Tonic { get; set; }

        /// <summary>
        /// Информация о характере трудовой деятельности и условиях труда
        /// </summary>
        public string ProfessionalActivity { get; set; }

        /// <summary>
        /// RR интервалы
        /// </summary>
        public string RRD { get; set; }

        /// <summary>
        /// Матрица данных
        /// </summary>
        public string Matrix { get; set; }

        /// <summary>
        /// Вес
        /// </summary>
        public double Weight { get; set; }

        /// <summary>
        /// Рост
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Минимальный пульс
        /// </summary>
        public double PulseMin { get; set; }

        /// <summary>
        /// Максимальный пульс
        /// </summary>
        public double PulseMax { get; set; }

        /// <summary>
        /// Средний пульс
        /// </summary>
        public double PulseAvg { get; set; }

        /// <summary>
        /// Длительность исследования в миллисекундах
        /// </summary>
        public int ResearchDuration { get; set; }

        /// <summary>
        /// Дополнительная информация
        /// </summary>
        public string ExtraInformation { get; set; }

        /// <summary>
        /// Parses the stored RR interval string each time it is called; the result is not cached.
        /// </summary>
        public RrData GetRrData()
        {
            return new RrData(RRD);
        }

        /// <summary>
        /// Проверка полей
        /// </summary>
        /// <returns></returns>
        public override bool Verify()
        {
            // Every yes/no answer that is marked true requires its matching text field. A null or
            // empty string fails, but whitespace passes.
            if (BadHabits)
            {
                if (string.IsNullOrEmpty(ListOfBadHabits))
                {
                    return false;
                }
            }
            if (ChronicDiseases)
            {
                if (string.IsNullOrEmpty(ListOfChronicDiseases))
                {
                    return false;
                }
            }
            if (Fitness)
            {
                if (string.IsNullOrEmpty(FitnessInformation))
                {
                    return false;
                }
            }
            // Tonic has no text field, so it is not checked.
            if (Drugs)
            {
                if (string.IsNullOrEmpty(ListOfDrugs))
                {
                    return false;
                }
            }
            if (Sport)
            {
                if (string.IsNullOrEmpty(SportInformation))
                {
                    return false;
                }
            }

            // The work-activity text is always required, whatever the flags are.
            if (string.IsNullOrEmpty(ProfessionalActivity))
            {
                return false;
            }
            // Passing Verify means GetErrorString returns an empty string. The two methods must
            // check the same rules.
            return true;
        }

        /// <summary>
        /// Сообщение об ошибках при несоблюдении полей в функции Verify
        /// </summary>
        /// <returns></returns>
        public override string GetErrorString()
        {
            // Builds one bullet line per broken rule, with every failed rule listed, unlike
            // Verify, which stops at the first failure. The order of the Sport and Drugs checks
            // differs from Verify, which affects only the order of the messages.
            var result = "";
            if (BadHabits)
            {
                if (string.IsNullOrEmpty(ListOfBadHabits))
                {
                    result += " •  При наличии вредных привычек, строка с ними должна быть заполнена.\n";
                }
            }
            if (ChronicDiseases)
            {
                if (string.IsNullOrEmpty(ListOfChronicDiseases))
                {
                    result += " •  При наличии хронических заболеваний, строка с ними должна быть заполнена.\n";
                }
            }
            if (Fitness)
            {
                if (string.IsNullOrEmpty(FitnessInformation))
                {
                    result += " •  При наличии физической активности, строка с ней должна быть заполнена.\n";
                }
            }
            if (Sport)
            {
                if (string.IsNullOrEmpty(SportInformation))
                {
                    result += " •  При наличии профессионального спорта в жизни, строка с ними должна быть заполнена.\n";
                }
            }
            if (Drugs)
            {
                if (string.IsNullOrEmpty(ListOfDrugs))
                {
                    result += " •  При наличии употребляемых препаратов, строка с ними должна быть заполнена.\n";
                }
            }
            // This line ends without a period, unlike the other messages.
            if (string.IsNullOrEmpty(ProfessionalActivity))
            {
                result += " •  Информация о характере трудовой деятельности должна быть заполнена\n";
            }
            return result;
        }
    }
}
