using CYBETO.FormDesigner.Common.Utils;
using Xunit;

namespace SPFormDesigner.Tests
{
    /// <summary>
    /// The zoom job: the text typed into the ribbon's or the status bar's magnification box.
    /// </summary>
    public class UnitConversionUtilsTests
    {
        /// <summary>
        /// A percentage becomes a magnification and back; text that is no number is refused with 0.
        /// </summary>
        [Fact]
        public void Percentage2Magnification_AcceptsANumberAndRefusesText()
        {
            float magnification;
            Assert.True(UnitConversionUtils.Percentage2Magnification("150%", out magnification));
            // The percentage is divided by 100: 150% gives 1.5.
            Assert.Equal(1.5f, magnification);
            Assert.Equal("150%", UnitConversionUtils.Magnification2Percentage(magnification));

            Assert.False(UnitConversionUtils.Percentage2Magnification("abc%", out magnification));
            // A refusal overwrites the out value with 0 instead of keeping the earlier 1.5.
            Assert.Equal(0f, magnification);
        }
    }
}
