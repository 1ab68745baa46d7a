/*
 * Renders chart and matrix screenshots on the WPF application's UI thread and keeps the resulting
 * file paths in static properties. MakeShots and MakeGraph pass the work through the dispatcher to
 * the Shot overloads. Those overloads let ScreenshotPane or ScreenShotGraph do the rendering and
 * then copy their paths. MakePicture renders any UI element to a PNG file in the temp folder and
 * returns its path.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cardio.ScreenShotCreator;

namespace Cardio.Model
{
    class ScreenshotMaker
    {
        public static void MakeShots(ServerMatrixAnswer matrixData)
        {
           // Dispatcher.Invoke blocks until the shot is done, so the path properties are already
           // set when this method returns.
           Application.Current.Dispatcher.Invoke(new Action(() =>
           {
               Shot(matrixData);
           }));
           
        }

        public static void MakeGraph(ResearchCard card)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                Shot(card);
            }));
        }

        /// <summary>
        /// These stay null until the matching Make call has run, and each later call overwrites
        /// them.
        /// </summary>
        public static string MatrixPath { get; private set; }

        public static string RatingPath { get; private set; }

        public static string CardioPath { get; private set; }

        public static string ChaosPath { get; private set; }

        public static string ScatterPath { get; private set; }

        private static void Shot(ResearchCard card)
        {
            var graph = new ScreenShotGraph(card);

            graph.MakeShots();

            CardioPath = graph.CardioPath;
            ChaosPath = graph.ChaosPath;
            ScatterPath = graph.ScatterPath;
        }

        private static void Shot(ServerMatrixAnswer answer)
        {
            var pane = new ScreenshotPane(answer);

            pane.MakeShots();

            MatrixPath = pane.MatrixPath;
            RatingPath = pane.RatingPath;
        }

        public static string MakePicture(UIElement control, double width, double height, string name)
        {
            // Width and height are truncated to whole pixels at 96 DPI, so 640.7 becomes 640.
            var rtb = new RenderTargetBitmap((int) width, (int) height, 96, 96, PixelFormats.Pbgra32);
            rtb.Render(control);

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(rtb));

            var path = Path.Combine(Path.GetTempPath(), name + ".png");

            // A name that is taken gets a numeric suffix: if name.png exists, the file becomes
            // name(1).png, then name(2).png, and so on.
            var i = 0;
            while (File.Exists(path))
            {
                path = Path.Combine(Path.GetTempPath(), $"{name}({++i}).png");
            }

            using (var stream = File.Create(path))
            {
                encoder.Save(stream);
            }

            return path;
        }
    }
}
