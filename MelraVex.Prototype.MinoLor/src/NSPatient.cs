using System;
using System.Linq;

namespace MelraVex.Prototype.MinoLor
{
    /// <summary>
    /// Пациент.
    /// </summary>
    public class NSPatient
    {
        public NSPatient()
        {
            Guid = Guid.NewGuid();
        }

        public virtual Guid Guid { get; set; }

        public virtual string FirstName { get; set; }

        public virtual string MiddleName { get; set; }

        public virtual string LastName { get; set; }

        /// <summary>
        /// Фамилия, имя и отчество.
        /// </summary>
        public virtual string FIO
        {
            get { return GenerateFIO(FirstName, MiddleName, LastName); }
        }

        /// <summary>
        /// "Фамилия Имя Отчество"; empty parts are left out.
        /// </summary>
        public static string GenerateFIO(string firstName, string middleName, string lastName)
        {
            return string.Join(" ", new[] { lastName, firstName, middleName }.Where(s => !string.IsNullOrWhiteSpace(s)).Select(s => s.Trim()));
        }

        /// <summary>
        /// Пол: 1 - мужской, 2 - женский, 0 - не указан.
        /// </summary>
        public virtual int Sex { get; set; }

        public virtual DateTime? Birthday { get; set; }
    }
}
