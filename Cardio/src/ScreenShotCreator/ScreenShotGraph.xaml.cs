/*
 * Draws a research card's RR data in a window and saves three pictures of it (chaos, scatter and
 * cardio views). Each picture's file path is then available through its property. The constructor
 * loads the data; MakeShots shows the window, captures each view in turn and closes the window.
 */
using System.Windows;
using Cardio.Model;

namespace Cardio.ScreenShotCreator
{
    /// <summary>
    /// Логика взаимодействия для ScreenShotGraph.xaml
    /// </summary>
    public partial class ScreenShotGraph
    {
        public ScreenShotGraph(ResearchCard card)
        {
            InitializeComponent();
            RrData rrData = card.GetRrData();

            Rating.SetAloneValue(rrData);
            Rating.LockForRender();
        }

        public void MakeShots()
        {
            // The window is shown before capturing and closed right after, so each instance
            // supports one MakeShots call.
            Show();
            TakePictures();
            Close();
        }

        public string CardioPath { get; private set; }

        public string ChaosPath { get; private set; }

        public string ScatterPath { get;private set; }

        private void TakePictures()
        {
            // Each view is switched on just before its capture, so each file holds only that view.
            ShowRating();
            
            Rating.ShowChaos();
            ChaosPath = ScreenshotMaker.MakePicture(Core, Width, Height, "Chaos");

            Rating.ShowScatter();
            ScatterPath = ScreenshotMaker.MakePicture(Core, Width, Height, "Scatter");

            Rating.ShowCardio();
            CardioPath = ScreenshotMaker.MakePicture(Core, Width, Height, "Cardio");
        }

        private void ShowRating()
        {
            Chart.Visibility = Visibility.Visible;
            Rating.LockForRender();
        }
    }
}
