/*
 * Drives the main window end to end, building it after the licence check as Program.Main does and
 * finding controls by name. The tests check that the settings controls, the font list and the
 * property grid change the StencilBox, that a refused grid value is reported, and that printing
 * runs to as many pages as the text needs. Checks that need the window on screen run from a
 * WinForms timer inside Application.Run, once the About box has appeared over the form.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Xunit;

namespace Stencil.Tests
{
    public class MainFormTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Controls.Find searches nested children, so controls inside settingsPanel are found
            // too; Single throws if the name is missing or appears twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        // The main window as Program.Main creates it, after the licence check.
        static MainForm NewMainForm()
        {
            Verify.CheckSignature();
            return new MainForm();
        }

        // Runs the check while the main window is up with the About box over it, as a user
        // first sees it; then closes the About box and the window.
        static void WhileShown(MainForm form, Action check)
        {
            // An exception from the check is stored here and rethrown only after the message loop
            // has ended and the form has closed.
            Exception failure = null;
            bool aboutShown = false;
            // The tick count bounds the wait: after 50 ticks of 100 ms, about five seconds, with
            // no About box, the form is closed so the test cannot hang.
            int ticks = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                AboutBox about = Application.OpenForms.OfType<AboutBox>().SingleOrDefault();
                // Because of aboutShown the check runs once; on the next tick the else branch
                // stops the timer and closes the form, which ends Application.Run.
                if (about != null && !aboutShown)
                {
                    aboutShown = true;
                    try { check(); }
                    catch (Exception ex) { failure = ex; }
                    about.Close();
                }
                else if (aboutShown || ++ticks > 50)
                {
                    timer.Stop();
                    form.Close();
                }
            };
            timer.Start();
            // Application.Run blocks until the timer closes the form, and the form's Shown handler
            // runs inside this loop.
            Application.Run(form);
            timer.Dispose();
            Assert.True(aboutShown, "The About box did not show over the main window.");
            if (failure != null)
                throw new Exception("Check failed while shown", failure);
        }

        [Fact]
        public void Start_ShowsTheEvaluationTextOnThePrintersPage()
        {
            using (MainForm form = NewMainForm())
            {
                StencilBox stencil = Find<StencilBox>(form, "stencilBox");
                // A new PrintDocument gives the default printer's page settings, and the stencil
                // must have received the same bounds and margins when the form was built.
                PageSettings settings = new PrintDocument().DefaultPageSettings;

                Assert.Equal(StencilBoxProperties.EVALUATION_TEXT, stencil.Text);
                Assert.Equal(settings.Bounds, stencil.PageBounds);
                Assert.Equal(settings.Margins, stencil.PageMargins);
                // Zoom 1 matches zoomUpDown's starting value.
                Assert.Equal(1f, stencil.Zoom);
                WhileShown(form, () => Assert.True(form.Visible));
            }
        }

        [Fact]
        public void Controls_ChangeTheStencil()
        {
            using (MainForm form = NewMainForm())
            {
                StencilBox stencil = Find<StencilBox>(form, "stencilBox");
                ComboBox vertical = Find<ComboBox>(form, "verticalComboBox");
                // Center is already selected before the window is shown, so the constructor fills
                // and sets the vertical list.
                Assert.Equal(VerticalAlignment.Center, vertical.SelectedItem);

                WhileShown(form, () =>
                {
                    // The changes are made while the form is running, so the form's handlers turn
                    // them into stencil settings, which are read after the window has closed.
                    Find<CheckBox>(form, "wordWrapCheckBox").Checked = true;
                    Find<NumericUpDown>(form, "zoomUpDown").Value = 0.5m;
                    vertical.SelectedItem = VerticalAlignment.Bottom;
                });

                Assert.True(stencil.WordWrap);
                Assert.Equal(0.5f, stencil.Zoom);
                Assert.Equal(VerticalAlignment.Bottom, stencil.VerticalPosition);
            }
        }

        [Fact]
        public void FontList_SetsTheStencilFontAndTheSettings()
        {
            using (MainForm form = NewMainForm())
            {
                StencilBox stencil = Find<StencilBox>(form, "stencilBox");
                comboDownUpBox fonts = Find<comboDownUpBox>(form, "fontBox");
                string startFont = stencil.Font.Name;
                Assert.Equal(startFont, fonts.Selection);

                // Stepping down picks a different font, and that font must reach both the stencil
                // and the StencilBoxProperties object in the property grid.
                fonts.Controls.OfType<NumericDownUp>().Single().DownButton();

                Assert.NotEqual(startFont, stencil.Font.Name);
                Assert.Equal(fonts.Selection, stencil.Font.Name);
                Assert.Equal(fonts.Selection, ((StencilBoxProperties)Find<PropertyGrid>(form, "propertyGrid").SelectedObject).FontName);
            }
        }

        // Sets a value in the grid's object and lets the form handle the grid's change.
        static void GridChange(PropertyGrid grid, string name, object value)
        {
            // Sets the property on the grid's selected object by reflection, then calls
            // PropertyGrid's protected OnPropertyValueChanged so that the form's
            // propertyGrid_PropertyValueChanged handler runs as it would after a user edit.
            typeof(StencilBoxProperties).GetProperty(name).SetValue(grid.SelectedObject, value);
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(grid.SelectedGridItem, value) });
        }

        [Fact]
        public void PropertyGrid_RefusedValueIsReportedAndTheGridGoesOnWorking()
        {
            using (MainForm form = NewMainForm())
            {
                StencilBox stencil = Find<StencilBox>(form, "stencilBox");
                PropertyGrid grid = Find<PropertyGrid>(form, "propertyGrid");
                bool messageShown = false;
                // The timer finds the report as the first open form owned by the main window,
                // marks it as seen and closes it, so GridChange can return.
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Owner == form);
                    if (message != null)
                    {
                        messageShown = true;
                        message.Close();
                    }
                };
                timer.Start();
                // 200 is far above the thickness range, where 101 is already refused, so both the
                // stencil and the grid's object must keep 1.
                GridChange(grid, "OutlineThickness", 200);
                timer.Dispose();

                Assert.True(messageShown, "The refused value was not reported.");
                Assert.Equal(1, stencil.OutlineThickness);
                Assert.Equal(1, ((StencilBoxProperties)grid.SelectedObject).OutlineThickness);

                // A valid change after the refused one shows that the handler still passes values
                // through to the stencil.
                GridChange(grid, "BlockEnable", true);
                Assert.True(stencil.BlockEnable);
            }
        }

        [Fact]
        public void Print_TakesAsManyPagesAsTheTextNeeds()
        {
            using (MainForm form = NewMainForm())
            {
                // printDocument is private to the form, so it is read by reflection;
                // PreviewPrintController renders pages in memory instead of on a printer.
                PrintDocument document = (PrintDocument)typeof(MainForm)
                    .GetField("printDocument", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                PreviewPrintController preview = new PreviewPrintController();
                document.PrintController = preview;

                document.Print();
                // The starting evaluation text fits on one page; the longer text needs more than
                // two, so the form's PrintPage handler must ask for further pages.
                Assert.Single(preview.GetPreviewPageInfo());

                Find<StencilBox>(form, "stencilBox").Text = "Stencil letters on every page";
                document.Print();
                Assert.True(preview.GetPreviewPageInfo().Length > 2);
            }
        }
    }
}
