/*
 * A grid editor for string cells that uses an IntegerTextBox, with its allowed range set at
 * construction from two optional bounds.
 */
using System;
using SourceGrid.Cells.Editors;
using MELMELIA.Common;
using MELMELIA.Controls;

namespace MELMELIA.Controls.SGrid.Cells.Editors
{
    public class EditorIntegerTextBox : TextBox
    {
        public EditorIntegerTextBox(XJInteger.IntValue? minimum, XJInteger.IntValue? maximum)
            : base(typeof(String))
        {
            // If Control is not an IntegerTextBox, the bounds are ignored.
            if (Control is IntegerTextBox integerTextBox)
            {
                integerTextBox.SetRange(minimum, maximum);
            }
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            return new IntegerTextBox();
        }
    }
}
