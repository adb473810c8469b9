using CYBETO.FormDesigner.Common.Utils;
using Xunit;

namespace SPFormDesigner.Tests
{
    /// <summary>
    /// The page boxes of the GoTo and GoToR button actions.
    /// </summary>
    public class RegexUtilsTests
    {
        /// <summary>
        /// The GoTo page boxes accept digits only, not text that merely contains one (D-36).
        /// </summary>
        [Fact]
        public void IsPageNumOnly_AcceptsOnlyDigits()
        {
            Assert.True(RegexUtils.IsPageNumOnly("12"));
            Assert.False(RegexUtils.IsPageNumOnly("12abc"));
            // Empty text is refused as well, so a blank page box never counts as a page number.
            Assert.False(RegexUtils.IsPageNumOnly(""));
        }
    }
}
