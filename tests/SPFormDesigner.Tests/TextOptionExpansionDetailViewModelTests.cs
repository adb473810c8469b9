using System.Runtime.Serialization;
using CYBETO.FormDesigner.Sources.ViewModel;
using Xunit;

namespace SPFormDesigner.Tests
{
    /// <summary>
    /// The test box of the text-input expansion's regular expression.
    /// </summary>
    public class TextOptionExpansionDetailViewModelTests
    {
        /// <summary>
        /// A pattern of alternatives must match the whole text, not a part of it
        /// (the constructor's profile needs WPF, which TextMatching does not use).
        /// </summary>
        [Fact]
        public void TextMatching_AnchorsEveryAlternative()
        {
            // GetUninitializedObject runs no constructor and sets no fields, so TextMatching may
            // rely only on its arguments.
            var viewModel = (TextOptionExpansionDetailViewModel)FormatterServices.GetUninitializedObject(typeof(TextOptionExpansionDetailViewModel));

            Assert.Equal(1, viewModel.TextMatching("abc", "abc|xyz"));
            // Unanchored, "abc" would match inside "abcd", so 0 shows that the whole text must
            // match one alternative.
            Assert.Equal(0, viewModel.TextMatching("abcd", "abc|xyz"));
        }
    }
}
