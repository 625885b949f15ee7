/*
 * Tests StencilBox by printing onto a page-sized bitmap and counting pixels of known colours, and
 * by calling its paint method directly. The tests cover word and block layout, angled blocks with
 * auto angle, outlines, grid and title, the preview scroll area, the once-only report of a font
 * that is too large, the round trip through StencilBoxProperties, and the range rules on its
 * setters. With parallel runs turned off for the assembly, tests that read Verify's static
 * licensee or scan Application.OpenForms run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stencil.Tests
{
    public class StencilBoxTests
    {
        /// <summary>
        /// In word mode at the default settings this text spills past one page, which the word-mode
        /// and preview tests rely on.
        /// </summary>
        const string LongText = "Stencil letters on every page";

        // A stencil set up as a caller sets it: page, margins, zoom, then the settings.
        static StencilBox NewStencil()
        {
            // The licence check comes first. A page of 850 by 1100 with margins of 50 leaves a
            // printable area of 750 by 1000, the same rectangle that Print passes.
            Verify.CheckSignature();
            StencilBox box = new StencilBox();
            box.PageBounds = new Rectangle(0, 0, 850, 1100);
            box.PageMargins = new Margins(50, 50, 50, 50);
            box.Zoom = 1;
            // A fresh StencilBoxProperties applies the default settings, such as 100 points and
            // outline thickness 1, which the range test relies on.
            box.set_StencilBoxProperties(new StencilBoxProperties());
            return box;
        }

        // Prints the text onto a page-sized bitmap; returns the characters that fit.
        static int Print(StencilBox box, string text, out Bitmap page)
        {
            // The bitmap has the size of PageBounds, and the rectangle is the page less its
            // margins, so drawing lands where it would on paper.
            page = new Bitmap(850, 1100);
            using (Graphics g = Graphics.FromImage(page))
            {
                // Print returns how many characters of the text fitted within the rectangle.
                return box.Print(g, text, new Rectangle(50, 50, 750, 1000));
            }
        }

        // Paints the stencil as the window does.
        static void Paint(StencilBox box)
        {
            using (Bitmap screen = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(screen))
            {
                // OnPaint is protected on Control, so it is called by reflection with a Graphics
                // on a 400 by 300 bitmap.
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(box, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 400, 300)) });
            }
        }

        static int CountPixels(Bitmap page, Color colour)
        {
            int count = 0;
            for (int y = 0; y < page.Height; y++)
                for (int x = 0; x < page.Width; x++)
                    if (page.GetPixel(x, y).ToArgb() == colour.ToArgb())
                        count++;
            return count;
        }

        // Lowest row holding a dark (text) pixel.
        static int LowestDarkRow(Bitmap page)
        {
            // The scan starts at the bottom, so the first dark pixel found is on the lowest such
            // row; -1 means that no pixel is darker than brightness 0.5.
            for (int y = page.Height - 1; y >= 0; y--)
                for (int x = 0; x < page.Width; x++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        return y;
            return -1;
        }

        [Fact]
        public void WordMode_ShortTextFitsWhole_LongTextLeavesTheRestForTheNextPage()
        {
            StencilBox box = NewStencil();
            Bitmap page;

            // "Eval" fits whole, so all 4 characters are counted and some black text is drawn.
            Assert.Equal(4, Print(box, "Eval", out page));
            Assert.True(CountPixels(page, Color.Black) > 0);

            int printed = Print(box, LongText, out page);
            // At least one character prints and at least one is left over.
            Assert.InRange(printed, 1, LongText.Length - 1);
        }

        [Fact]
        public void BlockMode_OneBoxPerLetter_LargerSpacingFitsFewerLetters()
        {
            StencilBox box = NewStencil();
            box.BlockEnable = true;
            Bitmap page;

            int close = Print(box, "ABCDEFGHIJKLM", out page);
            // LightSalmon pixels show that the letter boxes were drawn.
            Assert.True(CountPixels(page, Color.LightSalmon) > 0);

            // A spacing of 100 between boxes must push at least one more letter off the page,
            // while at least one letter still fits.
            box.BlockSpacing = 100;
            int spaced = Print(box, "ABCDEFGHIJKLM", out page);
            Assert.InRange(spaced, 1, close - 1);
        }

        [Fact]
        public void AngledBlocks_AutoAngleGuessesTheAngleFromTheFont()
        {
            StencilBox box = NewStencil();
            box.BlockEnable = true;
            box.BlockAngleEnable = true;
            // BlockAngle starts at 0; with AutoAngle on, printing sets it from the font and raises
            // PropertyChanged for it.
            box.AutoAngle = true;
            List<string> changed = new List<string>();
            box.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Bitmap page;

            Print(box, "Eval", out page);

            Assert.True(box.BlockAngle > 0);
            Assert.Contains("BlockAngle", changed);
        }

        [Fact]
        public void Outline_DrawsTheTextManyTimesInTheOutlineColour()
        {
            StencilBox box = NewStencil();
            box.OutlineColour = Color.Red;
            Bitmap page;

            Print(box, "Eval", out page);
            // RedrawCounter counts text draws; with the outline off, no red appears even though
            // OutlineColour is red.
            int plainDraws = box.RedrawCounter;
            Assert.Equal(0, CountPixels(page, Color.Red));

            box.OutlineEnable = true;
            box.OutlineThickness = 3;
            Print(box, "Eval", out page);
            // Thickness 3 adds more than ten times as many draws as the plain pass, and those
            // extra draws use the outline colour.
            Assert.True(box.RedrawCounter - plainDraws > 10 * plainDraws);
            Assert.True(CountPixels(page, Color.Red) > 0);
        }

        [Fact]
        public void GridAndTitle_AreDrawnOnlyWhenEnabled()
        {
            StencilBox box = NewStencil();
            box.BlockEnable = true;
            Bitmap page;

            Print(box, "Eval", out page);
            // The grid is drawn in LightBlue, so no LightBlue pixels appear while GridEnable is
            // off.
            Assert.Equal(0, CountPixels(page, Color.LightBlue));
            int lowestLetters = LowestDarkRow(page);

            box.GridEnable = true;
            box.ShowTitle = true;
            Print(box, "Eval", out page);
            Assert.True(CountPixels(page, Color.LightBlue) > 0);
            // The title adds dark pixels below the letters, so the lowest dark row moves down.
            Assert.True(LowestDarkRow(page) > lowestLetters);

            // 2.54 mm and 0.1 inch are the same grid.
            box.GridSpacing = 2.54f;
            Print(box, "Eval", out page);
            int mmGrid = CountPixels(page, Color.LightBlue);
            box.GridSpacingUnit = UnitLength.Inches;
            box.GridSpacing = 0.1f;
            Print(box, "Eval", out page);
            int inchGrid = CountPixels(page, Color.LightBlue);
            // The two pixel counts must agree within 10%.
            Assert.InRange(mmGrid, inchGrid * 9 / 10, inchGrid * 11 / 10);
        }

        [Fact]
        public void Preview_PagesOnNewRowsAreInTheScrollArea()
        {
            StencilBox box = NewStencil();
            box.Text = LongText;

            Paint(box);

            // Several pages of text make the scroll area more than two page heights tall.
            Assert.True(box.AutoScrollMinSize.Height > 2 * box.PageBounds.Height);
        }

        [Fact]
        public void Preview_FontTooLargeForThePageIsReportedOnceUntilTheTextFitsAgain()
        {
            StencilBox box = NewStencil();
            int shown = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Each tick closes and counts every open window titled "Font is too large".
                foreach (Form message in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Font is too large").ToList())
                {
                    shown++;
                    message.Close();
                }
            };
            timer.Start();

            box.Text = "Eval";
            box.BlockEnable = true;
            // Margins of 400 left and right leave 50 of the 850 width, and margins of 500 top and
            // bottom leave 100 of the 1100 height.
            box.PageMargins = new Margins(400, 400, 500, 500);
            Paint(box);
            // A second paint with the same margins must not report again.
            Paint(box);
            Assert.Equal(1, shown);

            box.PageMargins = new Margins(50, 50, 50, 50);
            // Once the text fits again the report is rearmed, so the next page that is too small
            // reports a second time.
            Paint(box);
            box.PageMargins = new Margins(400, 400, 500, 500);
            Paint(box);
            timer.Dispose();
            Assert.Equal(2, shown);
        }

        [Fact]
        public void Settings_AreCarriedThroughStencilBoxProperties_ButNotTheTextOfTheEvaluationCopy()
        {
            StencilBox box = NewStencil();
            box.Text = "Kept";
            StencilBoxProperties set = new StencilBoxProperties
            {
                Style = FontStyle.Bold | FontStyle.Italic, SizeInPoints = 72, OutlineEnable = true, OutlineThickness = 4,
                BlockEnable = true, BlockAngleEnable = true, BlockAngle = 20, BlockLeftShift = 30, GridEnable = true,
                GridSpacing = 2.5f, LetterSpacing = 12, ShowTitle = true, FontColour = Color.Navy, OutlineColour = Color.Orange,
                Text = "Not carried"
            };

            // The font name read back comes from the box's own font, and Text is not carried: the
            // box keeps "Kept" while the copy read back has EVALUATION_TEXT.
            box.set_StencilBoxProperties(set);
            StencilBoxProperties got = box.get_StencilBoxProperties();

            Assert.Equal(box.Font.Name, got.FontName);
            Assert.Equal(set.Style, got.Style);
            Assert.Equal(set.SizeInPoints, got.SizeInPoints, 1);
            Assert.Equal(set.OutlineEnable, got.OutlineEnable);
            Assert.Equal(set.OutlineThickness, got.OutlineThickness);
            Assert.Equal(set.BlockEnable, got.BlockEnable);
            Assert.Equal(set.BlockAngleEnable, got.BlockAngleEnable);
            Assert.Equal(set.BlockAngle, got.BlockAngle, 2);
            Assert.Equal(set.BlockLeftShift, got.BlockLeftShift);
            Assert.Equal(set.GridEnable, got.GridEnable);
            Assert.Equal(set.GridSpacing, got.GridSpacing);
            Assert.Equal(set.LetterSpacing, got.LetterSpacing);
            Assert.Equal(set.ShowTitle, got.ShowTitle);
            Assert.Equal(set.FontColour, got.FontColour);
            Assert.Equal(set.OutlineColour, got.OutlineColour);
            Assert.Equal("Kept", box.Text);
            Assert.Equal(StencilBoxProperties.EVALUATION_TEXT, got.Text);
        }

        [Fact]
        public void RangeRules_RejectValuesOutsideTheLimitsAndKeepTheOldValue()
        {
            StencilBox box = NewStencil();

            // Each refused value throws and leaves the old value: 1300 points, thickness -1 or
            // 101, angle 61, offset 101 and grid spacing 0.
            Assert.Throws<ArgumentOutOfRangeException>(() => box.SizeInPoints = 1300);
            Assert.Equal(100, box.SizeInPoints, 1);
            Assert.Throws<ArgumentOutOfRangeException>(() => box.OutlineThickness = -1);
            Assert.Throws<ArgumentOutOfRangeException>(() => box.OutlineThickness = 101);
            Assert.Equal(1, box.OutlineThickness);
            Assert.Throws<ArgumentOutOfRangeException>(() => box.BlockAngle = 61);
            Assert.Equal(0, box.BlockAngle);
            Assert.Throws<ArgumentOutOfRangeException>(() => box.BlockOffset = 101);
            Assert.Equal(0, box.BlockOffset);
            Assert.Throws<ArgumentOutOfRangeException>(() => box.GridSpacing = 0);
            Assert.Equal(1f, box.GridSpacing);
            // A box made directly, without NewStencil's settings, also starts at grid spacing 1.
            Assert.Equal(1f, new StencilBox().GridSpacing);

            // Zoom is clamped rather than refused: 5 becomes 2 and 0 becomes 0.1, the same limits
            // that zoomUpDown has.
            box.Zoom = 5;
            Assert.Equal(2f, box.Zoom);
            box.Zoom = 0;
            Assert.Equal(0.1f, box.Zoom);
        }

        [Fact]
        public void Bold_ChangesTheFontStyleAndRaisesPropertyChanged()
        {
            StencilBox box = NewStencil();
            List<string> changed = new List<string>();
            box.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Bold sets Font.Style to exactly Bold and raises PropertyChanged named "Bold".
            box.Bold = true;

            Assert.Equal(FontStyle.Bold, box.Font.Style);
            Assert.Contains("Bold", changed);
        }
    }
}
