using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stencil {
    /// <summary>
    /// Abstract outline rectangle for glyph.
    /// </summary>
    public class GlyphOutline {
        /// <summary>
        /// Moved only by Shift and squareUp; Skew and Enlarge change the corners but leave this
        /// where it was.
        /// </summary>
        private PointF location;

        public GlyphOutline(RectangleF r) : this(r.Location, r.Width, r.Height) { }

        /// <summary>
        /// Create outline with top-left corner at given location and dimensions.
        /// </summary>
        /// <param name="location">Top-left corner.</param>
        /// <param name="width">Width of area.</param>
        /// <param name="height">Height of area.</param>
        public GlyphOutline(PointF location, float width, float height) {
            this.squareUp(location, width, height);
        }

        /// <summary>String representation.</summary>
        public override string ToString() {
            // Horizontal in parentheses shows the full skewed span beside the top Width.
            return "Location:" + Location.ToString() + ", Width:" + Width.ToString() +
                " (" + Horizontal.ToString() + "), Height:" + Height.ToString();
        }

        /// <summary>
        /// The top-left corner of the glyphs bounding box for markup.
        /// </summary>
        public PointF Location {
            get {
                return this.location;
            }
            set {
                // Shifts by the difference from the stored location so all four corners follow;
                // (10,5) to (12,5) shifts by (2,0).
                if (!location.Equals(value)) {
                    this.Shift(new SizeF(value.X - this.location.X, value.Y - this.location.Y));
                }
            }
        }

        /// <summary>
        /// Top-left corner of the bounding box of this outline.
        /// </summary>
        public PointF TopLeft { get; private set; }

        /// <summary>
        /// Top-right corner of the bounding box of this outline.
        /// </summary>
        public PointF TopRight { get; private set; }

        /// <summary>
        /// Bottom-left corner of the bounding box of this outline.
        /// </summary>
        public PointF BottomLeft { get; private set; }

        /// <summary>
        /// Bottom-right corner of the bounding box of this outline.
        /// </summary>
        public PointF BottomRight { get; private set; }

        /// <summary>
        /// Height of this outline.
        /// </summary>
        public float Height {
            get {
                // Measured on the left edge; Shift and Skew never change it, and Enlarge changes
                // it by twice its height.
                return this.BottomLeft.Y - this.TopLeft.Y;
            }
        }

        /// <summary>
        /// The horizontal span of the outline, from farthest-left to farthest-right.
        /// </summary>
        public float Horizontal {
            get {
                // After a skew this exceeds Width: height 100, tan(angle) 0.5 and offset 50 give a
                // top width w and a span of w + 50.
                return this.Right - this.Left;
            }
        }

        /// <summary>
        /// Width of the top part of this outline.
        /// </summary>
        public float Width {
            get {
                // Top edge only; Skew moves both top corners by the same amount, so a skew leaves
                // this unchanged.
                return this.TopRight.X - this.TopLeft.X;
            }
        }

        /// <summary>
        /// The X coordinate of the left edge of the outline.
        /// </summary>
        public float Left {
            get {
                // Either left corner can be the leftmost one, depending on the skew direction.
                return Math.Min(this.TopLeft.X, this.BottomLeft.X);
            }
            set {
                // Moves the whole outline; it never resizes it.
                this.Shift(new SizeF(value - this.Left, 0f));
            }
        }

        /// <summary>
        /// The X coordinate of the right edge of the outline.
        /// </summary>
        public float Right {
            get {
                return Math.Max(this.TopRight.X, this.BottomRight.X);
            }
            set {
                this.Shift(new SizeF(value - this.Right, 0f));
            }
        }

        /// <summary>
        /// The Y coordinate of the top of the outline.
        /// </summary>
        public float Top {
            get {
                return this.TopLeft.Y;
            }
            set {
                this.Shift(new SizeF(0f, value - this.Top));
            }
        }

        /// <summary>
        /// The Y coordinate of the bottom of the outline.
        /// </summary>
        public float Bottom {
            get {
                return this.BottomLeft.Y;
            }
            set {
                this.Shift(new SizeF(0f, value - this.Bottom));
            }
        }

        /// <summary>
        /// Shift entire outline by vector.
        /// </summary>
        public void Shift(SizeF shift) {
            // Check that either dimension is any appreciable shift.
            if (Math.Abs(shift.Width) > float.Epsilon || Math.Abs(shift.Height) > float.Epsilon) {
                // float.Epsilon is the smallest positive float, so only a zero or denormal shift
                // is skipped.
                this.location = this.location + shift;
                this.TopLeft = this.TopLeft + shift;
                this.TopRight = this.TopRight + shift;
                this.BottomLeft = this.BottomLeft + shift;
                this.BottomRight = this.BottomRight + shift;
            }
        }

        /// <summary>
        /// Skew this outline with a counter-clockwise angle measured in radians.
        /// The first coefficient sets the offset of the vertical line segment.
        /// For example, an offset of 0 slants the outline to the right, whereas
        /// an offset of 100 slants it to the left.
        /// </summary>
        /// <param name="angle">Skew angle in radians, -PI/2 &lt; angle &lt; PI/2.</param>
        /// <param name="verticalOffset">
        /// Vertical line segment offset from slant, as a percentage from 0 to 100.
        /// Applies to center of outline only if heights of characters differ.
        /// </param>
        public void Skew(double angle, double verticalOffset) {
            // Maximum angle allowed.
            const double

            // Make sure that slant is between -PI/2 and PI/2.
            maximumSlant = 0.5 * Math.PI;

            // Check the angle to make sure it supported.
            if (Math.Abs(angle) >= maximumSlant) {
                // Tan grows without bound as the angle nears a right angle, so such slants are
                // refused.
                throw new ArgumentOutOfRangeException("angle", "Angle must be less than a right angle.");
            }

            // Check the vertical offset is a percentage.
            if (verticalOffset < 0d || verticalOffset > 100d) {
                throw new ArgumentOutOfRangeException("verticalOffset", "Offset must be between 0 and 100 inclusive.");
            }

            // Check that an appreciable change is going to occur.
            if (Math.Abs(angle) > double.Epsilon) {
                // Amount to shift top of glyph area.
                SizeF topShift = this.TopShift(angle, verticalOffset);

                // Amount to shift bottom of glyph area.
                SizeF bottomShift = this.BottomShift(angle, verticalOffset);

                // Re-adjust the corners.
                this.TopLeft = this.TopLeft + topShift;
                this.TopRight = this.TopRight + topShift;
                this.BottomLeft = this.BottomLeft + bottomShift;
                this.BottomRight = this.BottomRight + bottomShift;
            } //if
        } //method

        /// <summary>
        /// Change the dimensions of the glyph outline.
        /// </summary>
        /// <param name="enlargement">Change in width/height to outline.</param>
        public void Enlarge(SizeF enlargement) {
            // Increase dimension of width away from center.
            SizeF
                topEnlarge = new SizeF(-enlargement.Width, enlargement.Height);

            // Every corner moves outward by the enlargement, so (4,2) adds 8 to the width and 4 to
            // the height and keeps the center.
            this.TopLeft = this.TopLeft - enlargement;
            this.TopRight = this.TopRight - topEnlarge;
            this.BottomRight = this.BottomRight + enlargement;
            this.BottomLeft = this.BottomLeft + topEnlarge;
        }

        private SizeF BottomShift(double angle, double verticalOffset) {
            // The offset percentage of the slant goes to the bottom, moving it left for a positive
            // angle; offset 100 puts the whole slant here.
            return new SizeF(-(float)(Math.Tan(angle) * this.Height * verticalOffset / 100d), 0f);
        }

        private SizeF TopShift(double angle, double verticalOffset) {
            // The remaining share moves the top right: tan(angle) 0.5, height 100 and offset 30
            // move the top 35 right and the bottom 15 left.
            return new SizeF((float)(Math.Tan(angle) * this.Height * (100d - verticalOffset) / 100d), 0f);
        }

        /// <summary>
        /// Square up the corners of the outline.
        /// </summary>
        /// <param name="location">Top-left corner.</param>
        /// <param name="width">Width of outline.</param>
        /// <param name="height">Height of outline.</param>
        private void squareUp(PointF location, float width, float height) {
            // Start with top-left orientation.
            SizeF
                shiftRight = new SizeF(width, 0f),
                shiftDown = new SizeF(0f, height);

            // Location (10,20) with width 5 and height 8 gives BottomRight (15,28).
            this.location = location;
            this.TopLeft = location;
            this.TopRight = location + shiftRight;
            this.BottomLeft = location + shiftDown;
            this.BottomRight = location + shiftRight + shiftDown;
        }

        /// <summary>
        /// Find the intersection of two lines in 2-D given their point/vector representations.
        /// </summary>
        /// <param name="p1">Point on first line.</param>
        /// <param name="v1">Vector from that point.</param>
        /// <param name="p2">Point on second line.</param>
        /// <param name="v2">Vector from that point.</param>
        /// <returns>Point where lines intersect.</returns>
        public static PointF LineIntersection(PointF p1, SizeF v1, PointF p2, SizeF v2) {
            // Each vector becomes a second point; a zero vector gives a zero determinant, so the
            // call throws.
            return LineIntersection(p1, p1 + v1, p2, p2 + v2);
        }

        /// <summary>
        /// Find the intersection of two lines in 2-D given two points on each line.
        /// </summary>
        /// <param name="p1">A point on the first line.</param>
        /// <param name="e1">A different point still on the first line.</param>
        /// <param name="p2">A point on the second line.</param>
        /// <param name="e2">A different point still on the second line.</param>
        /// <returns>The intersection point of the lines.</returns>
        static public PointF LineIntersection(PointF p1, PointF e1, PointF p2, PointF e2) {
            // Point p1 coefficients.
            float p1vertical = e1.Y - p1.Y;
            // Each line becomes a*x + b*y = c, with a = dy and b = -dx; c is leftHand or rightHand
            // below.
            float p1horizontal = p1.X - e1.X;

            // Point p2 coefficients.
            float p2vertical = e2.Y - p2.Y;
            float p2horizontal = p2.X - e2.X;

            float leftHand = p1vertical * p1.X + p1horizontal * p1.Y;
            float rightHand = p2vertical * p2.X + p2horizontal * p2.Y;

            float determinant = p1vertical * p2horizontal - p2vertical * p1horizontal;

            // If lines are parallel.
            if (Math.Abs(determinant) < float.Epsilon) {
                // Only a zero or denormal determinant throws; nearly parallel lines return very
                // distant points instead.
                throw new ArithmeticException("Lines are parallel.");
            }

            // Numerator part of Cramer's rule, with coefficients and rhs replaced.
            float x = (p2horizontal * leftHand - p1horizontal * rightHand) / determinant;
            float y = (p1vertical * rightHand - p2vertical * leftHand) / determinant;

            // Lines through (0,0)-(1,1) and (0,1)-(1,0) give determinant -2 and meet at (0.5,0.5).
            return new PointF(x, y);
        }
    }
}
