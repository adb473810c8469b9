/*
 * Holds the text of the choice tab's name and value input boxes and the choice list's selected
 * index, each raising change notification through SetProperty. Its helpers fill the boxes from an
 * IChoice list or test a name against the list for duplicates. InitializeInputControl shows the
 * first choice marked selected and clears the boxes when none is marked. SetTextBlockValue always
 * writes the name before the value.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CYBETO.FormDesigner.Common.Interface;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    /// <summary>
    /// 選択肢タブ(コンボボックス、リストボックス)のViewModelの基底クラス
    /// 選択肢の入力欄(項目名、値)と選択肢リストの選択位置を保持する
    /// </summary>
    public abstract class ChoiceListBase : NotificationPropertyBase
    {
        #region プロパティ

        /// <summary>
        /// 選択肢入力欄の項目名
        /// </summary>
        private string _ListBoxNameText = string.Empty;

        /// <summary>
        /// 選択肢入力欄の項目名
        /// </summary>
        public string ListBoxNameText
        {
            get { return _ListBoxNameText; }
            set { SetProperty(ref _ListBoxNameText, value); }
        }

        /// <summary>
        /// 選択肢入力欄の値
        /// </summary>
        private string _ListBoxValueText = string.Empty;

        /// <summary>
        /// 選択肢入力欄の値
        /// </summary>
        public string ListBoxValueText
        {
            get { return _ListBoxValueText; }
            set { SetProperty(ref _ListBoxValueText, value); }
        }

        /// <summary>
        /// 選択肢リストの選択位置(-1:未選択)
        /// </summary>
        private int _ListSelectedIndex = -1;

        /// <summary>
        /// 選択肢リストの選択位置(-1:未選択)
        /// </summary>
        public int ListSelectedIndex
        {
            get { return _ListSelectedIndex; }
            set { SetProperty(ref _ListSelectedIndex, value); }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 入力欄を初期化する(既定値として選択されている選択肢があればその項目名と値、なければ空)
        /// </summary>
        /// <param name="list">選択肢リスト</param>
        public void InitializeInputControl(ObservableCollection<IChoice> list)
        {
            // FirstOrDefault takes only the first choice with IsSelected set, so a list with two
            // marked choices shows the earlier one. An empty list gives null, and the boxes are
            // cleared. A null list throws ArgumentNullException from LINQ.
            IChoice selected = list.FirstOrDefault(choice => choice.IsSelected);
            if (selected != null)
            {
                SetTextBlockValue(selected);
                // The early return keeps the clearing below from wiping the values just shown.
                return;
            }

            // Only the two text boxes are reset; ListSelectedIndex keeps its current value.
            ListBoxNameText = string.Empty;
            ListBoxValueText = string.Empty;
        }

        /// <summary>
        /// 選択肢リストに同じ項目名があるか判定する
        /// </summary>
        /// <param name="name">項目名</param>
        /// <param name="list">選択肢リスト</param>
        /// <returns>true:重複あり false:重複なし</returns>
        public bool CheckDuplicationInChoiceList(string name, ObservableCollection<IChoice> list)
        {
            // The == comparison is exact and case-sensitive, so "Item" and "item" are not
            // duplicates, and neither are "A" and "A ". An empty list always gives false.
            return list.Any(choice => choice.Name == name);
        }

        /// <summary>
        /// 選択肢の項目名と値を入力欄に表示する
        /// </summary>
        /// <param name="choice">選択肢</param>
        public void SetTextBlockValue(IChoice choice)
        {
            // 項目名を先に設定する(未選択時、項目名の変更で値の入力欄が空になるため)
            ListBoxNameText = choice.Name;
            ListBoxValueText = choice.Value;
        }

        #endregion
    }
}
