/*
 * Drives the property panel from the selection held by CommonDataManager: every selection change
 * recomputes whether editing is allowed and which option group is visible. Editing is enabled only
 * when exactly one control is selected, and a radio choice with an empty DisplayValue turns it off
 * again. The visible group is picked from the type of the profile in BaseControlXMLSettings; for a
 * text field the expansion group is also shown when the expansion plugin is present. Field renames
 * are checked by IsEnableFieldName and applied with UndoRedoManager in accumulation mode, and a
 * pending IsConfirmedFieldName flag lets one rename call pass without changes.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.ViewModel
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// 左上設定ビュー制御用クラス
    /// </summary>
    public class PropertyViewModel : NotificationPropertyBase
    {
        #region プロパティ

        /// <summary> 二重クリック強制モード </summary>
        private bool _SkyFormExpansion;

        /// <summary> プロパティ編集 有効/無効 </summary>
        private bool _IsEnableProperties;

        /// <summary> フィールド名変更確認 </summary>
        private bool _IsConfirmedFieldName;

        /// <summary> テキストオプション 表示/非表示 </summary>
        private Visibility _IsVisibleTextOption;

        /// <summary> リストオプション 表示/非表示 </summary>
        private Visibility _IsVisibleListOption;

        /// <summary> コンボオプション 表示/非表示 </summary>
        private Visibility _IsVisibleComboOption;

        /// <summary> チェックボックスオプション 表示/非表示 </summary>
        private Visibility _IsVisibleCheckboxOption;

        /// <summary> ラジオボタンオプション 表示/非表示 </summary>
        private Visibility _IsVisibleRadioOption;

        /// <summary> プッシュボタンオプション 表示/非表示 </summary>
        private Visibility _IsVisiblePushOption;

        /// <summary> 拡張オプション 表示/非表示 </summary>
        private Visibility _IsVisibleExpansionTextOption;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PropertyViewModel()
        {
            // The handler is registered first, so later selection changes recompute the panel
            // state.
            CommonDataManager.Instance.AddSelectedControlsCollectionChanged(SelectedControlsChanged);
            IsEnableProperties = false;
            IsConfirmedFieldName = false;
            // All groups are collapsed and then only the text group is shown, giving the text
            // options as the initial panel.
            CollapsedTabPropertyALL();
            IsVisibleTextOption = Visibility.Visible;
        }

        /// <inheritdoc/>
        public void AddViewConnectorChangedEvent(PropertyChangedEventHandler action)
        {
            CommonDataManager.Instance.ViewConnector.PropertyChanged += action;
        }

        /// <summary>
        /// 選択ビュー変更実施
        /// </summary>
        private void SelectedControlsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var selectedCount = CommonDataManager.Instance.ReadOnlySelectedControls.Count;
            // Editing depends on the count alone; two selected controls give false, one gives
            // true.
            IsEnableProperties = selectedCount == 1;
            if (selectedCount > 0)
            {
                if (selectedCount == 1 && IsEnableProperties)
                {//ラジオボタン判定
                    var radioChoice = CommonDataManager.Instance.ReadOnlySelectedControls[0].DataContext as XMLRadioChoice;
                    // A radio choice whose DisplayValue is empty disables editing and returns
                    // before the tabs are refreshed, so the groups shown before stay as they were.
                    if (radioChoice != null && radioChoice.DisplayValue == "")
                    {
                        IsEnableProperties = false;
                        return;
                    }
                }
                // Tabs are rebuilt when controls were added or when a single editable control is
                // selected; a removal that leaves several controls selected keeps the current
                // groups, and an empty selection changes nothing but disabling editing.
                if (e.Action == NotifyCollectionChangedAction.Add || IsEnableProperties)
                {
                    // Collapsing every group first leaves only the group for the new profile
                    // visible, and the rename confirmation flag is cleared for the new selection.
                    CollapsedTabPropertyALL();
                    UpdateTabProperty();
                    IsConfirmedFieldName = false;
                }
            }
        }

        /// <summary>
        /// 全プロパティ項目を非表示
        /// </summary>
        private void CollapsedTabPropertyALL()
        {
            IsVisibleTextOption = Visibility.Collapsed;
            IsVisibleListOption = Visibility.Collapsed;
            IsVisibleComboOption = Visibility.Collapsed;
            IsVisibleCheckboxOption = Visibility.Collapsed;
            IsVisibleRadioOption = Visibility.Collapsed;
            IsVisiblePushOption = Visibility.Collapsed;
            IsVisibleExpansionTextOption = Visibility.Collapsed;
        }

        /// <summary>
        /// プロパティ
        /// </summary>
        private void UpdateTabProperty()
        {
            if (CommonDataManager.Instance.ReadOnlySelectedControls.Count > 0)
            {
                // The type tested comes from BaseControlXMLSettings, not from the selected
                // control's DataContext.
                XMLCommonProfile xmlProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML;
                // The first matching type wins; a profile of none of these types leaves every
                // group collapsed.
                if (xmlProfile is XMLTextFieldProfile)
                {
                    // The expansion group is shown in addition to the text group, never on its
                    // own.
                    if (CommonDataManager.Instance.HasSkyFormPlugin(CommonConstants.PLUGIN_FORMDESIGNER_EXPANSION))
                    {
                        IsVisibleExpansionTextOption = Visibility.Visible;
                    }
                    IsVisibleTextOption = Visibility.Visible;
                }
                else if (xmlProfile is XMLListBoxProfile)
                {
                    IsVisibleListOption = Visibility.Visible;
                }
                else if (xmlProfile is XMLComboBoxProfile)
                {
                    IsVisibleComboOption = Visibility.Visible;
                }
                else if (xmlProfile is XMLCheckBoxProfile)
                {
                    IsVisibleCheckboxOption = Visibility.Visible;
                }
                else if (xmlProfile is XMLRadioChoice)
                {
                    IsVisibleRadioOption = Visibility.Visible;
                }
                else if (xmlProfile is XMLPushButtonProfile)
                {
                    IsVisiblePushOption = Visibility.Visible;
                }
            }
        }
        #endregion

        #region 「テキスト」タブ実装

        /// <summary>二重クリック強制モード</summary>
        public bool SkyFormExpansion
        {
            get => _SkyFormExpansion;
            // The setter stores the value without raising a change notification.
            set { _SkyFormExpansion = value; }
        }

        #endregion

        #region 基本タブ実装

        /// <inheritdoc />
        public void UpdateSelectedTabItem(TabItem item){
            // The chosen tab is kept on the shared ViewConnector rather than in this view model.
            CommonDataManager.Instance.ViewConnector.CurrentTabItem = item;
        }

        /// <summary>
        /// フィールド名として使用できるかどうか(空、前後の空白、先頭の数字・_、半角カナ、全角英数字、"XML"、他のフィールドと同名は不可)
        /// </summary>
        /// <param name="name">フィールド名</param>
        /// <param name="xml">名前を付けるフィールド</param>
        /// <returns>使用できる場合true</returns>
        public static bool IsEnableFieldName(string name, XMLCommonProfile xml)
        {
            // Null or empty is tested first, so the index-based checks after it never run on an
            // empty string. For example, " name" and "name " fail the whitespace checks, "1abc"
            // fails the leading digit check, "_a" the underscore check, "xml" the case-insensitive
            // compare, and text with half-width katakana (U+FF61 to U+FF9F), full-width digits or
            // letters, a full-width colon or hyphen, or an ideographic space fails the regex
            // checks; the same-name lookup runs last.
            return !(string.IsNullOrEmpty(name) || char.IsWhiteSpace(name, 0) || char.IsWhiteSpace(name, name.Length -1) ||char.IsNumber(name, 0) || name.StartsWith("_") ||
                    Regex.IsMatch(name, "[\uFF61-\uFF9F]") || Regex.IsMatch(name, "[０-９Ａ-Ｚａ-ｚ：－\u3000]") || (string.Compare(name, "XML", true) == 0) ||
                    CommonDataManager.Instance.InputFormInfo.IsExistSameName(name, xml, false));
        }

        /// <summary>
        /// フィールド名変更
        /// </summary>
        /// <param name="name">変更後のフィールド名</param>
        /// <param name="orgName">変更前のフィールド名</param>
        public bool UpdateFieldName(string name, out string orgName)
        {
            var controlXMLProfile = CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXML;
            // The previous name is captured before any check, so the caller receives it even when
            // the rename is rejected.
            orgName = controlXMLProfile.DisplayFieldName;
            // A set confirmation flag is consumed here and the call returns true without
            // validating or renaming; the next call validates normally.
            if (IsConfirmedFieldName)
            {
                IsConfirmedFieldName = false;
                return true;
            }
            // A rejected name returns false with the profile left unchanged.
            if (!IsEnableFieldName(name, controlXMLProfile))
            {
                return false;
            }
            //選択中のフィールドのプロパティ変更
            UndoRedoManager.Instance.IsAccumulationMode = true;
            // This assignment and the parent lookup below run while IsAccumulationMode is true,
            // set just before this line.
            controlXMLProfile.DisplayFieldName = name;
            // The parent profile is looked up again from InputFormInfo after the rename and stored
            // in BaseControlXMLParent.
            CommonDataManager.Instance.BaseControlXMLSettings.BaseControlXMLParent = CommonDataManager.Instance.InputFormInfo.GetParentProfileFromChild(controlXMLProfile);
            UndoRedoManager.Instance.IsAccumulationMode = false;
            return true;
        }

        /// <summary> プロパティ編集 有効/無効 </summary>
        public bool IsEnableProperties
        {
            get => _IsEnableProperties;
            // SetProperty raises the notification the panel binding uses to enable or disable
            // editing.
            set { SetProperty(ref _IsEnableProperties, value); }
        }

        /// <summary>
        /// When true, the next UpdateFieldName returns true without renaming and resets this flag;
        /// each selection refresh also clears it.
        /// </summary>
        public bool IsConfirmedFieldName
        {
            get => _IsConfirmedFieldName;
            set { SetProperty(ref _IsConfirmedFieldName, value); }
        }
        #endregion

        #region プロパティ表示設定

        /// <summary> テキストオプション 表示/非表示 </summary>
        public Visibility IsVisibleTextOption
        {
            get => _IsVisibleTextOption;
            // Each visibility property goes through SetProperty, so CollapsedTabPropertyALL and
            // UpdateTabProperty raise notifications for the groups whose value changes.
            set { SetProperty(ref _IsVisibleTextOption, value); }
        }

        /// <summary> リストオプション 表示/非表示 </summary>
        public Visibility IsVisibleListOption
        {
            get => _IsVisibleListOption;
            set { SetProperty(ref _IsVisibleListOption, value); }
        }

        /// <summary> コンボオプション 表示/非表示 </summary>
        public Visibility IsVisibleComboOption
        {
            get => _IsVisibleComboOption;
            set { SetProperty(ref _IsVisibleComboOption, value); }
        }

        /// <summary> チェックボックスオプション 表示/非表示 </summary>
        public Visibility IsVisibleCheckboxOption
        {
            get => _IsVisibleCheckboxOption;
            set { SetProperty(ref _IsVisibleCheckboxOption, value); }
        }

        /// <summary> ラジオボタンオプション 表示/非表示 </summary>
        public Visibility IsVisibleRadioOption
        {
            get => _IsVisibleRadioOption;
            set { SetProperty(ref _IsVisibleRadioOption, value); }
        }


        /// <summary> プッシュボタンオプション 表示/非表示 </summary>
        public Visibility IsVisiblePushOption
        {
            get => _IsVisiblePushOption;
            set { SetProperty(ref _IsVisiblePushOption, value); }
        }

        /// <summary> 拡張オプション 表示/非表示 </summary>
        public Visibility IsVisibleExpansionTextOption
        {
            get => _IsVisibleExpansionTextOption;
            // Set to Visible only for text-field profiles when the expansion plugin is present.
            set { SetProperty(ref _IsVisibleExpansionTextOption, value); }
        }
        #endregion
    }
}
