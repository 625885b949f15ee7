/*
 * Main window that links a property grid, a font list and several bound controls to a stencil
 * control, and prints the stencil's text. The grid edits the shared properties object, which is
 * pushed into the stencil as a whole after each change; if the stencil refuses it, the object is
 * replaced by the stencil's own copy. Printing starts from charactersPrinted, which is reset
 * before each job and advanced page by page until the text is used up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Stencil {
    public partial class MainForm : Form {
        // The settings shown in the property grid and handed to the stencil.
        private StencilBoxProperties properties = new StencilBoxProperties();

        // Characters of the text already printed in the current print job.
        private int charactersPrinted;

        public MainForm() {
            InitializeComponent();

            // Zoom is set before zoomUpDown is bound, so the up-down starts at 1.
            stencilBox.Zoom = 1;
            PageSettingsApply();
            stencilBox.set_StencilBoxProperties(properties);
            stencilBox.Text = properties.Text;
            propertyGrid.SelectedObject = properties;

            // Font family list, starting at the stencil's font.
            string[] names = FontFamily.Families.Select(family => family.Name).ToArray();
            fontBox.ItemsSet(names, Array.IndexOf(names, stencilBox.Font.Name));
            // Subscribed after the list and its starting selection are set, so no change event
            // from filling the list reaches the handler.
            fontBox.PropertyChanged += fontBox_PropertyChanged;

            // Settings of the stencil that StencilBoxProperties does not carry.
            wordWrapCheckBox.DataBindings.Add("Checked", stencilBox, "WordWrap", true, DataSourceUpdateMode.OnPropertyChanged);
            // OnPropertyChanged writes each click or value straight to the stencil, without
            // waiting for the control to lose focus.
            autoAngleCheckBox.DataBindings.Add("Checked", stencilBox, "AutoAngle", true, DataSourceUpdateMode.OnPropertyChanged);
            zoomUpDown.DataBindings.Add("Value", stencilBox, "Zoom", true, DataSourceUpdateMode.OnPropertyChanged);
            // The data source comes before the SelectedValue binding, so the list holds the enum
            // values that the binding selects from.
            horizontalComboBox.DataSource = Enum.GetValues(typeof(HorizontalAlignment));
            horizontalComboBox.DataBindings.Add("SelectedValue", stencilBox, "HorizontalPosition", true, DataSourceUpdateMode.OnPropertyChanged);
            verticalComboBox.DataSource = Enum.GetValues(typeof(VerticalAlignment));
            verticalComboBox.DataBindings.Add("SelectedValue", stencilBox, "VerticalPosition", true, DataSourceUpdateMode.OnPropertyChanged);
            gridUnitComboBox.DataSource = Enum.GetValues(typeof(UnitLength));
            gridUnitComboBox.DataBindings.Add("SelectedValue", stencilBox, "GridSpacingUnit", true, DataSourceUpdateMode.OnPropertyChanged);

            // The drop-down lists start at the stencil's values.
            horizontalComboBox.SelectedItem = stencilBox.HorizontalPosition;
            verticalComboBox.SelectedItem = stencilBox.VerticalPosition;
            gridUnitComboBox.SelectedItem = stencilBox.GridSpacingUnit;
        }

        /// <summary>Page size and margins of the stencil from the printer's page settings.</summary>
        private void PageSettingsApply() {
            // The page bounds and margins are in hundredths of an inch, as System.Drawing.Printing
            // gives them.
            stencilBox.PageBounds = printDocument.DefaultPageSettings.Bounds;
            stencilBox.PageMargins = printDocument.DefaultPageSettings.Margins;
        }

        private void MainForm_Shown(object sender, EventArgs e) {
            // The about box opens once, when the window is first shown, and only if the flag is
            // set.
            if (Verify.Licensee.ShowMessage) {
                aboutToolStripMenuItem_Click(sender, e);
            }
        }

        private void fontBox_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            properties.FontName = fontBox.Selection;
            stencilBox.set_StencilBoxProperties(properties);
            // Refresh makes the grid show the new FontName, which was changed outside the grid.
            propertyGrid.Refresh();
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
            try {
                stencilBox.set_StencilBoxProperties(properties);
            } catch (ArgumentException ex) {
                // The stencil refused the value: the grid goes back to the settings it kept.
                properties = stencilBox.get_StencilBoxProperties();
                propertyGrid.SelectedObject = properties;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void pageSetupToolStripMenuItem_Click(object sender, EventArgs e) {
            if (pageSetupDialog.ShowDialog(this) == DialogResult.OK) {
                // Only on OK does the stencil take the page settings again.
                PageSettingsApply();
            }
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e) {
            if (printDialog.ShowDialog(this) == DialogResult.OK) {
                // Each job starts again at the first character.
                charactersPrinted = 0;
                printDocument.Print();
            }
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e) {
            // Print returns how many characters fitted on the page. For example, with 250
            // characters, if page one prints 120, page two gets the last 130, and the total
            // reaches 250.
            int printed = stencilBox.Print(e.Graphics, stencilBox.Text.Substring(charactersPrinted), e.MarginBounds);
            charactersPrinted += printed;
            // A page that prints nothing ends the job, so text that never fits cannot make pages
            // without end.
            e.HasMorePages = printed > 0 && charactersPrinted < stencilBox.Text.Length;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            Close();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e) {
            // A form shown with ShowDialog is not disposed when it closes, so using disposes it.
            using (AboutBox about = new AboutBox()) {
                about.ShowDialog(this);
            }
        }
    }
}
