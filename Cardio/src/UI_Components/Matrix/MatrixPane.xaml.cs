/*
 * Holds nine text blocks laid out in markup; SetBold switches all nine to bold type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for MatrixPane.xaml
    /// </summary>
    public partial class MatrixPane
    {
        public MatrixPane()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The change is one-way: the class has no call that resets the weight, so the pane stays
        /// bold once this has run.
        /// </summary>
        public void SetBold()
        {
            TextBlock1.FontWeight = FontWeights.Bold;
            TextBlock2.FontWeight = FontWeights.Bold;
            TextBlock3.FontWeight = FontWeights.Bold;
            TextBlock4.FontWeight = FontWeights.Bold;
            TextBlock5.FontWeight = FontWeights.Bold;
            TextBlock6.FontWeight = FontWeights.Bold;
            TextBlock7.FontWeight = FontWeights.Bold;
            TextBlock8.FontWeight = FontWeights.Bold;
            TextBlock9.FontWeight = FontWeights.Bold;
        }
    }
}
