using System.Collections.ObjectModel;
using CYBETO.FormDesigner.Common.Interface;
using CYBETO.FormDesigner.ViewModel.TabProperties;
using Xunit;

namespace SPFormDesigner.Tests
{
    /// <summary>
    /// The combo and list option tabs: adding or renaming a choice.
    /// </summary>
    public class ChoiceListBaseTests
    {
        /// <summary>
        /// A choice of the list.
        /// </summary>
        private class Choice : IChoice
        {
            public string Name { get; set; }
            public string Value { get; set; }
            public bool IsSelected { get; set; }
        }

        /// <summary>
        /// The tab view-model's base as the combo and list tabs use it.
        /// </summary>
        private class ChoiceTab : ChoiceListBase
        {
        }

        /// <summary>
        /// A name already in the list is a duplicate (the tab refuses it); the input boxes show the default choice, or are empty.
        /// </summary>
        [Fact]
        public void ANameInTheListIsADuplicateAndTheDefaultChoiceFillsTheInputBoxes()
        {
            var tab = new ChoiceTab();
            var list = new ObservableCollection<IChoice>
            {
                new Choice { Name = "A", Value = "1" },
                new Choice { Name = "B", Value = "2", IsSelected = true },
            };

            Assert.True(tab.CheckDuplicationInChoiceList("A", list));
            Assert.False(tab.CheckDuplicationInChoiceList("1", list));

            tab.InitializeInputControl(list);
            Assert.Equal("B", tab.ListBoxNameText);
            Assert.Equal("2", tab.ListBoxValueText);

            list[1].IsSelected = false;
            tab.InitializeInputControl(list);
            Assert.Equal(string.Empty, tab.ListBoxNameText);
            Assert.Equal(string.Empty, tab.ListBoxValueText);
        }
    }
}
