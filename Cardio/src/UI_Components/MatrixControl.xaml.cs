/*
 * Draws one or two series of matrix bars from a 15-value coefficient array and a pair of
 * percentages, and shows a warning panel instead when the input fails validation. The public
 * setters run on the UI thread through Dispatcher.Invoke and call AddPoints, which works out bar
 * sizes and axis labels for a MatrixBars. Hovering a legend dims the other series. Legend handlers
 * are attached at construction and detached in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cardio.UI_Components.Matrix;
using Cardio.View;
using Microsoft.Win32;

namespace Cardio.UI_Components
{
    /// <summary>
    /// Interaction logic for MatrixControl.xaml
    /// </summary>
    public partial class MatrixControl : AUserControl
    {
        public MatrixControl()
        {
            InitializeComponent();
            ClearMatrix();
        }

        private void ClearMatrix()
        {
            // The control starts with the warning showing and the plot pane hidden until valid
            // data arrives.
            ShowWarning(true);

            Label1.ItemFocused += Label1OnItemFocused;
            Label2.ItemFocused += Label2OnItemFocused;
            Label1.ItemUnfocused += LabelOnItemUnfocused;
            Label2.ItemUnfocused += LabelOnItemUnfocused;
        }

        public void LockForRender()
        {
            MatrixPane.SetBold();
        }

        private void LabelOnItemUnfocused(object sender, MouseEventArgs args)
        {
            UnhideAll();
        }

        private void Label1OnItemFocused(object sender, MouseEventArgs args)
        {
            // Focusing the first legend fades the second series and its legend to 0.2 opacity;
            // Label2OnItemFocused mirrors this for the base series.
            HideBar(Second, Label2);
        }

        private void Label2OnItemFocused(object sender, MouseEventArgs args)
        {
            HideBar(Base, Label1);
        }

        public void SetAloneValue(IEnumerable<double> coef, IEnumerable<double> dots)
        {
            // Dispatcher.Invoke runs the body on the UI thread and blocks the caller until it
            // finishes, so a background thread can call this.
            Dispatcher.Invoke(() => {
                var result = AddPoints(Base, coef.ToArray(), dots.ToArray(), 0);

                Second.Visibility = Visibility.Hidden;
                Info.SetFields(false);
                // Collapses the third grid row to zero height for the single-series layout.
                Pane.RowDefinitions[2] = new RowDefinition { Height = new GridLength(0) };
                ShowWarning(!result);
            });
        }
        public void SetValues(IEnumerable<double> coefBase, IEnumerable<double> dotBase, IEnumerable<double> coefSecond, IEnumerable<double> dotSecond, string firstTitle, string secondTitle)
        {
            Dispatcher.Invoke(() => {
                    Second.Visibility = Visibility.Visible;

                    var result = AddPoints(Base, coefBase.ToArray(), dotBase.ToArray(), 1);
                    // Because && short-circuits, the second series is not drawn if the first
                    // fails, and one warning then covers both.
                    result = result && AddPoints(Second, coefSecond.ToArray(), dotSecond.ToArray(), 2);


                    Info.SetFields(true);

                    Label1.SetFields(firstTitle, ColorHelper.GetColor(0x5177D8));
                    Label2.SetFields(secondTitle, ColorHelper.GetColor(0xFF7070));
                    ShowWarning(!result);

            });
        }
        private static string Percent(double point)
        {
            // Shows at most two decimals and no trailing zeros: 3.5 gives "3.5%" and 7 gives "7%".
            return $"{point:0.##}%";
        }

        private void ShowWarning(bool show)
        {
            if (show)
            {
                Pane.Visibility = Visibility.Hidden;
                Warning.Visibility = Visibility.Visible;
            }
            else
            {
                Pane.Visibility = Visibility.Visible;
                Warning.Visibility = Visibility.Hidden;
            }
        }

        private bool AddPoints(MatrixBars bars, double[] coef, double[] dot, int number)
        {
            // Needs exactly 15 coefficients and exactly 2 dots; any other input, including null,
            // returns false and leaves the bars untouched.
            if (coef != null &&
                coef.Any() &&
                coef.Length == 15 &&
                dot != null &&
                dot.Any() &&
                dot.Length == 2)
            {
                // work sums coef[0..2], interSolid is coef[6]+coef[7], and intraSolid sums
                // coef[8..12] because that loop stops at Length-2.
                var work = 0.0;
                for (var i = 0; i < 3; i++)
                {
                    work += coef[i];
                }

                var interSolid = coef[6] + coef[7];
                var intraSolid = 0.0;

                for (var i = 8; i < coef.Length - 2; i++)
                {
                    intraSolid += coef[i];
                }

                var extraSven1 = dot[0];
                var extraSven2 = dot[1];

                // Both percentages must lie in 0..100; otherwise the bars stay unchanged and the
                // caller shows the warning.
                if (extraSven1 < 0 || extraSven1 > 100 || extraSven2 < 0 || extraSven2 > 100)
                {
                    return false;
                }

                var allSolid = interSolid + intraSolid;
                var workIntraPart = 0.001;
                var workInterPart = 0.001;

                // Splits dot[1] in proportion to interSolid and intraSolid: with inter=3, intra=1
                // and dot[1]=40 the parts are 30 and 10. A zero total leaves 0.001 for each part.
                if (Math.Abs(allSolid) > double.Epsilon)
                {
                    workIntraPart = interSolid / allSolid * extraSven2;
                    workInterPart = intraSolid / allSolid * extraSven2;
                }


                // When the total is nonzero the parts add up to dot[1], so this reduces to
                // 100-dot[1], e.g. 40*60/40=60. When dot[1] is 0 the result is 100, which avoids
                // dividing by zero.
                var boneWork = Math.Abs(extraSven2) < double.Epsilon
                    ? 100
                    : (workIntraPart + workInterPart) * (100 - extraSven2) / extraSven2;


                var fat = work;

                var workExtra = 0.001;
                if (Math.Abs(fat) > double.Epsilon)
                {
                    // work/fat is 1 whenever work is nonzero, so workExtra equals dot[0]; for
                    // example dot[0]=25 gives a fatWork of 75.
                    workExtra = work / fat * extraSven1;
                }


                var fatWork = Math.Abs(extraSven1) < double.Epsilon ? 100 : workExtra * (100 - extraSven1) / extraSven1;

                // number tags the series for MatrixBars: 0 for a single series, 1 for the base
                // series and 2 for the second.
                bars.BarsDefinition(workIntraPart, workInterPart, boneWork, workExtra, fatWork, number);
                bars.HorizontalValues(Percent(work));
                bars.VerticalValues(Percent(interSolid), Percent(intraSolid));
                return true;
            }

            return false;
        }

        private void HideBar(MatrixBars bars, PlotLegend legend)
        {
            bars.Opacity = 0.2;
            legend.Opacity = 0.2;
        }

        private void UnhideAll()
        {
            Base.Opacity = 1;
            Second.Opacity = 1;
            Label1.Opacity = 1;
            Label2.Opacity = 1;
        }

        /// <summary>
        /// Detaches the four legend handlers attached in ClearMatrix before the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            Label1.ItemFocused -= Label1OnItemFocused;
            Label2.ItemFocused -= Label2OnItemFocused;
            Label1.ItemUnfocused -= LabelOnItemUnfocused;
            Label2.ItemUnfocused -= LabelOnItemUnfocused;

            base.Dispose();
        }
    }
}
