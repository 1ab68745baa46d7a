/*
 * Builds the three-part matrix and gives each part a caption, a hex number and the corner flag,
 * which the constructor sets to true.
 */
#region

using System.Windows.Controls;

#endregion

namespace Cardio.UI_Components.Matrix
{
    /// <summary>
    /// Матрица банок. Ноты.
    /// </summary>
    public partial class MatrixNotes : UserControl
    {
        public MatrixNotes()
        {
            // Must run before SetFields, which uses the First, Second and Third parts created
            // here.
            InitializeComponent();

            SetFields(true);
        }


        public void SetFields(bool showCorner)
        {
            First.SetFields("Σ N1, N2 и N3", 0x0070C0, showCorner);
            Second.SetFields("Σ N7 и N8", 0xF4B183, showCorner);
            Third.SetFields("Σ N9 и Nn", 0xE6708F, showCorner);
        }
    }
}
