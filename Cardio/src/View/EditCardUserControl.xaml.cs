/*
 * A form for creating or editing one patient card. Passing null starts a new card; passing data
 * fills the fields for editing. The buttons do not store anything themselves. Cancel reports
 * whether the form differs from the starting state, Delete hands back the loaded card, and Save
 * builds a candidate card, checks it with Verify, and raises either the save event or the error
 * event with a message.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static System.Windows.Visibility;
using Cardio.Logger;
using Cardio.Model;
using Cardio.ViewModel;

namespace Cardio.View
{
    public partial class EditCardUserControl : AUserControl
    {
        /// <summary>
        /// Null while creating a new card. Load sets it once, and later methods read it but never
        /// write to it.
        /// </summary>
        private PatientData _patientData;

        public event UserControlHandler CancelEvent;

        public event UserControlHandler DeleteCardEvent;

        public event UserControlHandler SaveEditEvent;

        public event UserControlHandler EditErrorEvent;

        public EditCardUserControl(PatientData patientData)
        {
            InitializeComponent();
            Load(patientData);
        }

        /// <summary>
        /// The date and number formats used here must match the ones in IsChanged. Otherwise an
        /// untouched form would compare as changed.
        /// </summary>
        private void Load(PatientData patientData)
        {
            _patientData = patientData;
            if (_patientData != null)
            {
                Header.Content = "Редактировать карту пациента";

                PatientName.Text = patientData.Name;
                GenderTongle.IsChecked = patientData.Gender;
                BirthDate.Text = patientData.Birthdate.ToString("dd.MM.yyyy");
                // The "0.##" format keeps at most two decimals and drops trailing zeros, so 180
                // shows as "180" and 175.5 shows as "175.5".
                PatientHeight.Text = patientData.Height.ToString("0.##");
                PatientWeight.Text = patientData.Weight.ToString("0.##");
            }
            else
            {
                Header.Content = "Создать карту пациента";

                // A new card has nothing to delete, so the remove button is hidden.
                RemoveButton.Visibility = Hidden;
            }
        }

        /// <summary>
        /// Parsing uses Convert.ToDateTime with the current culture. If the text cannot be parsed,
        /// the error is logged and DateTime.MinValue is returned instead of throwing, so MakeData
        /// always gets a date.
        /// </summary>
        private DateTime ParseBirthDate(String value)
        {
            try
            {
                return Convert.ToDateTime(value);
            }
            catch (Exception e)
            {
                Logger.Logger.LogError("Date parse exception: " + e.Message);
                return DateTime.MinValue;
            }
        }

        private PatientData MakeData()
        {
            // The result is the value returned by Clone rather than the loaded object, so the
            // form's edits are written to the Clone result. When creating, a new PatientData is
            // used instead.
            var newData = ((PatientData)_patientData?.Clone()) ?? new PatientData();

            newData.Name = PatientName.Text;
            // A null toggle state leaves the gender taken from the starting object unchanged.
            if (GenderTongle.IsChecked != null) newData.Gender = (bool)GenderTongle.IsChecked;
            newData.Birthdate = ParseBirthDate(BirthDate.Text);
            double height, weight;
            // Text that does not parse becomes 0, for example "abc" or an empty field.
            newData.Height = Double.TryParse(PatientHeight.Text, out height) ? height : 0;
            newData.Weight = Double.TryParse(PatientWeight.Text, out weight) ? weight : 0;

            return newData;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CancelEvent?.Invoke(this, new UserControlHandlerArgs(IsChanged(), _patientData));
        }

        /// <summary>
        /// For a new card, any non-empty text field counts as a change; the gender toggle is not
        /// considered. For an existing card, each value is formatted the same way as in Load and
        /// compared with the field text.
        /// </summary>
        private bool IsChanged()
        {
            if (_patientData == null)
                return !String.IsNullOrEmpty(PatientName.Text)
                       || !String.IsNullOrEmpty(BirthDate.Text)
                       || !String.IsNullOrEmpty(PatientHeight.Text)
                       || !String.IsNullOrEmpty(PatientWeight.Text);

            return (!_patientData.Name.Equals(PatientName.Text))
                   || (!_patientData.Gender.Equals(GenderTongle.IsChecked))
                   || (!_patientData.Birthdate.ToString("dd.MM.yyyy").Equals(BirthDate.Text))
                   || (!_patientData.Height.ToString("0.##").Equals(PatientHeight.Text))
                   || (!_patientData.Weight.ToString("0.##").Equals(PatientWeight.Text));
        }

        private void DeleteCard_Click(object sender, RoutedEventArgs e)
        {
            DeleteCardEvent?.Invoke(this, new UserControlHandlerArgs(_patientData));
        }

        /// <summary>
        /// The candidate from MakeData is only passed outward. _patientData is not replaced here.
        /// </summary>
        private void SaveChanges_Click(object sender, RoutedEventArgs e)
        {
            var newData = MakeData();

            if (!newData.Verify())
            {
                var message = "Проверьте корректность данных. Следующие поля должны соответствовать критериям:\n\n" + newData.GetErrorString();

                EditErrorEvent?.Invoke(this, new UserControlHandlerArgs(message));
            }
            else
            {
                SaveEditEvent?.Invoke(this, new UserControlHandlerArgs(newData));
            }
        }
    }
}
