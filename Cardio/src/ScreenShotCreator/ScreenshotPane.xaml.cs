/*
 * Window that fills a matrix view and a rating chart from a server answer and saves a picture of
 * each. The constructor loads the data. MakeShots then shows the window, captures the matrix and
 * then the rating by toggling visibility, stores both file paths, and closes the window.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Resources;
using Cardio.Model;
using Cardio.UI_Components;
using Cardio.UI_Components.Matrix;
using Point = System.Windows.Point;
using FontFamily = System.Windows.Media.FontFamily;
using FontStyle = System.Windows.FontStyle;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Cardio.ScreenShotCreator
{
    public partial class ScreenshotPane
    {
        public ScreenshotPane(ServerMatrixAnswer matrixData)
        {
            // InitializeComponent must run first so the named child controls exist before they are
            // used.
            InitializeComponent();
            Matrix.LockForRender();
            SetData(matrixData);
        }
        
        private void SetData(ServerMatrixAnswer matrixData)
        {
            // The matrix is filled only when both coefficients and matrix are non-empty, and the
            // rating whenever coefficients are; the bar is set to normal in every case.
            if (matrixData.Coefficients != null && matrixData.Coefficients.Any())
            {
                if (matrixData.Matrix != null && matrixData.Matrix.Any())
                    Matrix.SetAloneValue(matrixData.Coefficients, matrixData.Matrix);
                Rating.SetAloneValue(matrixData.Coefficients);
            }

            Bar.SetNormal();
        }

        public System.Windows.Forms.DialogResult MakeShots()
        {
            // The window is shown so its contents render before capture; when no exception
            // escapes, the result is OK.
            Show();
            TakePictures();
            Close();
            return System.Windows.Forms.DialogResult.OK;
        }

        public string MatrixPath { get; private set; }
        public string RatingPath { get; private set; }

        private void TakePictures()
        {
            ShowMatrix();
            MatrixPath = ScreenshotMaker.MakePicture(this, Width, Height, "Matrix");

            ShowRating();
            // The rating picture is taken from the Core element only, but it uses the full pane's
            // width and height.
            RatingPath = ScreenshotMaker.MakePicture(Core, Width, Height, "Rating");
        }
        private void ShowMatrix()
        {
            Matrix.Visibility = Visibility.Visible;
            Chart.Visibility = Visibility.Hidden;
        }
        private void ShowRating()
        {
            Matrix.Visibility = Visibility.Hidden;
            Chart.Visibility = Visibility.Visible;
            Rating.LockForRender();
        }
    }
}
