/*
 * Runs the licence check and confirms that this build is the evaluation copy, that default
 * settings carry the evaluation text, and that the About box shows the same licensee.
 */
using Xunit;

namespace Stencil.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void ThisBuild_IsTheEvaluationCopy_AndTheAboutBoxSaysSo()
        {
            Verify.CheckSignature();

            Assert.False(Verify.Licensee.IsFullVersion);
            Assert.True(Verify.Licensee.ShowMessage);
            Assert.Equal("Eval copy", Verify.Licensee.Name);
            Assert.Equal(StencilBoxProperties.EVALUATION_TEXT, new StencilBoxProperties().Text);

            // The About box labels are looked up by control name, so renaming them breaks this
            // test.
            using (AboutBox about = new AboutBox())
            {
                Assert.Equal("Eval copy", about.Controls["LicenseeName"].Text);
                Assert.Equal(Verify.Licensee.Email, about.Controls["LicenseeEmail"].Text);
                Assert.Equal("1.0.4", about.Controls["VersionLabel"].Text);
            }
        }
    }
}
