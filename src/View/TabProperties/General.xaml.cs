/*
 * Code-behind for the general properties tab. After InitializeComponent it creates a
 * GeneralViewModel, makes it the DataContext and exposes it through a property that only this
 * class can set.
 */
using System.Windows.Controls;
using CYBETO.FormDesigner.ViewModel.TabProperties;

namespace CYBETO.FormDesigner.View.TabProperties
{
    /// <summary>
    /// TabPropertyGeneralのViewModelを保持するユーザコントロール
    /// </summary>
    public partial class General : UserControl
    {
        /// <summary>
        /// GeneralのViewModel
        /// </summary>
        public GeneralViewModel GeneralViewModel { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public General()
        {
            InitializeComponent();
            GeneralViewModel = new GeneralViewModel();
            this.DataContext = GeneralViewModel;
        }
    }
}
