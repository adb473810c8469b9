/*
 * Backs the property tab for a push-button control. It shows the button's first action as an
 * action name plus a one-entry ActionTypeList, and lets the user remove that action. The current
 * XMLPushButtonProfile is swapped in when the shared BaseControlXMLSettings reports a new
 * BaseControlXML, and its Actions collection is watched so that every change re-runs
 * ConvertXMLValue2UI. That conversion maps the action's Trigger and ButtonActionType to positions
 * in two ComboBox item collections by tag and displays their contents. It also collects distinct
 * display field names from the controls on the shared canvas.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.PushButton;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace CYBETO.FormDesigner.ViewModel.TabProperties
{
    public class PushOptionViewModel : NotificationPropertyBase
    {
        private XMLPushButtonProfile _CurrentXMLProfile;
        public XMLPushButtonProfile CurrentXMLProfile
        {
            get => _CurrentXMLProfile;
            set
            {
                // Null is ignored. The handler is moved from the old Actions collection to the new
                // one, so only the current profile's changes refresh the UI, and the UI is
                // refreshed at once.
                if (value != null)
                {
                    if (_CurrentXMLProfile != null)
                    {
                        _CurrentXMLProfile.Actions.CollectionChanged -= ActionsCollectionChanged;
                    }

                    SetProperty(ref _CurrentXMLProfile, value);
                    _CurrentXMLProfile.Actions.CollectionChanged += ActionsCollectionChanged;
                    ConvertXMLValue2UI();
                }
            }
        }

        private void ActionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ConvertXMLValue2UI();
        }

        #region N-Button-タブ関連プロパティ
        /// <summary>
        /// Index into StyleItems found from the first action's ButtonActionType tag.
        /// </summary>
        private int _SubActionIndex;
        public int SubActionIndex
        {
            get => _SubActionIndex;
            set => SetProperty(ref _SubActionIndex, value);
        }

        /// <summary>
        /// Index into ActionStyleItems found from the first action's Trigger tag; reset to 0 when a
        /// newly selected button has no actions.
        /// </summary>
        private int _ActionIndex;
        public int ActionIndex
        {
            get => _ActionIndex;
            set => SetProperty(ref _ActionIndex, value);
        }

        /// <summary>
        /// Holds the display text of the first action's button action type; ListAddItems leaves
        /// exactly one entry and ClearActionList leaves none.
        /// </summary>
        private ObservableCollection<string> _ActionTypeList;
        public ObservableCollection<string> ActionTypeList
        {
            get => _ActionTypeList;
            set => SetProperty(ref _ActionTypeList, value);
        }

        private string _ActionName;
        public string ActionName
        {
            get => _ActionName;
            set => SetProperty(ref _ActionName, value);
        }

        /// <summary>
        /// アクション削除ボタンクリックプロパティー
        /// </summary>
        public ICommand RemoveActionEvent { get; private set; }

        /// <summary>
        /// 選択状態保持変数
        /// </summary>
        private bool _IsSelectedItem;

        /// <summary>
        /// 選択状態プロパティ
        /// </summary>
        public bool IsSelectedItem
        {
            get => _IsSelectedItem;
            set => SetProperty(ref _IsSelectedItem, value);
        }

        /// <summary>
        /// True while ActionTypeList has entries, kept current by ActionTypeListCollectionChanged.
        /// </summary>
        private bool _IsExistsAction;
        public bool IsExistsAction
        {
            get => _IsExistsAction;
            set => SetProperty(ref _IsExistsAction, value);
        }

        #endregion N-Button-タブ関連プロパティ

        /// <summary>
        /// Both collections are searched by tag in ConvertXMLValue2UI, and their ComboBoxItem
        /// contents supply the displayed text.
        /// </summary>
        public ItemCollection StyleItems { get; private set; }
        public ItemCollection ActionStyleItems { get; private set; }
        public PushOptionViewModel(ItemCollection styleItems, ItemCollection actionStyleItems)
        {
            CommonDataManager.Instance.BaseControlXMLSettings.PropertyChanged += BaseControlXMLPropertyChanged;
            StyleItems = styleItems;
            ActionStyleItems = actionStyleItems;
            // ActionTypeList and StyleItems are set before the profile because the profile setter
            // immediately runs ConvertXMLValue2UI, which uses them.
            ActionTypeList = new ObservableCollection<string>();
            CurrentXMLProfile = new XMLPushButtonProfile();

            IsSelectedItem = false;

            // The remove command can execute only while IsSelectedItem is true.
            RemoveActionEvent = CreateCommand(v => RemoveAction(),
                v => IsSelectedItem);

            ActionTypeList.CollectionChanged += ActionTypeListCollectionChanged;
        }

        /// <summary>
        /// Lets the view add its own handler for ActionTypeList changes alongside the one that
        /// maintains IsExistsAction.
        /// </summary>
        public void RegistActionTypeListCollectionChanged(NotifyCollectionChangedEventHandler handler)
        {
            ActionTypeList.CollectionChanged += handler;
        }

        private void BaseControlXMLPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            BaseControlXMLSettings settings = sender as BaseControlXMLSettings;
            if (settings == null)
            {
                return;
            }

            // A control that is not a push button casts to null, which the setter ignores, so the
            // previous profile and its handler stay.
            if (e.PropertyName.Equals("BaseControlXML"))
            {
                CurrentXMLProfile = settings.BaseControlXML as XMLPushButtonProfile;
                if (CurrentXMLProfile.Actions.Count == 0)
                {
                    ActionIndex = 0;
                }
            }
        }

        /// <summary>
        /// Xml情報をUIに変換
        /// </summary>
        private void ConvertXMLValue2UI()
        {
            //XMLが無効
            if (CurrentXMLProfile == null || StyleItems == null)
            {
                return;
            }

            // Only the first action is read and shown; any later actions are not shown here.
            if (CurrentXMLProfile.Actions.Count > 0)
            {
                PushActionBase action = CurrentXMLProfile.Actions[CommonConstants.NumberZero];
                if (action == null)
                {
                    return;
                }

                string actionItemTag = action.Trigger.ToString();
                // FindIndexFromTag's result is used directly as an index, so each trigger and
                // action type needs a matching tagged item.
                ActionIndex = ListBoxItemUtils.FindIndexFromTag(ActionStyleItems, actionItemTag);
                ComboBoxItem actionStyleItem = ActionStyleItems[ActionIndex] as ComboBoxItem;

                string buttonItemTag = action.ButtonActionType.ToString();
                SubActionIndex = ListBoxItemUtils.FindIndexFromTag(StyleItems, buttonItemTag);
                ComboBoxItem styleItem = StyleItems[SubActionIndex] as ComboBoxItem;

                // Items that are not ComboBoxItems yield null text through the ?. chain rather
                // than throwing.
                ListAddItems(actionStyleItem?.Content?.ToString(), styleItem?.Content?.ToString());
            }
            else
            {
                ClearActionList();
            }
        }

        private void ActionTypeListCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            IsExistsAction = ActionTypeList.Count > 0;
        }

        /// <summary>
        /// スタイル、アクションの名称とタイプをリストに追加する。
        /// </summary>
        /// <param name="actionName">アクション名</param>
        /// <param name="subActionName">サブ・アクション名</param>
        public void ListAddItems(string actionName, string subActionName)
        {
            // Clearing first keeps the list at a single entry, so IsExistsAction turns false and
            // then true on each refresh.
            ActionTypeList.Clear();
            ActionName = actionName;
            ActionTypeList.Add(subActionName);
        }

        /// <summary>
        /// アクションを削除する。
        /// </summary>
        private void RemoveAction()
        {
            // Removing Actions[0] raises CollectionChanged, so ConvertXMLValue2UI then shows the
            // next action or clears the list.
            if (CurrentXMLProfile?.Actions?.Count > CommonConstants.NumberZero)
            {
                CurrentXMLProfile.Actions.RemoveAt(0);
            }
        }

        /// <summary>
        /// リストからアイテム削除
        /// </summary>
        public void ClearActionList()
        {
            ActionTypeList.Clear();
            ActionName = CommonConstants.EMPTY_STRING;
            // Resetting IsSelectedItem also disables RemoveActionEvent until an item is selected
            // again.
            IsSelectedItem = false;
        }

        public void UpdateCaption(string caption)
        {
            CurrentXMLProfile.PushButtonItemAttr.PushButton.Caption = caption;
        }

        public ObservableCollection<string> GetFieldNameList()
        {
            ObservableCollection<string> fieldNameList = new ObservableCollection<string>();

            // Field names come from canvas children whose DataContext is an XMLCommonProfile, kept
            // in canvas order with each name added once.
            foreach (FrameworkElement element in CommonDataManager.Instance.ControlCanvas.Children)
            {
                if (element.DataContext is XMLCommonProfile xmlProfile &&
                    fieldNameList.Any(x => x == xmlProfile.DisplayFieldName) == false)
                {
                    fieldNameList.Add(xmlProfile.DisplayFieldName);
                }
            }

            return fieldNameList;
        }

        public ObservableCollection<string> GetFieldNameListExceptFor(CommonConstants.AddControlType controlType)
        {
            ObservableCollection<string> fieldNameList = new ObservableCollection<string>();

            foreach (FrameworkElement element in CommonDataManager.Instance.ControlCanvas.Children)
            {
                // Same scan as GetFieldNameList, except that controls of the given AddControlType
                // are skipped.
                if (element.DataContext is XMLCommonProfile xmlProfile &&
                    xmlProfile.AddControlType != controlType && fieldNameList.Any(x => x == xmlProfile.DisplayFieldName) == false)
                {
                    fieldNameList.Add(xmlProfile.DisplayFieldName);
                }
            }

            return fieldNameList;
        }
    }
}
