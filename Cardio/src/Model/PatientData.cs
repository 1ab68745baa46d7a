using System;

namespace Cardio.Model
{
    /// <summary>
    /// Карта пациента
    /// </summary>
    public class PatientData : AData
    {
        public int Id { get; set; }

        /// <summary>
        /// ФИО
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Дата рождения (в базе хранится как MM/dd/yyyy)
        /// </summary>
        public DateTime Birthdate { get; set; }

        /// <summary>
        /// Пол: true - мужской
        /// </summary>
        public bool Gender { get; set; }

        public double Weight { get; set; }

        public double Height { get; set; }

        /// <summary>
        /// Дата последнего исследования (DateTime.MinValue, если исследований нет)
        /// </summary>
        public DateTime DateOfResearch { get; set; }

        public string Nationality { get; set; }

        public override bool Verify()
        {
            return !string.IsNullOrWhiteSpace(Name) && Birthdate != DateTime.MinValue && Height > 0 && Weight > 0;
        }

        public override string GetErrorString()
        {
            var result = "";
            if (string.IsNullOrWhiteSpace(Name))
                result += $" {BlackDot}  ФИО пациента должно быть заполнено.\n";
            if (Birthdate == DateTime.MinValue)
                result += $" {BlackDot}  Дата рождения должна быть указана в формате ДД.ММ.ГГГГ.\n";
            if (Height <= 0)
                result += $" {BlackDot}  Рост должен быть больше нуля.\n";
            if (Weight <= 0)
                result += $" {BlackDot}  Вес должен быть больше нуля.\n";
            return result;
        }

        /// <summary>
        /// Полных лет на дату at
        /// </summary>
        public int GetAge(DateTime at)
        {
            var age = at.Year - Birthdate.Year;
            if (at < Birthdate.AddYears(age))
                age--;
            return age;
        }
    }
}
