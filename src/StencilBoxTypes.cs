/*
 * Declares the parameterless draw-required event delegate and the millimetre-or-inch unit
 * enumeration.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

namespace Stencil
{
    // Event when draw required
    public delegate void StencilBoxDrawRequiredEventHandler(object sender);

    public enum UnitLength {MM, Inches}

}
