/*
 * Saves a sample mobile input-form layout to a temporary XML file and checks that loading it gives
 * back the same groups, and that a layout whose nested field has no name still saves but throws
 * when loaded. Each test writes to its own file path built from a fresh GUID, and Dispose deletes
 * that file afterwards. SampleLayout builds the tree both tests start from, nesting groups two
 * levels deep and listing its choices out of order.
 */
using System;
using System.IO;
using CYBETO.FormDesigner.Model;
using Xunit;

namespace SPFormDesigner.Tests
{
    /// <summary>
    /// The mobile-layout XML (/mfinf): what the designer saves it loads again, checked against Resources.MobileLayoutSchema.
    /// </summary>
    public class InputFormLayoutTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own file name and
        /// parallel runs cannot collide.
        /// </summary>
        private readonly string _path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            // File.Delete does not throw when the file was never written.
            File.Delete(_path);
        }

        /// <summary>
        /// A text label, a group holding a text field and a checkbox on a new line, and a radio group with its choices.
        /// </summary>
        private static InputFormLayout SampleLayout()
        {
            return new InputFormLayout
            {
                Groups = new[]
                {
                    new Group { Order = "0", Type = 0, SubType = 1, Name = "Text1", Label = "Your details", LabelSpecified = true, Hidden = false, HiddenSpecified = true, Disable = false, DisableSpecified = true },
                    new Group
                    {
                        Order = "1", Type = 0, SubType = 0, Name = "Group1", Label = "Applicant", LabelSpecified = true,
                        Groups = new[]
                        {
                            new Group { Order = "0", Type = 1, SubType = 0, Name = "FullName", Label = "Full name", LabelSpecified = true, ApplicationDefaultSize = false, ApplicationDefaultSizeSpecified = true, Width = -1, WidthSpecified = true, Height = 40.5m, HeightSpecified = true },
                            new Group { Order = "1", Type = 2, SubType = 2, Name = "Agree", Hidden = true, HiddenSpecified = true, Disable = true, DisableSpecified = true, LineBreak = true, LineBreakSpecified = true },
                        }
                    },
                    new Group
                    {
                        Order = "2", Type = 2, SubType = 1, Name = "Gender",
                        Choices = new[]
                        {
                            new Choice { Value = "M", Label = "Male", LabelSpecified = true, Order = "1" },
                            new Choice { Value = "F", Order = "0" },
                        }
                    },
                }
            };
        }

        [Fact]
        public void ASavedLayoutPassesTheSchemaAndLoadsToTheSameGroups()
        {
            InputFormLayout saved = SampleLayout();

            Assert.True(saved.Serialize(_path));
            InputFormLayout loaded = InputFormLayout.Deserialize(_path);

            // Whole-layout comparison first, then spot checks on values that are easy to lose in
            // XML: the Specified flags, the decimal height and the choice order.
            Assert.Equal(saved, loaded);
            Assert.Equal(3, loaded.Groups.Length);
            // Index 1 of Group1's children is the checkbox that starts a new line.
            Group agree = loaded.Groups[1].Groups[1];
            Assert.Equal("Agree", agree.Name);
            Assert.True(agree.LineBreakSpecified && agree.LineBreak && agree.Hidden && agree.Disable);
            Assert.Equal(40.5m, loaded.Groups[1].Groups[0].Height);
            // Choices[0] is the one given Order "1", so loading keeps the array order rather than
            // sorting by Order.
            Assert.Equal("Male", loaded.Groups[2].Choices[0].Label);
        }

        [Fact]
        public void ALayoutBreakingTheSchemaIsRefused()
        {
            InputFormLayout layout = SampleLayout();
            layout.Groups[1].Groups[0].Name = null;
            // Saving does not check the schema, so the missing name is only caught on loading.
            Assert.True(layout.Serialize(_path));

            Assert.ThrowsAny<Exception>(() => InputFormLayout.Deserialize(_path));
        }
    }
}
