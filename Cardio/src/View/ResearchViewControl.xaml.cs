/*
 * Builds the result screen for one or more research cards and passes user actions to the host
 * through events. The constructor fills the header from the patient data. With exactly one card,
 * that card's RR data and decoded matrix answer fill five pages as single series. With any other
 * count, the first two cards are compared, each titled by its research date, and the conclusion
 * and print buttons are hidden. A tab click stores the page index, and the print request later
 * sends that index.
 */
using System.Linq;
using System.Windows;
using Cardio.Model;
using Cardio.ViewModel;

namespace Cardio.View
{
    /// <summary>
    /// Результаты исследования: вкладки кардиограммы, скаттерграммы, хаосграммы, рейтингов и
    /// матрицы. Одно исследование показывается отдельно, несколько - сравниваются первые два.
    /// </summary>
    public partial class ResearchViewControl : AUserControl
    {
        public event UserControlHandler ReturnEvent;
        public event UserControlHandler ShowConclusionEvent;
        public event UserControlHandler ServerRequest;
        public event UserControlHandler PrintTab;

        private readonly PatientData _patientData;
        private readonly ResearchCard[] _researchCards;
        /// <summary>
        /// The constructor receives this flag, and the control passes it on unchanged in the
        /// ReturnEvent and ServerRequest arguments.
        /// </summary>
        private readonly bool _show;
        /// <summary>
        /// Index of the visible page, in the order Beat, Scatter, Chaos, Ratio, MatrixView. It
        /// stays 0 until a tab is clicked, and it is sent with PrintTab.
        /// </summary>
        private int _tab;

        public ResearchViewControl(PatientData patientData, ResearchCard[] researchCards, bool show)
        {
            InitializeComponent();
            _patientData = patientData;
            _researchCards = researchCards;
            _show = show;

            Header.InitializeFields(patientData, true);
            Header.MinimizeButton.Visibility = Visibility.Hidden;
            Tabs.ItemClicked += TabsOnItemClicked;

            if (researchCards.Length == 1)
            {
                var rr = researchCards[0].GetRrData();
                var answer = GetAnswer(researchCards[0]);
                Beat.SetAloneValue(rr.RrBeatPoints());
                Scatter.SetAloneValue(rr.RrScatterPoints());
                Chaos.SetAloneValue(rr.RrChaosPoints());
                // A null Coefficients or Matrix becomes an empty array, so the pages receive empty
                // data instead of null.
                Ratio.SetAloneValue(answer.Coefficients ?? new double[0]);
                MatrixView.SetAloneValue(answer.Coefficients ?? new double[0], answer.Matrix ?? new double[0]);
            }
            else
            {
                // The conclusion and print handlers send only the first card, and these buttons
                // are hidden when two cards are compared.
                ConclusionButton.Visibility = Visibility.Collapsed;
                PrintButton.Visibility = Visibility.Collapsed;

                var rr1 = researchCards[0].GetRrData();
                var rr2 = researchCards[1].GetRrData();
                var answer1 = GetAnswer(researchCards[0]);
                var answer2 = GetAnswer(researchCards[1]);
                // "g" formats the date as the current culture's short date plus short time.
                var title1 = researchCards[0].DateOfResearch.ToString("g");
                var title2 = researchCards[1].DateOfResearch.ToString("g");
                Beat.SetValues(rr1.RrBeatPoints(), rr2.RrBeatPoints(), title1, title2);
                Scatter.SetValues(rr1.RrScatterPoints(), rr2.RrScatterPoints(), title1, title2);
                Chaos.SetValues(rr1.RrChaosPoints(), rr2.RrChaosPoints(), title1, title2);
                Ratio.SetValues(answer1.Coefficients ?? new double[0], answer2.Coefficients ?? new double[0], title1, title2);
                MatrixView.SetValues(answer1.Coefficients ?? new double[0], answer1.Matrix ?? new double[0],
                    answer2.Coefficients ?? new double[0], answer2.Matrix ?? new double[0], title1, title2);
            }
        }

        /// <summary>
        /// Each call creates a new ServerMatrixAnswer and fills it from the card's stored Matrix,
        /// so the two cards being compared never share an answer object.
        /// </summary>
        private static ServerMatrixAnswer GetAnswer(ResearchCard card)
        {
            var answer = new ServerMatrixAnswer();
            answer.Fill(card.Matrix);
            return answer;
        }

        private void TabsOnItemClicked(object sender, UserControlHandlerArgs args)
        {
            // The unboxing cast throws InvalidCastException if args.Data is not a boxed int.
            _tab = (int)args.Data;
            // The array order maps tab index to page, so index 2 shows Chaos and hides the other
            // four. An index outside 0..4 hides every page.
            var pages = new UIElement[] { Beat, Scatter, Chaos, Ratio, MatrixView };
            for (var i = 0; i < pages.Length; i++)
                pages[i].Visibility = i == _tab ? Visibility.Visible : Visibility.Hidden;
        }

        private void Return_Click(object sender, RoutedEventArgs e)
        {
            // Sends back the patient's Id, not the whole PatientData, together with the show flag.
            ReturnEvent?.Invoke(this, new UserControlHandlerArgs(_patientData.Id, _show));
        }

        private void Conclusion_Click(object sender, RoutedEventArgs e)
        {
            ShowConclusionEvent?.Invoke(this, new UserControlHandlerArgs(_patientData, _researchCards.First()));
        }

        private void Server_Click(object sender, RoutedEventArgs e)
        {
            // Carries the show flag, every card passed to the constructor, and a fixed true.
            ServerRequest?.Invoke(this, new UserControlHandlerArgs(_show, _researchCards, true));
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            // Sends the index of the tab last clicked, or 0 if no tab was clicked.
            PrintTab?.Invoke(this, new UserControlHandlerArgs(_patientData, _researchCards.First(), _tab));
        }
    }
}
