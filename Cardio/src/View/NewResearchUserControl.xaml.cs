/*
 * Collects a patient's lifestyle and health answers before a research run. The constructor fills
 * the form from an optional existing ResearchCard, sets the start button for a fixed five-minute
 * run and hides the duration combo box. On start, Run_Click builds a new card from the controls
 * and checks it with Verify. If the check fails it raises InputErrorEvent with the error text;
 * otherwise it raises RunResearchEvent with the duration and the card. Cancel raises CancelEvent
 * with the patient id.
 */
using System.Windows;
using Cardio.Model;
using Cardio.UI_Components;
using Cardio.ViewModel;

namespace Cardio.View
{
    public partial class NewResearchUserControl
    {
        public event UserControlHandler CancelEvent;
        public event UserControlHandler RunResearchEvent;
        public event UserControlHandler InputErrorEvent;

        /// <summary>
        /// Holds the card given to Load, which may be null; Run_Click builds a fresh card from the
        /// controls and does not edit this one.
        /// </summary>
        private ResearchCard _researchCard;
        private readonly int _patientId;

        public NewResearchUserControl(int patientId, ResearchCard researchCard)
        {
            InitializeComponent();
            
            _patientId = patientId;
            // Load must run after InitializeComponent, because it writes into the named controls
            // that InitializeComponent creates.
            Load(researchCard);
            
            StartButton.Content = "Запустить исследование (5 минут)";
            StartButton.Width = 388;
            ComboBoxTime.Visibility = Visibility.Hidden;
        }

        private void Load(ResearchCard researchCard)
        {
            _researchCard = researchCard;
            // A null card leaves every control at its default, so the form starts blank; the field
            // is still set to null.
            if (researchCard == null) return;
            
            HasHabits.IsChecked = _researchCard.BadHabits;
            BadHabits.Text = _researchCard.ListOfBadHabits;
            
            HasChronicDiseases.IsChecked = _researchCard.ChronicDiseases;
            ChronicDiseases.Text = _researchCard.ListOfChronicDiseases;
            
            HasFitness.IsChecked = _researchCard.Fitness;
            Fitness.Text = _researchCard.FitnessInformation;
            
            HasSport.IsChecked = _researchCard.Sport;
            Sport.Text = _researchCard.SportInformation;
            
            HasDrugs.IsChecked = _researchCard.Drugs;
            Drugs.Text = _researchCard.ListOfDrugs;
            
            HasTonic.IsChecked = _researchCard.Tonic;
            // Tonic has only a checkbox, and the activity text is filled whatever the flags are.
            Activity.Text = _researchCard.ProfessionalActivity;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CancelEvent?.Invoke(this, new UserControlHandlerArgs(_patientId));
        }

        private void Run_Click(object sender, RoutedEventArgs e)
        {
            // Each list or description field is kept only when its checkbox is checked, otherwise
            // it is null; an indeterminate (null) IsChecked counts as unchecked. The professional
            // activity text is always taken.
            var researchCard = new ResearchCard()
            {
                PatientId = _patientId,
                BadHabits = HasHabits.IsChecked ?? false,
                ListOfBadHabits = (HasHabits.IsChecked ?? false) ? BadHabits.Text : null,
                ChronicDiseases = HasChronicDiseases.IsChecked ?? false,
                ListOfChronicDiseases = (HasChronicDiseases.IsChecked ?? false) ? ChronicDiseases.Text : null,
                Fitness = HasFitness.IsChecked ?? false,
                FitnessInformation = (HasFitness.IsChecked ?? false) ? Fitness.Text : null,
                Sport = HasSport.IsChecked ?? false,
                SportInformation = (HasSport.IsChecked ?? false) ? Sport.Text : null,
                Drugs = HasDrugs.IsChecked ?? false,
                ListOfDrugs = (HasDrugs.IsChecked ?? false) ? Drugs.Text : null,
                Tonic = HasTonic.IsChecked ?? false,
                ProfessionalActivity = Activity.Text
            };

            if (!researchCard.Verify())
            {
                var error = "Проверьте корректность данных. Следующие поля должны соответствовать критериям:\n\n" +
                            researchCard.GetErrorString();
                InputErrorEvent?.Invoke(this, new UserControlHandlerArgs(error));
                return;
            }

            // 5 * 60 * 1000 = 300000 milliseconds, matching the button caption; handlers receive
            // it at index 0 of the array and the card at index 1.
            var time = 5 * 60 * 1000; // 5 минут
            RunResearchEvent?.Invoke(this, new UserControlHandlerArgs(new object[] {time, researchCard}));
        }
    }
}
