/*
 * Tests GlyphOutline's geometry: skewing the four corners by an angle and an offset share, growing
 * the outline on each side by a margin, and intersecting two lines given either as two point pairs
 * or as a point and a direction each.
 */
using System;
using System.Drawing;
using Xunit;

namespace Stencil.Tests
{
    public class GlyphOutlineTests
    {
        [Fact]
        public void Skew_MovesTheTopRightAndTheBottomLeftByTheOffsetShare()
        {
            GlyphOutline outline = new GlyphOutline(new PointF(10, 20), 40, 100);

            // At 45 degrees over height 100 the full sideways shift is 100; offset 25 moves the
            // top right by 75 and the bottom left by 25, so TopLeft.X is 10 + 75 = 85, TopRight.X
            // is 85 + 40 = 125, BottomLeft.X is 10 - 25 = -15 and BottomRight.X is -15 + 40 = 25.
            outline.Skew(Math.PI / 4, 25);

            Assert.Equal(85f, outline.TopLeft.X, 3);     // 10 + 100 * 75%
            Assert.Equal(125f, outline.TopRight.X, 3);
            Assert.Equal(-15f, outline.BottomLeft.X, 3); // 10 - 100 * 25%
            Assert.Equal(25f, outline.BottomRight.X, 3);
            // Top and Height stay the same, because the skew only moves corners sideways.
            Assert.Equal(20f, outline.Top);
            Assert.Equal(100f, outline.Height);
        }

        [Fact]
        public void Skew_RejectsARightAngleAndAnOffsetOutsideAPercentage()
        {
            // The outline starts at the origin, so the final assert shows that none of the refused
            // calls moved a corner.
            GlyphOutline outline = new GlyphOutline(new RectangleF(0, 0, 40, 100));

            // A right angle and offsets of -1 and 101 are each refused with
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => outline.Skew(Math.PI / 2, 50));
            Assert.Throws<ArgumentOutOfRangeException>(() => outline.Skew(0.1, -1));
            Assert.Throws<ArgumentOutOfRangeException>(() => outline.Skew(0.1, 101));
            Assert.Equal(PointF.Empty, outline.TopLeft);
        }

        [Fact]
        public void Enlarge_GrowsTheOutlineOnEverySide()
        {
            GlyphOutline outline = new GlyphOutline(new PointF(10, 20), 40, 100);

            // Width 3 comes off the left and is added on the right, and height 5 comes off the top
            // and is added at the bottom: x goes from 10 to 7 and from 50 to 53, y from 20 to 15
            // and from 120 to 125.
            outline.Enlarge(new SizeF(3, 5));

            Assert.Equal(new PointF(7, 15), outline.TopLeft);
            Assert.Equal(new PointF(53, 15), outline.TopRight);
            Assert.Equal(new PointF(7, 125), outline.BottomLeft);
            Assert.Equal(new PointF(53, 125), outline.BottomRight);
        }

        [Fact]
        public void LineIntersection_FindsTheCrossing_AndRejectsParallelLines()
        {
            // The two diagonals of the square from (0,0) to (4,4) cross at its centre, (2,2).
            PointF crossing = GlyphOutline.LineIntersection(new PointF(0, 0), new PointF(4, 4), new PointF(0, 4), new PointF(4, 0));
            Assert.Equal(new PointF(2, 2), crossing);

            // This overload takes a point and a direction for each line; the vertical line x = 1
            // meets the horizontal line y = 3 at (1,3).
            PointF fromVectors = GlyphOutline.LineIntersection(new PointF(1, 0), new SizeF(0, 1), new PointF(0, 3), new SizeF(1, 0));
            Assert.Equal(new PointF(1, 3), fromVectors);

            // Both lines have slope 1, so they never cross, and this is reported as an
            // ArithmeticException rather than returned as a point.
            Assert.Throws<ArithmeticException>(() =>
                GlyphOutline.LineIntersection(new PointF(0, 0), new PointF(1, 1), new PointF(0, 1), new PointF(1, 2)));
        }
    }
}
