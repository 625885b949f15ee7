using System.ComponentModel;
using System.Windows.Forms;

namespace Stencil {
    [DesignerCategory("code")]
    [ToolboxItem(false)]
    internal class NumericDownUp : NumericUpDown {
        /// <summary>Decrease the value of the control. Swap up and down.</summary>
        public override void UpButton() {
            // Increase value to screen coords.
            base.DownButton();
        }

        /// <summary>Increase the value of the control. Swap up and down.</summary>
        public override void DownButton() {
            // Decrease value to screen coords.
            base.UpButton();
        }
    }
}//namespace
