/*
 * Round marker whose only settable property, Color, paints the inner Center shape with the given
 * brush.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Interaction logic for MatrixDot.xaml
    /// </summary>
    public partial class MatrixDot : UserControl
    {
        public MatrixDot()
        {
            InitializeComponent();
        }

        public Brush Color
        {
            set => Center.Fill = value;
        }
    }
}
