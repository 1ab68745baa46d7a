/*
 * Shows the conclusion for one study and raises one of three events from its buttons. Before each
 * event the text box content is copied into the same ResearchCard instance, and that card is
 * handed on; going back and finishing pass it directly, printing passes it in a one-element array.
 */
using System.Windows;
using Cardio.Model;
using Cardio.ViewModel;

namespace Cardio.View
{
    /// <summary>
    /// Заключение по исследованию: функциональное состояние и редактируемая дополнительная
    /// информация, которая записывается в карту исследования перед каждым событием.
    /// </summary>
    public partial class ConclusionUserControl : AUserControl
    {
        public event UserControlHandler ToResearchEvent;
        public event UserControlHandler FinishEvent;
        public event UserControlHandler PrintReportEvent;

        private readonly ResearchCard _researchCard;

        public ConclusionUserControl(string funcState, string extraInformation, PatientData patientData, ResearchCard researchCard)
        {
            InitializeComponent();
            _researchCard = researchCard;
            // The header's close-style controls are set up by InitializeFields, and the minimize
            // button is then hidden for this screen.
            Header.InitializeFields(patientData, true);
            Header.MinimizeButton.Visibility = Visibility.Hidden;
            FuncState.Text = funcState;
            ExtraInformation.Text = extraInformation;
        }

        /// <summary>
        /// Writes into the held card before returning it, so the edited text is stored even when no
        /// handler is attached.
        /// </summary>
        private ResearchCard UpdatedCard()
        {
            _researchCard.ExtraInformation = ExtraInformation.Text;
            return _researchCard;
        }

        private void ToResearch_Click(object sender, RoutedEventArgs e)
        {
            ToResearchEvent?.Invoke(this, new UserControlHandlerArgs(UpdatedCard()));
        }

        private void Finish_Click(object sender, RoutedEventArgs e)
        {
            FinishEvent?.Invoke(this, new UserControlHandlerArgs(UpdatedCard()));
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            PrintReportEvent?.Invoke(this, new UserControlHandlerArgs(new[] { UpdatedCard() }));
        }
    }
}
