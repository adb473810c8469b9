using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using CYBETO.FormDesigner.Properties;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using CYBETO.FormDesigner.Common.Helper;
using CYBETO.FormDesigner.Model.CommonDataComponents;
using CYBETO.FormDesigner.ViewModel.Manager;
using CYBETO.FormDesigner.Sources.Model.InputFormProfiles;
using CYBETO.FormDesigner.ViewModel;

namespace CYBETO.FormDesigner.Model
{
    /// <summary>
    /// 帳票入力情報格納クラス
    /// </summary>
    public class InputFormInfo
    {
        /// <summary>
        /// ページごとの部品情報を保持
        /// </summary>
        public ObservableCollection<InputFormPageInfo> PageInfos { get; private set; }

        /// <summary>
        /// XML番号情報の採番管理リスト
        /// </summary>
        private List<int> ReadControlCountList = new List<int>();

        /// <summary>
        /// コマンドラインから起動れる部分更新かの判断フラグ
        /// </summary>
        private bool IsSubSetFromCommandLine;

        /// <summary>
        /// // コマンドラインから起動れる部分更新した結果
        /// </summary>
        private ObservableCollection<InputFormPageInfo> UpdatePageInfosWhileSubSetFromCommandLine;

        /// <summary>
        /// TabOrderXMLとSaveAsXMLにページ番号を新たに登録
        /// </summary>
        private List<int> UpdatedPDFPages;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InputFormInfo()
        {
            // Starts empty; GetPageInfo appends a page entry the first time a page number is asked
            // for, so page entries appear in first-use order rather than page order.
            PageInfos = new ObservableCollection<InputFormPageInfo>();
            // Both handler lists are created here, so callers can append subscribers right after
            // construction without null checks.
            AddXMLEventHandler = new List<Action<FrameworkElement, XMLCommonProfile>>();
            RemoveXMLEventHandler = new List<Action<FrameworkElement, XMLCommonProfile, HowToRemove>>();
            // AddXMLEvent is registered first, so it runs before any subscriber a caller appends
            // later; the remove list starts with no subscribers.
            AddXMLEventHandler.Add(AddXMLEvent);
        }

        /// <summary>
        /// XMLの追加時のイベントリスト
        /// </summary>
        public List<Action<FrameworkElement, XMLCommonProfile>> AddXMLEventHandler { get; set; }

        /// <summary>
        /// XMLの削除時のイベントリスト
        /// </summary>
        public List<Action<FrameworkElement, XMLCommonProfile, HowToRemove>> RemoveXMLEventHandler { get; set; }

        /// <summary>
        /// 入力様式の削除方法
        /// </summary>
        public enum HowToRemove
        {
            /// <summary>
            /// 単体削除
            /// </summary>
            Single,

            /// <summary>
            /// ページ削除
            /// </summary>
            Page,

            /// <summary>
            /// 全体削除
            /// </summary>
            All,
        }

        /// <summary>
        /// XML情報が存在しているか否かのチェック処理
        /// </summary>
        /// <returns>存在するか否か</returns>
        public bool IsExistXMLInfo()
        {
            // Stops at the first page that has at least one displayed profile; when PageInfos is
            // empty the loop does nothing and the result is false.
            foreach (var info in this.PageInfos)
            {
                if (info.XMLProfilesInDisplay.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// XMLプロファイルの新規修正フラグの確認
        /// </summary>
        /// <returns></returns>
        public bool IsExistUpdateProfile()
        {
            // Delegates to each page and returns true at the first page that reports an updated
            // profile; no pages means false.
            foreach (var info in this.PageInfos)
            {
                if (info.IsExistUpdateProfile())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 入力様式読み込み直後のチェック
        /// </summary>
        /// <returns></returns>
        public bool IsImmediatelyAfterReading()
        {
            // Unlike the two checks above, this needs every page to agree: one page that is not in
            // the just-read state gives false, and an empty PageInfos gives true.
            foreach (var info in this.PageInfos)
            {
                if (!info.IsImmediatelyAfterReading())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 表示部品のXML情報追加
        /// </summary>
        /// <param name="control">表示部品</param>
        /// <param name="xml">XML情報</param>
        /// <param name="isNewXML">新規XMLかの判定</param>
        public void Add(FrameworkElement control, XMLCommonProfile xml, bool isNewXML)
        {            
            // AddToXml returns false for a null profile, a page outside the document, or an
            // unusable font size; in those cases the add handlers are not run and the control is
            // not stored.
            if (!AddToXml(control, xml, isNewXML))
            {
                return;
            }

            AddAfter(control, xml);
        }

        /// <summary>
        /// Runs the add subscribers in list order. CreateControlFromXml also calls this directly
        /// for group children, which it stores without going through AddToXml.
        /// </summary>
        private void AddAfter(FrameworkElement control, XMLCommonProfile xml)
        {
            foreach (var evenHandler in this.AddXMLEventHandler)
            {
                evenHandler(control, xml);
            }
        }

        /// <summary>
        /// Tipsの設定を行う処理
        /// </summary>
        /// <param name="control">表示部品</param>
        /// <param name="xml">XML情報</param>
        private void AddXMLEvent(FrameworkElement control, XMLCommonProfile xml)
        {
            // Only grouped profiles are watched, because only they can move between groups when
            // their name changes; a null profile or an ungrouped one is ignored.
            if (xml != null && xml.IsEnableGroup)
            {
                xml.PropertyChanged += this.XmlChildPropertyChanged;
            }
        }

        /// <summary>
        /// グループのPropertyを変更れる処置
        /// </summary>
        /// <param name="sender">XML</param>
        /// <param name="e">Property</param>
        private void XmlChildPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var xml = sender as XMLCommonProfile;
            if (xml == null)
            {
                return;
            }

            // IsSkipEvent lets code change DisplayFieldName without starting a move; the rollback
            // in the XMLRadioChoice overload of MoveChild2AnotherGroup depends on this to avoid
            // moving the child a second time.
            if (xml.IsSkipEvent)
            {
                return;
            }

            // Only a rename moves a child. The explicit cast picks the XMLRadioChoice overload,
            // because overloads are chosen by the static type, and a variable typed
            // XMLCommonProfile would otherwise always reach the general one.
            if (e.PropertyName == "DisplayFieldName")
            {
                var xmlRadio = xml as XMLRadioChoice;
                if (xmlRadio != null)
                {
                    this.MoveChild2AnotherGroup(xmlRadio);
                }
                else
                {
                    this.MoveChild2AnotherGroup(xml);
                }
            }
        }

        /// <summary>
        /// Moves a grouped child out of the group named by UpdateBeforeDisplayFieldName and into
        /// the group named by its current DisplayFieldName, on the child's own page.
        /// </summary>
        private void MoveChild2AnotherGroup(XMLCommonProfile xml)
        {
            if (xml == null)
            {
                return;
            }

            // Clears the new-name flag on the child before it is detached and re-added under the
            // new group.
            xml.NewFieldNameSpecified = false;
            InputFormPageInfo currentInfo = this.GetPageInfo(this.PageInfos, xml.Position.Page);
            // Finds the old parent: a profile on this page, other than the child itself, whose
            // name equals the name the child had before the rename.
            XMLCommonProfile targetXml = GetExistSameNameAtTargetPage(currentInfo, xml.UpdateBeforeDisplayFieldName, xml);
            // The control bound to this child is picked from the old parent's control list before
            // the removal below, which takes it off the page's map.
            var field = currentInfo.XMLControlPairInDiaplay[targetXml].Where(x => x?.DataContext == xml).FirstOrDefault();
            // Passing xml as searchXml keeps the child itself out of the parent lookup, so only
            // another profile with the old name can be taken as the parent.
            this.RemoveGroupChildProfile(currentInfo, xml.UpdateBeforeDisplayFieldName, xml, xml);
            // When the control was found, AddToXml re-adds it with isNewXML false, so the page is
            // kept and the child joins or creates the group with the new name. AddAfter is not
            // called here, so the existing PropertyChanged subscription stays in place and is not
            // duplicated.
            if (field != null)
            {
                this.AddToXml(field, xml, false);
            }
        }

        /// <summary>
        /// Radio variant: before moving, it checks that the target group does not already have a
        /// choice with the same display value.
        /// </summary>
        private void MoveChild2AnotherGroup(XMLRadioChoice xml)
        {
            if (xml == null)
            {
                return;
            }

            InputFormPageInfo currentInfo = this.GetPageInfo(this.PageInfos, PDFFileManager.Instance.CurrentPage);
            // Looks up profiles that already use the new name on the child's page; null means the
            // page has no entry or more than one entry, and then nothing is moved.
            var profiles = this.GetProfileListByFieldName(xml.DisplayFieldName, xml.Position.Page);
            if (profiles == null)
            {
                return;
            }

            XMLRadioButtonProfile parent = null;
            // No profile uses the new name yet, so a parent is built only for the duplicate-value
            // check below; this method stores it in no page, and AddToXml creates the stored
            // parent later through GroupingProfile.
            if (profiles.Count <= 0)
            {
                parent = CYBETO.FormDesigner.Common.Helper.XMLProfilesHelper.CreateNewParent(xml);
            }
            else
            {
                // The first profile with that name is taken as the parent; if it is not a radio
                // parent, for example a text field with that name, the cast gives null and the
                // move is abandoned.
                parent = profiles[0] as XMLRadioButtonProfile;
            }

            if (parent == null)
            {
                return;
            }

            // A choice whose value already exists in the target group cannot join it, so the
            // rename is undone instead of moving the child.
            if (parent.IsSameValueInGruop(xml.DisplayValue, xml))
            {
                // The error is marked, the old name is restored with events suppressed so that
                // XmlChildPropertyChanged does not act on the restoring assignment, and then the
                // error is cleared; IsSkipEvent must be true before DisplayFieldName is assigned.
                xml.AddErrorSameParentValue();
                xml.IsSkipEvent = true;
                xml.DisplayFieldName = xml.UpdateBeforeDisplayFieldName;
                xml.ClearErrorSameParentValue();
                xml.IsSkipEvent = false;
                return;
            }

            // The cast sends the call to the general overload, which performs the detach and
            // re-add; without it this overload would call itself.
            this.MoveChild2AnotherGroup((XMLCommonProfile)xml);
        }

        /// <summary>
        /// XML情報を保存する処理
        /// </summary>
        /// <param name="control"></param>
        /// <param name="xml"></param>
        /// <param name="isNewXML"></param>
        /// <returns></returns>
        private bool AddToXml(FrameworkElement control, XMLCommonProfile xml, bool isNewXML)
        {
            // Validates and stores one profile with its control. It returns true once the profile,
            // or its group parent, has been registered on its page.
            if (xml == null)
            {
                return false;
            }

            // New profiles are placed on the current page; loaded profiles must already name a
            // page that exists in the document.
            if (!this.CheckXMLPageNum(xml, isNewXML))
            {
                return false;
            }

            // The font size is checked in its string form; a size the font rules reject stops the
            // add before any name is changed.
            if (!FontInfo.IsEnableFontSize(xml.Font.FontSize.ToString(), true))
            {
                return false;
            }

            // An empty name, or one that clashes, is replaced by a unique name from
            // XMLNameManager. For grouped profiles a same-type profile with the same name on their
            // own page does not count as a clash, which is how a child joins an existing group.
            if (string.IsNullOrEmpty(xml.DisplayFieldName)
             || this.IsExistSameName(xml.DisplayFieldName, xml))
            {
                xml.DisplayFieldName = XMLNameManager.Instance.GetUniqueName(xml);
            }

            // For ungrouped profiles the stored object is the profile itself; for grouped ones it
            // becomes the parent chosen below.
            XMLCommonProfile targetXML = xml;
            int page = xml.Position.Page;
            InputFormPageInfo currentInfo = this.GetPageInfo(this.PageInfos, page);
            if (xml.IsEnableGroup)
            {
                // グループ化
                targetXML = GetExistSameNameAtAllPage(xml.DisplayFieldName, xml);
                // Looks on every page for another profile with this name, which is the existing
                // parent if one exists, or null. GroupingProfile then lets the helper attach the
                // child to it or create a new parent, and targetXML comes back set to that parent.
                GroupingProfile(currentInfo, xml, ref targetXML);

                // A radio choice that joins a radio parent must carry a value the parent accepts;
                // otherwise its value is replaced by the parent's default for that value.
                var parentRadio = targetXML as XMLRadioButtonProfile;
                var xmlRadio = xml as XMLRadioChoice;
                if (parentRadio != null && xmlRadio != null)
                {
                    if (!parentRadio.IsEnableDisplayValue(xmlRadio.DisplayValue, xmlRadio))
                    {
                        xmlRadio.DisplayValue = parentRadio.GetDefalutValue(xmlRadio.DisplayValue);
                    }
                }
            }

            // Registers the stored profile with the control. For groups the parent is the key, so
            // the control is kept under the parent rather than the child.
            currentInfo.AddXML(targetXML, control);
            return true;
        }

        /// <summary>
        /// グループ化の判定
        /// </summary>
        /// <param name="currentInfo"></param>
        /// <param name="child"></param>
        /// <param name="parent"></param>
        private void GroupingProfile(InputFormPageInfo currentInfo, XMLCommonProfile child, ref XMLCommonProfile parent)
        {
            bool isNewCreate = false;
            // The helper decides whether an existing parent can take the child or a new one must
            // be made, and reports a new parent through isNewCreate.
            XMLProfilesHelper.SetGroupParentProfile(child, ref parent, ref isNewCreate);

            // A new parent takes the child's page and is registered without a control first, so it
            // is already in the page list before AddToXml registers the child's control under it.
            if (isNewCreate)
            {
                parent.Position.Page = child.Position.Page;
                currentInfo.AddXML(parent, null);
            }
        }

        /// <summary>
        /// XMLのページ番号修正
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="isNewXML"></param>
        /// <returns></returns>
        private bool CheckXMLPageNum(XMLCommonProfile xml, bool isNewXML)
        {
            if (xml == null)
            {
                return false;
            }

            // New profiles are moved to the current page, whatever page their Position held, and
            // are accepted without a range check.
            if (isNewXML)
            {
                xml.Position.Page = PDFFileManager.Instance.CurrentPage;
                return true;
            }

            var pageNum = xml.Position.Page;
            // Loaded profiles must name a page from 1 to PageNum; for example, with PageNum 3,
            // pages 1 to 3 pass while 0 and 4 are rejected, and the add is cancelled.
            if (pageNum <= 0 || pageNum > PDFFileManager.Instance.PageNum)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定ページのXML情報全てを削除(現在は1ページのみ)
        /// </summary>
        /// <param name="page">ページ番号</param>
        public void RemovePage(int page)
        {
            // GetPageInfo creates an empty entry when the page had none, which then leads straight
            // to the early return.
            InputFormPageInfo currentInfo = GetPageInfo(this.PageInfos, page);
            var xmlEntities = currentInfo.XMLProfilesInDisplay.ToArray();
            if (xmlEntities.Length < 1)
            {
                return;
            }

            // The remove handlers run once with only the first profile and Page mode, before the
            // data is deleted, so they can still read the page's contents.
            this.executeRemoveEvents(null, xmlEntities[0], HowToRemove.Page);

            currentInfo.DeleteAllXML();
        }

        private void executeRemoveEvents(FrameworkElement control, XMLCommonProfile xml, HowToRemove howToRemove)
        {
            foreach (var eventHandel in this.RemoveXMLEventHandler)
            {
                eventHandel(control, xml, howToRemove);
            }
        }

        /// <summary>
        /// 指定した部品のXML情報を削除
        /// </summary>
        /// <param name="control">部品</param>
        public void RemoveControlXML(FrameworkElement control)
        {
            // The profile is taken from the control's DataContext; a control without a profile
            // yields null, the data removal does nothing, and the handlers still run with a null
            // profile.
            var xml = control.DataContext as XMLCommonProfile;
            // The data is removed before the handlers run, so handlers see the page without this
            // profile.
            removeToXML(xml);

            this.executeRemoveEvents(control, xml, HowToRemove.Single);
        }

        private void removeToXML(XMLCommonProfile xml)
        {
            if (xml == null)
            {
                return;
            }

            // Removal looks at the current page, not at the profile's own Position.Page.
            InputFormPageInfo currentInfo = GetPageInfo(this.PageInfos, PDFFileManager.Instance.CurrentPage);
            // An ungrouped profile is taken off the page directly; a grouped one detaches only
            // this child and leaves its siblings in the group.
            if (!xml.IsEnableGroup)
            {
                currentInfo.RemoveXML(xml);
            }
            else
            {
                this.RemoveGroupChildProfile(currentInfo, xml.DisplayFieldName, xml);
            }
        }

        /// <summary>
        /// Detaches one child from the group named groupName. searchXml is left out of the parent
        /// search; when it is null, no profile is left out.
        /// </summary>
        private void RemoveGroupChildProfile(InputFormPageInfo currentInfo, string groupName, XMLCommonProfile child, XMLCommonProfile searchXml = null)
        {
            XMLCommonProfile parent = GetExistSameNameAtTargetPage(currentInfo, groupName, searchXml);
            if (parent == null)
            {
                // Without a parent of that name on the page, neither the control nor the data is
                // touched.
                return;
            }

            // 表示部品を削除
            currentInfo.RemoveChildControlOnly(child, parent);

            // データ削除
            if (CYBETO.FormDesigner.Common.Helper.XMLProfilesHelper.RemoveGroupChildProfile(child, parent) || parent.IsDelete)
            {// 保存対象のリストから削除する
                // The parent itself leaves the page's saved list when the helper returns true or
                // when the parent is already flagged IsDelete.
                currentInfo.RemoveXML(parent);
            }
        }

        /// <summary>
        /// 指定したページのXML情報リストを取得
        /// </summary>
        /// <param name="pageInfos">現在取得しているXML情報リスト</param>
        /// <param name="page">指定ページ</param>
        /// <returns>指定ページの情報</returns>
        private InputFormPageInfo GetPageInfo(ObservableCollection<InputFormPageInfo> pageInfos, int page)
        {
            // Returns the entry for the page, creating and appending an empty one when none
            // exists, so the result is never null.
            InputFormPageInfo info = null;
            try
            {
                // An exception while searching is treated the same as no match, which leads to a
                // new entry being created.
                info = pageInfos.FirstOrDefault(value => value.Page == page);
            }
            catch (Exception)
            {
                info = null;
            }

            if (info == null)
            {
                InputFormPageInfo newInfo = new InputFormPageInfo(page);
                pageInfos.Add(newInfo);
                return newInfo;
            }

            return info;
        }

        /// <summary>
        /// 指定したFieldNameのProfileを取得
        /// </summary>
        /// <param name="fieldName">FieldName</param>
        /// <param name="page">指定ページ</param>
        /// <returns>指定ページの情報</returns>
        public List<XMLCommonProfile> GetProfileListByFieldName(string fieldName, int page)
        {
            // Unlike GetPageInfo, this never creates an entry: it returns null when the page is
            // missing or has more than one entry.
            var subPageInfo = this.PageInfos.Where(i => i.Page == page).ToList();
            if (subPageInfo.Count <= 0 || subPageInfo.Count > 1)
            {
                return null;
            }

            // String equality here is ordinal and case-sensitive, so names that differ only in
            // case do not match.
            return subPageInfo[0].XMLProfilesInDisplay.Where(x => x.DisplayFieldName == fieldName).ToList();
        }

        /// <summary>
        /// 指定したFieldNameのControlを取得
        /// </summary>
        /// <param name="fieldName">FieldName</param>
        /// <param name="page">指定ページ</param>
        /// <returns>指定ページの情報</returns>
        public List<FrameworkElement> GetControlListByFieldName(string fieldName, int page)
        {
            // info is null only when the page is missing, but then profiles is also null and the
            // loop runs over an empty list, so info is not dereferenced.
            InputFormPageInfo info = this.PageInfos.FirstOrDefault(i => i.Page == page);
            var profiles = this.GetProfileListByFieldName(fieldName, page);
            var fields = new List<FrameworkElement>();
            // Concatenates the controls of every matching profile; for a group this is the list of
            // all its child controls.
            foreach (var pro in profiles ?? new List<XMLCommonProfile>())
            {
                fields = fields.Concat(info.XMLControlPairInDiaplay[pro]).ToList();
            }

            return fields;
        }

        /// <summary>
        /// ユーザー指定した名前はもう他の部品に使用されうかの判断
        /// </summary>
        /// <param name="name">名前</param>
        /// <param name="xml">編集対象のXML情報</param>
        /// <param name="isMustUniqueName">ユニークチェック必要かの判断</param>
        /// <returns></returns>
        public bool IsExistSameName(string name, XMLCommonProfile xml, bool isMustUniqueName = false)
        {
            // Grouped profiles use the group rule, under which same-type siblings on the same page
            // may share the name; isMustUniqueName forces the stricter any-page rule for them too.
            if (xml.IsEnableGroup && !isMustUniqueName)
            {
                return this.IsExistSameGroup(name, xml);
            }
            else
            {
                return this.IsExistSameNameAtAllPage(name, xml);
            }
        }

        /// <summary>
        /// ユーザー指定した名前はもう全部のページの部品に使用されているかの判断
        /// </summary>
        /// <param name="name">名前</param>
        /// <param name="xml">編集対象のXML情報</param>
        /// <returns>使用されているか否か</returns>
        private bool IsExistSameNameAtAllPage(string name, XMLCommonProfile xml)
        {
            // True when any other profile on any page already uses the name.
            if (GetExistSameNameAtAllPage(name, xml) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ユーザー指定した名前はもう全部のページの部品に使用されているかの判断
        /// </summary>
        /// <param name="name">名前</param>
        /// <param name="xml">編集対象のXML情報</param>
        /// <returns>使用されているか否か</returns>
        private XMLCommonProfile GetExistSameNameAtAllPage(string name, XMLCommonProfile xml)
        {
            // Pages are searched in PageInfos order and the first match is returned; xml itself is
            // excluded on every page.
            foreach (var info in this.PageInfos)
            {
                XMLCommonProfile result = this.GetExistSameNameAtTargetPage(info, name, xml);
                if (result != null)
                {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// ユーザー指定した名前はもうグループに使用されているかの判断
        /// </summary>
        /// <param name="name">名前</param>
        /// <param name="xml">編集対象のXML情報</param>
        /// <returns>使用されているか否か</returns>
        private bool IsExistSameGroup(string name, XMLCommonProfile xml)
        {
            foreach (var info in PageInfos)
            {
                // The page treated as the profile's own page is the current page, except for a
                // radio choice with an empty DisplayValue and a non-zero page, which uses its
                // stored page.
                int page = PDFFileManager.Instance.CurrentPage;
                if (xml is XMLRadioChoice && string.IsNullOrEmpty((xml as XMLRadioChoice).DisplayValue) && xml.Position.Page != 0)
                {
                    page = xml.Position.Page;
                }

                // On its own page, profiles of the same control type are ignored, since those are
                // the group's siblings; only a different-type profile with this name is a clash.
                if (info.Page == page)
                {
                    if (this.GetExistSameNameAtTargetPage(info, name, xml, true) == null)
                    {
                        continue;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // On any other page, any profile with the name counts as a clash, so a group
                    // cannot span pages.
                    if (this.GetExistSameNameAtTargetPage(info, name, xml) != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 指定したページに指定名前を使用するXMLが存在しているかの判断
        /// </summary>
        /// <param name="pageInfo">指定ページ</param>
        /// <param name="name">名前</param>
        /// <param name="xml">編集対象のXML情報</param>
        /// <param name="isSkipSameControlType">同じ部品種類はスキップかどうか</param>
        /// <returns></returns>
        private XMLCommonProfile GetExistSameNameAtTargetPage(InputFormPageInfo pageInfo, string name, XMLCommonProfile xml, bool isSkipSameControlType = false)
        {
            // Walks the page's displayed profiles in order and returns the first one, other than
            // xml, whose name matches; with isSkipSameControlType set, profiles whose
            // AddControlType equals xml's are passed over.
            foreach (var pro in pageInfo.XMLProfilesInDisplay)
            {
                if (!pro.Equals(xml))
                {
                    if (!isSkipSameControlType || pro.AddControlType != xml.AddControlType)
                    {
                        if (pro.DisplayFieldName.Equals(name))
                        {
                            return pro;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// ユーザー指定した親データ名がもう存在しているかの判断
        /// </summary>
        /// <param name="name">名前</param>
        /// <returns>重複しているかどうか</returns>
        public bool IsRadioParentDuplicate(string name)
        {
            // Checks every displayed profile on every page, with no exclusion, so a profile that
            // already carries the name makes this true even if it is the one being edited.
            foreach (var info in PageInfos)
            {
                foreach (var pro in info.XMLProfilesInDisplay)
                {
                    if (pro.DisplayFieldName.Equals(name))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// XML情報をシリアライズ（保存）する処理
        /// </summary>
        /// <param name="savePath">保存するフォルダのパス</param>
        public bool Serialize(string savePath)
        {
            // Builds a separate page collection of copies, so that marking fields for output and
            // correcting them for serialization leaves the live profiles shown on screen
            // unchanged.
            ObservableCollection<InputFormPageInfo> pageInfos = new ObservableCollection<InputFormPageInfo>();
            // A full save does not use the subset update list, so SaveXml takes its updated pages
            // from these copies.
            IsSubSetFromCommandLine = false;
            foreach (var pageInfo in this.PageInfos)
            {
                foreach (var profile in pageInfo.XMLALLProfiles)
                {
                    // ChangeAllSpecified(true) marks every field of the copy for output, so a full
                    // save writes complete profiles.
                    XMLCommonProfile copyProfile = CopyUtils.DeepCopy<XMLCommonProfile>(profile);
                    copyProfile.ChangeAllSpecified(true);
                    copyProfile.CorrectionXMLSerialize();
                    GetPageInfo(pageInfos, pageInfo.Page).AddXML(copyProfile, null);
                }
            }

            // IsXMLCreate false makes AddUpdatedPagesToList keep only pages where a profile is new
            // or its tab position moved since loading.
            CommonDataManager.Instance.IsXMLCreate = false;
            return SaveXml(pageInfos, savePath);
        }

        /// <summary>
        /// XML情報の部分更新
        /// </summary>
        /// <param name="savePath">保存するフォルダのパス</param>
        public CommonConstStatusCode.SaveXMLSubSetResult SerializeSubSet(string savePath)
        {
            // Partial save: each profile is validated, then its copy is trimmed so mainly changed
            // data is written; a validation failure returns that code and leaves the file
            // unwritten.
            ObservableCollection<InputFormPageInfo> pageInfos = new ObservableCollection<InputFormPageInfo>();
            // The update list is rebuilt on every call, because SaveXml may use it for tab order
            // instead of the saved list.
            UpdatePageInfosWhileSubSetFromCommandLine = new ObservableCollection<InputFormPageInfo>();
            IsSubSetFromCommandLine = false;
            foreach (var pageInfo in this.PageInfos)
            {
                foreach (var profile in pageInfo.XMLALLProfiles)
                {
                    // The first profile that fails validation stops the whole save immediately and
                    // its result code is returned.
                    CommonConstStatusCode.SaveXMLSubSetResult ResultMain = ValidityCheckMain(profile);
                    if (ResultMain != (CommonConstStatusCode.SaveXMLSubSetResult.Success))
                    {
                        return ResultMain;
                    }

                    XMLCommonProfile copyTargetProfile = CopyUtils.DeepCopy<XMLCommonProfile>(profile);
                    // Name, position and page are written for every copy, so the reader can match
                    // each saved fragment to its field.
                    copyTargetProfile.FieldNameSpecified = true;
                    copyTargetProfile.PositionSpecified = true;
                    copyTargetProfile.Position.PageSpecified = true;
                    // If any one of the four coordinates is marked, all four are marked, so a
                    // position is written as a complete rectangle; for example, a moved field
                    // whose X alone changed still writes X, Y, width and height.
                    if (copyTargetProfile.Position.PointSXSpecified ||
                        copyTargetProfile.Position.PointSYSpecified ||
                        copyTargetProfile.Position.WidthSpecified ||
                        copyTargetProfile.Position.HeightSpecified)
                    {
                        copyTargetProfile.Position.PointSXSpecified = true;
                        copyTargetProfile.Position.PointSYSpecified = true;
                        copyTargetProfile.Position.WidthSpecified = true;
                        copyTargetProfile.Position.HeightSpecified = true;
                    }

                    // Deleted profiles get their delete markings so the output records the
                    // removal.
                    if (copyTargetProfile.IsDelete)
                    {
                        copyTargetProfile.SetAllSpecifiedDelete();
                    }

                    XMLCommonProfile copyUpdateProfile = null;
                    // For a group, copyUpdateProfile keeps every child for tab-order use, while
                    // copyTargetProfile drops the children whose IsEnabledViewer is false. Tab
                    // order is then taken from the fuller update list.
                    if (copyTargetProfile.IsEnableGroup)
                    {
                        IsSubSetFromCommandLine = true;
                        copyUpdateProfile = CopyUtils.DeepCopy<XMLCommonProfile>(copyTargetProfile);
                        RemoveNonUpdateChildren(copyTargetProfile);
                    }
                    else
                    {
                        copyUpdateProfile = copyTargetProfile;
                    }

                    //今後グループ化するのは考慮しない
                    InputFormPageInfo UpdateInfo = GetPageInfo(UpdatePageInfosWhileSubSetFromCommandLine, pageInfo.Page);
                    // Profiles whose IsEnabledViewer is true go into both the saved list and the
                    // update list; the others go only into the update list and also switch
                    // tab-order output to the update list.
                    if (profile.IsEnabledViewer())
                    {
                        GetPageInfo(pageInfos, pageInfo.Page).AddXML(copyTargetProfile, null);
                        UpdateInfo.AddXML(copyUpdateProfile, null);
                    }
                    else
                    {
                        UpdateInfo.AddXML(copyUpdateProfile, null);
                        IsSubSetFromCommandLine = true;
                    }
                }
            }

            // IsXMLCreate true makes every page in the chosen list count as updated, so tab order
            // is written for all of them.
            CommonDataManager.Instance.IsXMLCreate = true;
            if (!SaveXml(pageInfos, savePath))
            {
                return CommonConstStatusCode.SaveXMLSubSetResult.OtherError;
            }

            return CommonConstStatusCode.SaveXMLSubSetResult.Success;
        }

        /// <summary>
        /// XML情報に対して、部分更新の各種条件チェックを行う処理
        /// </summary>
        /// <param name="Profile">チェック対象のXML情報</param>
        private CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult ValidityCheckMain(
            CYBETO.FormDesigner.Model.InputFormProfiles.XMLCommonProfile Profile)
        {
            // Box profiles get the choice check and radio button parents get the selection check;
            // the two conditions exclude each other, so at most one check applies and any other
            // type passes.
            CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult Result =
                CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.Success;

            if (Profile.Type ==
                Common.Const.CommonConstXML.ProfileType.Box)
            {
                Result = ValidityChoiceField(Profile);
            }

            if (Profile.Type ==
                Common.Const.CommonConstXML.ProfileType.Button
                && Profile.SubType ==
                Common.Const.CommonConstXML.SubType.Radio)
            {
                Result = ValidityCheckRadioBuuton(
                    (CYBETO.FormDesigner.Model.InputFormProfiles.XMLRadioButtonProfile)Profile);
            }

            return Result;
        }

        /// <summary>
        /// コンボボックスとリストボックスの選択肢入力チェック
        /// </summary>
        /// <param name="Choice">コンボボックスとリストボックスのXML</param>
        private CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult ValidityChoiceField(
            CYBETO.FormDesigner.Model.InputFormProfiles.XMLCommonProfile Choice)
        {
            // Deleted boxes pass without checking. SubType ListBox is read as a list box, and
            // every other Box subtype is read as a combo box.
            int ChoiceCount = 0;
            if (Choice.IsDelete)
            {
                return CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.Success;
            }

            if (Choice.SubType == CYBETO.FormDesigner.Common.Const.CommonConstXML.SubType.ListBox)
            {
                ChoiceCount = ((CYBETO.FormDesigner.Model.InputFormProfiles.XMLListBoxProfile)Choice).ListBoxChoices.BoxChoiceList.Count;
            }
            else
            {
                ChoiceCount = ((CYBETO.FormDesigner.Model.InputFormProfiles.XMLComboBoxProfile)Choice).ComboChoices.ComboChoiceList.Count;
            }

            // A box with zero choices fails; for example, a newly placed combo box whose list was
            // never filled returns ListChoicesNotRegisteredError.
            if (ChoiceCount == 0)
            {
                return CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.ListChoicesNotRegisteredError;
            }

            return CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.Success;
        }

        /// <summary>
        /// ラジオボタンの選択状態チェック
        /// </summary>
        /// <param name="Radio">ラジオボタンXML</param>
        private CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult
            ValidityCheckRadioBuuton(CYBETO.FormDesigner.Model.InputFormProfiles.XMLRadioButtonProfile Radio)
        {
            // Only groups with IsNoToggleToOff need a selected choice, and only when newly added;
            // for example, a new group of three choices with none selected returns
            // RadioChoicesNotSelectedError.
            if (Radio.RadioItemAttr.IsNoToggleToOff == true)
            {
                if (!Radio.IsAddNew)
                {
                    return CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.Success;
                }
                else
                {
                    for (int i = 0; i < Radio.RadioChoices.RadioChoiceList.Count; i++)
                    {
                        if (Radio.RadioChoices.RadioChoiceList[i].IsSelected)
                        {
                            return CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.Success;
                        }
                    }

                    return CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.RadioChoicesNotSelectedError;
                }
            }

            return CYBETO.FormDesigner.Common.Const.CommonConstStatusCode.SaveXMLSubSetResult.Success;
        }

        /// <summary>
        /// 変更されていないグループの子部品を削除する
        /// </summary>
        /// <param name="parent">親のXML情報</param>
        private void RemoveNonUpdateChildren(XMLCommonProfile parent)
        {
            // Null or ungrouped profiles are left as they are.
            if (parent == null || parent.IsEnableGroup == false)
            {
                return;
            }

            // Runs from the last index down, so removing a child does not shift the children still
            // to be visited; with three children the order is 2, 1, 0.
            for (int childIndex = parent.GetControlNum() - 1; childIndex >= 0; childIndex--)
            {
                XMLCommonProfile child = XMLProfilesHelper.GetGroupChildProfile(parent, childIndex);
                // Children whose IsEnabledViewer is false are removed from the copy's group, so
                // only the remaining children are written.
                if (!child.IsEnabledViewer())
                {
                    XMLProfilesHelper.RemoveGroupChildProfile(child, parent, true);
                }
            }
        }

        /// <summary>
        /// XML情報の保存本体
        /// </summary>
        /// <param name="pageInfos">保存対象情報</param>
        /// <param name="savePath">保存するフォルダのパス</param>
        private bool SaveXml(ObservableCollection<InputFormPageInfo> pageInfos, string savePath)
        {
            // An empty list returns false and leaves the file untouched.
            if (pageInfos.Count <= 0)
            {
                return false;
            }

            // The document is built in memory through an XPathNavigator writer, and the file is
            // opened only after serialization has finished; an exception before then leaves the
            // file as it was and returns false.
            XmlDocument doc = new XmlDocument();
            XPathNavigator nav = doc.CreateNavigator();
            try
            {
                using (XmlWriter xmlWriter = nav.AppendChild())
                {
                    // Root element sv:InputFormInfo, in the profile namespace; each profile is
                    // written inside it.
                    xmlWriter.WriteStartElement("sv", "InputFormInfo", CommonConstXML.NamespaceURI);

                    // Passing these namespaces makes XmlSerializer use the sv prefix for each
                    // profile instead of adding its default xsi and xsd declarations.
                    XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                    namespaces.Add("sv", CommonConstXML.NamespaceURI);

                    foreach (InputFormPageInfo pageInfo in pageInfos)
                    {
                        // Field names come from the live page in this.PageInfos, not from the
                        // copies, and are used to strip references to fields that no longer exist.
                        var fieldNames = this.GetFields(pageInfo.Page);
                        foreach (var xml in pageInfo.XMLALLProfiles)
                        {
                            // The radio parent's DefaultValue follows the selected choices; if
                            // several are selected the last one wins, and if none is selected the
                            // old value stays.
                            if (xml is XMLRadioButtonProfile)
                            {
                                XMLRadioButtonProfile radio = xml as XMLRadioButtonProfile;

                                foreach (var radioChoice in radio.RadioChoices.RadioChoiceList)
                                {
                                    if (radioChoice.IsSelected)
                                    {
                                        radio.RadioItemAttr.DefaultValue = radioChoice.DisplayValue;
                                    }
                                }
                            }

                            // New check boxes drop NewValue from the output.
                            if (xml is XMLCheckBoxProfile)
                            {
                                this.CheckBoxNewValueDisplay(xml);
                            }

                            // In save-all-as-new mode, deleted profiles are left out of the file
                            // entirely and the rest are flagged as newly added.
                            if (CommonDataManager.Instance.IsSaveAllAsNew)
                            {
                                if (xml.IsDelete)
                                {
                                    continue;
                                }
                                else
                                {
                                    this.SaveAllAsNew(xml);
                                }
                            }

                            // A NewFieldName equal to the current FieldName is not written.
                            if (xml.FieldName.Equals(xml.NewFieldName))
                            {
                                xml.NewFieldNameSpecified = false;
                            }

                            XMLProfilesHelper.RemoveFieldsNotExistValue(fieldNames, xml);

                            // A serializer for the runtime type is used so that derived profile
                            // types write their own members.
                            xml.SaveXmlBefore();
                            XmlSerializer xs = new XmlSerializer(xml.GetType());
                            xs.Serialize(xmlWriter, xml, namespaces);
                        }
                    }

                    // After a subset save with groups or with profiles whose IsEnabledViewer is
                    // false, updated pages come from the update list, otherwise from the saved
                    // list.
                    if (IsSubSetFromCommandLine)
                    {
                        AddUpdatedPagesToList(UpdatePageInfosWhileSubSetFromCommandLine);
                    }
                    else
                    {
                        AddUpdatedPagesToList(pageInfos);
                    }

                    // Tab orders are written only when at least one page qualifies as updated.
                    if (UpdatedPDFPages.Count > 0)
                    {
                        if (IsSubSetFromCommandLine)
                        {
                            // CreateTabOrderXML sorts the same list that SaveXMLData then writes,
                            // so the order matters; the tab elements follow all profiles inside
                            // the root.
                            CreateTabOrderXML(UpdatePageInfosWhileSubSetFromCommandLine);
                            this.SaveXMLData(UpdatePageInfosWhileSubSetFromCommandLine, xmlWriter);
                        }
                        else
                        {
                            CreateTabOrderXML(pageInfos);
                            this.SaveXMLData(pageInfos, xmlWriter);
                        }
                    }
                }

                // The file is overwritten rather than appended to, and written as UTF-8.
                using (var sr = new StreamWriter(savePath, false, Encoding.UTF8))
                {
                    doc.Save(sr);
                }
            }
            catch (Exception e)
            {
                // Failures are reported only on the console; callers see only the false result.
                Console.WriteLine("Error is-->" + e.Message);
                return false;
            }

            return true;
        }

        // チェックコントロールのValue NewValue同じ修正
        private void CheckBoxNewValueDisplay(XMLCommonProfile profile)
        {
            // For newly added check boxes NewValue is not written; existing ones keep their
            // NewValue flag.
            XMLCheckBoxProfile checkBox = profile as XMLCheckBoxProfile;
            if (checkBox.IsAddNew)
            {
                checkBox.CheckBoxItemAttr.CheckBoxButton.NewValueSpecified = false;
            }
        }

        private void SaveXMLData(ObservableCollection<InputFormPageInfo> pageInfos, XmlWriter xmlWriter)
        {
            // Nothing is written when no page has a tab profile; an empty list also returns here,
            // since zero matches equals a count of zero.
            if (pageInfos.Where(i => i.XMLTabProfile.Count == 0).Count() == pageInfos.Count)
            {
                return;
            }

            // The svt:TabOrders element is not ended here; it is closed together with the root
            // when SaveXml disposes the writer.
            xmlWriter.WriteStartElement("svt", "TabOrders", CommonConstXML.TabOrderNamespaceURI);
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("svt", CommonConstXML.TabOrderNamespaceURI);
            // Pages are written in ascending page order, whatever order the list holds.
            foreach (InputFormPageInfo pageInfo in pageInfos.OrderBy(i => i.Page))
            {
                List<string> fieldNames = this.GetFields(pageInfo.Page);
                foreach (var xmlTabOrderProfile in pageInfo.XMLTabProfile)
                {
                    // Only tab profiles for pages in UpdatedPDFPages are written, so unchanged
                    // pages keep no tab order in a partial save.
                    if (UpdatedPDFPages != null && UpdatedPDFPages.Count > 0 && UpdatedPDFPages.Contains(xmlTabOrderProfile.Page))
                    {
                        XmlSerializer xs = new XmlSerializer(xmlTabOrderProfile.GetType());
                        xs.Serialize(xmlWriter, xmlTabOrderProfile, namespaces);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces UpdatedPDFPages on each call. When the file is being created, every listed page
        /// counts; otherwise a page counts when at least one of its profiles is new or has moved,
        /// and each page is added once.
        /// </summary>
        private void AddUpdatedPagesToList(ObservableCollection<InputFormPageInfo> pageInfos)
        {
            if (CommonDataManager.Instance.IsXMLCreate)
            {
                UpdatedPDFPages = new List<int>();
                foreach (InputFormPageInfo pageInfo in pageInfos)
                {
                    UpdatedPDFPages.Add(pageInfo.Page);
                }
            }
            else
            {
                UpdatedPDFPages = new List<int>();
                foreach (InputFormPageInfo pageInfo in pageInfos)
                {
                    foreach (var profile in pageInfo.XMLALLProfiles)
                    {
                        if (this.IsControlTreePosChanged(profile) && !UpdatedPDFPages.Contains(pageInfo.Page))
                        {
                            UpdatedPDFPages.Add(pageInfo.Page);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the current tab positions with those recorded at load time: for a radio parent,
        /// each choice's child and tree positions first, then the new flag, then the profile's own
        /// position.
        /// </summary>
        private bool IsControlTreePosChanged(XMLCommonProfile profile)
        {
            if (profile is XMLRadioButtonProfile)
            {
                foreach (var radioChild in ((XMLRadioButtonProfile)profile).RadioChoices.RadioChoiceList)
                {
                    if (radioChild.TabOrderAfterXmlReadRadioChild != radioChild.ControlTreePositionRadioChild || radioChild.TabOrderAfterXmlRead != radioChild.ControlTreePos)
                    {
                        return true;
                    }
                }
            }

            if (profile.IsAddNew)
            {
                return true;
            }

            // For example, a field read with ControlTreePos 4 has TabOrderAfterXmlRead 4; once it
            // is moved to 2 the values differ and its page counts as updated.
            if (profile.TabOrderAfterXmlRead != profile.ControlTreePos)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// XMLの全データを全て追加XMLとして登録
        /// </summary>
        /// <param name="profile">XML情報</param>
        private void SaveAllAsNew(XMLCommonProfile profile)
        {
            // Flags every choice and the profile itself as added and marks those flags for output,
            // so the reader treats the whole form as new.
            if (profile is XMLRadioButtonProfile)
            {
                XMLRadioButtonProfile radio = profile as XMLRadioButtonProfile;
                if (radio.RadioChoices.RadioChoiceList.Count > 0)
                {
                    foreach (var child in radio.RadioChoices.RadioChoiceList)
                    {
                        child.IsAddNewSpecified = true;
                        child.IsAddNew = true;
                    }
                }
            }

            profile.IsAddNewSpecified = true;
            profile.IsAddNew = true;
        }

        private void CreateTabOrderXML(ObservableCollection<InputFormPageInfo> pageInfos)
        {
            // Sorting comes first, so the tab entries below follow ControlTreePos order.
            SortXMLAccordingToTabOrder(pageInfos);
            foreach (InputFormPageInfo pageInfo in pageInfos)
            {
                // One tab profile is built per page and appended to that page's XMLTabProfile
                // list.
                XMLTabOrderProfile xmlTabProfile = new XMLTabOrderProfile();
                foreach (XMLCommonProfile profile in pageInfo.XMLALLProfiles)
                {
                    // Deleted profiles get no tab entry.
                    if (!profile.IsDelete)
                    {
                        XMLTabOrder tabOrder = new XMLTabOrder();
                        // A radio entry holds one value list with the non-deleted choice values in
                        // the choices' sorted order.
                        if (profile is XMLRadioButtonProfile)
                        {
                            tabOrder.xmlTabOrderListValuesList = new ObservableCollection<XMLRadioValue>();
                            XMLRadioValue TabOrderValue = new XMLRadioValue();
                            XMLRadioButtonProfile radioProfile = profile as XMLRadioButtonProfile;
                            foreach (XMLRadioChoice radioChoice in radioProfile.RadioChoices.RadioChoiceList)
                            {
                                if (!radioChoice.IsDelete && !radioProfile.IsDelete)
                                {
                                    TabOrderValue.xmlTabOrderListValueList.Add(radioChoice.DisplayValue);
                                }
                            }

                            tabOrder.xmlTabOrderListValuesList.Add(TabOrderValue);
                        }

                        // Page is set only for non-deleted profiles; the check on 0 below relies
                        // on Page staying 0 until then, which keeps pages without such a profile
                        // out of XMLTabProfile.
                        xmlTabProfile.Page = pageInfo.Page;
                        // A tab entry uses NewFieldName when one is set, otherwise the display
                        // name.
                        tabOrder.TabFieldName = (profile.NewFieldName == string.Empty) ? profile.DisplayFieldName : profile.NewFieldName;
                        xmlTabProfile.xmlTabOrderList.Add(tabOrder);
                    }
                }

                if (xmlTabProfile.Page != 0)
                {
                    pageInfo.XMLTabProfile.Add(xmlTabProfile);
                }
            }
        }

        private void SortXMLAccordingToTabOrder(ObservableCollection<InputFormPageInfo> pageInfos)
        {
            // Each radio parent takes the position of its first choice in the current order,
            // before the choices themselves are sorted; this requires at least one choice.
            foreach (var page in pageInfos)
            {
                foreach (var profile in page.XMLALLProfiles)
                {
                    if (profile is XMLRadioButtonProfile)
                    {
                        XMLRadioButtonProfile radioParentProfile = (XMLRadioButtonProfile)profile;
                        radioParentProfile.ControlTreePos = radioParentProfile.RadioChoices.RadioChoiceList[0].ControlTreePos;
                        // The choice list is replaced with a copy sorted by
                        // ControlTreePositionRadioChild.
                        radioParentProfile.RadioChoices.RadioChoiceList = new ObservableCollection<XMLRadioChoice>(radioParentProfile.RadioChoices.RadioChoiceList.OrderBy(i => i.ControlTreePositionRadioChild));
                    }
                }

                // OrderBy is stable, so profiles with equal ControlTreePos keep their previous
                // order; the page's list is replaced with a new read-only wrapper.
                ObservableCollection<XMLCommonProfile> sortedXMLProflies = new ObservableCollection<XMLCommonProfile>(page.XMLALLProfiles.OrderBy(i => i.ControlTreePos));
                page.XMLALLProfiles = new ReadOnlyObservableCollection<XMLCommonProfile>(sortedXMLProflies);
            }
        }

        /// <summary>
        /// Collects FieldName, not DisplayFieldName, for each displayed profile on the live page;
        /// GetPageInfo adds an empty entry when the page is absent.
        /// </summary>
        private List<string> GetFields(int page)
        {
            var fieldNames = new List<string>();
            var subPageInfo = GetPageInfo(this.PageInfos, page);
            if (subPageInfo == null)
            {
                return fieldNames;
            }

            foreach (var profile in subPageInfo.XMLProfilesInDisplay)
            {
                fieldNames.Add(profile.FieldName);
            }

            return fieldNames;
        }

        /// <summary>
        /// XML情報のデシリアライズ（読込）する処理
        /// </summary>
        /// <param name="loadPath">適用元の入力様式パス</param>
        public ObservableCollection<InputFormPageInfo> Deserialize(string loadPath)
        {
            // With XmlResolver null the document does not fetch external resources while loading.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            ObservableCollection<InputFormPageInfo> loadPageInfos = new ObservableCollection<InputFormPageInfo>();
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(doc.NameTable);
            xmlNamespaceManager.AddNamespace("sv", CommonConstXML.NamespaceURI);
            try
            {
                using (StreamReader sr = new StreamReader(loadPath))
                {
                    doc.Load(sr);
                    XmlSchema schema = null;
                    // Both schemas come from embedded resources. ValidationCallBack throws on
                    // errors, so a file that fails validation ends in the catch block and null is
                    // returned.
                    using (StringReader sReader = new StringReader(Resources.ProfileSchema))
                    {
                        schema = XmlSchema.Read(XmlReader.Create(sReader), new ValidationEventHandler(ValidationCallBack));
                    }

                    XmlSchema tabOrderSchema = null;
                    using (StringReader sReader = new StringReader(Resources.TabOrderSchema))
                    {
                        tabOrderSchema = XmlSchema.Read(XmlReader.Create(sReader), new ValidationEventHandler(ValidationCallBack));
                    }

                    doc.Schemas.Add(schema);
                    doc.Schemas.Add(tabOrderSchema);
                    doc.Validate(new ValidationEventHandler(ValidationCallBack));
                    XmlElement root = doc.DocumentElement;

                    // InputForm elements are found in the profile namespace and TabOrders elements
                    // in the tab-order namespace.
                    XmlNodeList inputForms = root.GetElementsByTagName("InputForm", CommonConstXML.NamespaceURI);
                    XmlNodeList tabOrders = root.GetElementsByTagName("TabOrders", CommonConstXML.TabOrderNamespaceURI);
                    // Per-load state is reset so counts and pending choice orders from an earlier
                    // load do not carry over.
                    ReadControlCountList.Clear();
                    sortedXMLChoicesList = null;
                    // With tab orders present, loading follows them, and a false result aborts the
                    // load with null; otherwise profiles load in document order.
                    if (tabOrders.Count > 0)
                    {
                        foreach (XmlNode tabOrder in tabOrders)
                        {
                            if (!this.DeserializeAccordingToTabOrder(tabOrder, inputForms, doc, loadPageInfos))
                            {
                                return null;
                            }
                        }
                    }
                    else
                    {
                        foreach (XmlNode inputForm in inputForms)
                        {
                            this.LoadNode2PageInfo(loadPageInfos, inputForm, xmlNamespaceManager);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error is-->" + e.Message);
                return null;
            }

            return loadPageInfos;
        }

        /// <summary>
        /// Passes a reordered choice list from DeserializeRadioChoices to AddXMLRadioControl for
        /// the next radio profile loaded, and is cleared once used.
        /// </summary>
        private ObservableCollection<XMLRadioChoice> sortedXMLChoicesList { get; set; }

        /// <summary>
        /// Loads, first in document order, every profile whose page has no TabOrder entry, then
        /// loads the fields named by the tab entries in tab order.
        /// </summary>
        public bool DeserializeAccordingToTabOrder(XmlNode tabOrders, XmlNodeList inputForms, XmlDocument document, ObservableCollection<InputFormPageInfo> loadPageInfos)
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(document.NameTable);
            xmlNamespaceManager.AddNamespace("sv", CommonConstXML.NamespaceURI);

            foreach (XmlNode inputForm in inputForms)
            {
                XMLCommonProfile xmlCommonProfile = this.GetInputFormXML(inputForm, xmlNamespaceManager);
                // Attributes[0] of a tab page element holds its page number, compared as text; for
                // example, "3" matches a profile on page 3.
                if (tabOrders.Cast<XmlNode>().Where(i => (i.Attributes[0].Value).Equals(xmlCommonProfile.Position.Page.ToString())).ToList().Count == 0)
                {
                    this.LoadNode2PageInfo(loadPageInfos, inputForm, xmlNamespaceManager);
                }
            }

            foreach (XmlNode tabOrder in tabOrders)
            {
                XmlNodeList tabOrderFields = tabOrder.ChildNodes;
                // int.Parse throws on a non-numeric page attribute, which Deserialize catches,
                // returning null.
                int page = int.Parse(tabOrder.Attributes[0].Value);
                // GetElementsByTagName with one argument matches the qualified name, so only
                // FieldName elements written with the literal sv prefix are found.
                XmlNodeList fieldNames = document.GetElementsByTagName("sv:FieldName");
                foreach (XmlNode tabOrderField in tabOrderFields)
                {
                    string tabOrderfieldName = tabOrderField.Attributes[0].Value;
                    // The same name twice within one page's tab list aborts the load; for example,
                    // two entries named A make Deserialize return null.
                    if (tabOrderFields.Cast<XmlNode>().Where(i => i.Attributes["Name"].Value.Equals(tabOrderfieldName)).Count() > 1)
                    {
                        return false;
                    }

                    // Takes the first FieldName anywhere in the document whose text equals the tab
                    // entry; its parent element is the whole profile.
                    var matchFields = fieldNames.Cast<XmlNode>().Where(i => i.InnerText.Equals(tabOrderfieldName)).ToList();
                    if (matchFields.Count != 0)
                    {
                        XmlNode fieldNode = matchFields[0].ParentNode;
                        XMLCommonProfile xmlCommonProfile = this.GetInputFormXML(fieldNode, xmlNamespaceManager);
                        // Choice order is applied only when the profile's page and FieldName both
                        // match and the tab entry lists values.
                        if ((xmlCommonProfile.Position.Page == page) && xmlCommonProfile.FieldName.Equals(tabOrderfieldName)
                            && xmlCommonProfile is XMLRadioButtonProfile && tabOrderField.ChildNodes.Count > 0)
                        {
                            XMLRadioButtonProfile radioProfile = xmlCommonProfile as XMLRadioButtonProfile;
                            this.DeserializeRadioChoices(tabOrderField, radioProfile);
                        }

                        // The field is loaded even when its page differs from the tab page; the
                        // pending choice order is cleared afterwards so it cannot reach a later
                        // radio profile.
                        this.LoadNode2PageInfo(loadPageInfos, fieldNode, xmlNamespaceManager);
                        sortedXMLChoicesList = null;
                    }
                }
            }

            return true;
        }

        public void DeserializeRadioChoices(XmlNode tabOrderfield, XMLRadioButtonProfile radioProfile)
        {
            // Reads the value list under the tab entry's first child and orders choices by it; a
            // value matching no choice throws, and choices that are not named are left out of the
            // new list.
            sortedXMLChoicesList = new ObservableCollection<XMLRadioChoice>();
            foreach (XmlNode choiceValue in tabOrderfield.ChildNodes[0].ChildNodes)
            {
                string tabOrderChoiceValue = choiceValue.InnerText;
                XMLRadioChoice radioChoice = radioProfile.RadioChoices.RadioChoiceList.OfType<XMLRadioChoice>().Where(i => i.DisplayValue.Equals(tabOrderChoiceValue)).ToList()[0];
                sortedXMLChoicesList.Add(radioChoice);
            }
        }

        public XMLCommonProfile GetInputFormXML(XmlNode node, XmlNamespaceManager xmlNamespaceManager)
        {
            // The Type and SubType element texts pick the concrete profile class; both elements
            // must be present, and the result is not added to any page.
            XmlNode Type = node.SelectSingleNode("sv:Type", xmlNamespaceManager);
            XmlNode SubType = node.SelectSingleNode("sv:SubType", xmlNamespaceManager);
            XMLCommonProfile xml;
            Type profileType = XMLProfilesHelper.GetProfileType(Type.FirstChild.Value, SubType.FirstChild.Value);
            using (XmlReader reader = new XmlNodeReader(node))
            {
                XmlSerializer xs = new XmlSerializer(profileType);
                xml = (XMLCommonProfile)xs.Deserialize(reader);
            }

            return xml;
        }

        private static void ValidationCallBack(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            // Warnings are ignored; errors throw, which stops schema reading or document
            // validation.
            if (e.Severity == System.Xml.Schema.XmlSeverityType.Error)
            {
                Console.WriteLine("Error: {0}", e.Message);
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// 読込した入力様式のXMLリスト情報に従って処理を行う
        /// </summary>
        /// <param name="pageInfos">XMLリスト情報</param>
        /// <param name="isAllDataUpdated">属性すべて切り替えかどうかのフラグ</param>
        public bool ReflectPageInfosWithCreateControl(
            ObservableCollection<InputFormPageInfo> pageInfos,
            bool isAllDataUpdated)
        {
            // Empty input returns false and leaves the current state as it is.
            if (pageInfos.Count <= 0)
            {
                return false;
            }

            // Current data is cleared before the new data is created, and the remove handlers are
            // told with HowToRemove.All.
            ClearXMLAllInfo();

            foreach (InputFormPageInfo pageInfo in pageInfos)
            {
                foreach (var info in pageInfo.XMLProfilesInDisplay)
                {
                    CreateControlFromXml(info, isAllDataUpdated);
                }
            }

            // False when nothing was added, for example when every profile was skipped over a name
            // clash.
            if (PageInfos.Count <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 保持しているXML情報を全削除
        /// </summary>
        public void ClearXMLAllInfo()
        {
            // Handlers receive null for both control and profile in this mode.
            PageInfos.Clear();
            foreach (var evenHandler in this.RemoveXMLEventHandler)
            {
                evenHandler(null, null, HowToRemove.All);
            }
        }

        /// <summary>
        /// 読込したXML情報に従って表示部品を生成
        /// </summary>
        /// <param name="xml">XML情報</param>
        /// <param name="isAllDataUpdated">属性すべて切り替えかどうかのフラグ</param>
        private void CreateControlFromXml(XMLCommonProfile xml, bool isAllDataUpdated)
        {
            if (xml == null)
            {
                return;
            }

            if (!xml.IsEnableGroup)
            {
                // The new control is bound to the profile through DataContext.
                FrameworkElement newControl = XMLControlsHelper.CreateControl(xml.AddControlType).ContentControl(true);
                newControl.DataContext = xml;

                // The required mark is applied before the non-fill mark, so a field that is both
                // keeps the required color with the alpha set in BackgroundWithIsFill.
                if (xml.IsRequired)
                {
                    FillWithIsRequired(newControl);
                }

                if (!xml.BackGround.IsFill)
                {
                    BackgroundWithIsFill(newControl);
                }

                // Ungrouped profiles whose name is already in use are dropped rather than renamed;
                // the check uses the InputFormInfo held by CommonDataManager.
                if (CommonDataManager.Instance.InputFormInfo.IsExistSameName(xml.DisplayFieldName, xml))
                {
                    return;
                }

                // isNewXML false keeps the loaded page while still running the checks and the add
                // handlers.
                this.Add(newControl, xml, false);
                // The load-time position is recorded so IsControlTreePosChanged can later tell
                // whether the field moved.
                xml.TabOrderAfterXmlRead = xml.ControlTreePos;
                if (xml is XMLCheckBoxProfile)
                {
                    // A loaded check box takes NewValue as its current Value.
                    XMLCheckBoxProfile checkBoxProfile = xml as XMLCheckBoxProfile;
                    checkBoxProfile.CheckBoxItemAttr.CheckBoxButton.Value = checkBoxProfile.CheckBoxItemAttr.CheckBoxButton.NewValue;
                }
            }
            else
            {
                // A group is stored first as a parent without a control, then one control is
                // created per child.
                int controlCount = xml.GetControlNum();
                XMLCommonProfile parent = xml;
                int page = xml.Position.Page;
                InputFormPageInfo currentInfo = this.GetPageInfo(this.PageInfos, page);

                currentInfo.AddXML(parent, null);
                
                for (int i = 0; i < controlCount; i++)
                {
                    FrameworkElement field = XMLControlsHelper.CreateControl(xml.AddControlType).ContentControl(true);
                    XMLCommonProfile child = XMLProfilesHelper.GetGroupChildProfile(parent, i);
                    // Children inherit the parent's name and page, so the group lookups find them
                    // together.
                    child.DisplayFieldName = parent.DisplayFieldName;
                    child.Position.Page = parent.Position.Page;

                    field.DataContext = child;

                    if (parent.IsRequired)
                    {
                        FillWithIsRequired(field);
                    }

                    if (!child.BackGround.IsFill)
                    {
                        BackgroundWithIsFill(field);
                    }

                    // GroupingProfile gets the parent by ref, and AddXML then registers the field
                    // under that parent.
                    GroupingProfile(currentInfo, child, ref parent);
                    currentInfo.AddXML(parent, field);
                    // The add handlers run directly here, since group children bypass AddToXml and
                    // so are not renamed or page-checked.
                    this.AddAfter(field, child);
                    (child as XMLRadioChoice).TabOrderAfterXmlReadRadioChild = (child as XMLRadioChoice).ControlTreePositionRadioChild;
                    // Load-time positions are recorded for the child, as for ungrouped fields, and
                    // the choice takes NewValue as its Value.
                    child.TabOrderAfterXmlRead = child.ControlTreePos;
                    (child as XMLRadioChoice).Value = (child as XMLRadioChoice).NewValue;
                }

                // Called once, after every child has been attached.
                parent.LoadedResetInfo(isAllDataUpdated);
            }
        }

        /// <summary>
        /// 必須項目として表示部品にマークする
        /// </summary>
        /// <param name="control">表示部品</param>
        private void FillWithIsRequired(FrameworkElement control)
        {
            // Viewbox controls are painted through their child Border, other controls directly;
            // the current alpha is kept and the color channels become 255, 153, 153.
            if (control is Viewbox)
            {
                Border receiverBorder = ((Viewbox)control).Child as Border;
                byte a = ((Color)receiverBorder.Background.GetValue(SolidColorBrush.ColorProperty)).A;
                receiverBorder.Background = new SolidColorBrush(Color.FromArgb(a, 255, 153, 153));
            }
            else
            {
                var receiver = control as Control;
                byte a = ((Color)receiver.Background.GetValue(SolidColorBrush.ColorProperty)).A;
                receiver.Background = new SolidColorBrush(Color.FromArgb(a, 255, 153, 153));
            }
        }

        /// <summary>
        /// 枠線なし項目として表示部品にマークする
        /// </summary>
        /// <param name="control">表示部品</param>
        private void BackgroundWithIsFill(FrameworkElement control)
        {
            // Keeps the color channels and sets alpha to 128 of 255; for example, opaque white
            // (255, 255, 255, 255) becomes (128, 255, 255, 255).
            if (control is Viewbox)
            {
                Border receiverBorder = ((Viewbox)control).Child as Border;
                Color c = (Color)receiverBorder.Background.GetValue(SolidColorBrush.ColorProperty);
                receiverBorder.Background
                    = new SolidColorBrush(Color.FromArgb(128, c.R, c.G, c.B));
            }
            else
            {
                Control receiver = control as Control;
                Color c = (Color)receiver.Background.GetValue(SolidColorBrush.ColorProperty);
                receiver.Background
                    = new SolidColorBrush(Color.FromArgb(128, c.R, c.G, c.B));
            }
        }

        private void LoadNode2PageInfo(ObservableCollection<InputFormPageInfo> pageInfos, XmlNode node, XmlNamespaceManager xmlNamespaceManager)
        {
            XmlNode Type = node.SelectSingleNode("sv:Type", xmlNamespaceManager);
            XmlNode SubType = node.SelectSingleNode("sv:SubType", xmlNamespaceManager);
            // Elements without Type or SubType are skipped.
            if (Type == null || SubType == null)
            {
                return;
            }

            try
            {
                // Exceptions during type lookup or deserialization are swallowed, so one bad
                // element is skipped while the rest of the load continues.
                Type profileType = XMLProfilesHelper.GetProfileType(Type.FirstChild.Value, SubType.FirstChild.Value);
                this.DeserializeNode2PageInfos(profileType, pageInfos, node);
            }
            catch (Exception)
            {        // 不正なXMLデータの場合は読込しない
            }
        }

        /// <summary>
        /// Xmlの情報に応じて対応するObjectを作り、保持中のページ情報に設定する
        /// </summary>
        /// <param name="type">データタイプ</param>
        /// <param name="pageInfos">保持中のページ情報</param>
        /// <param name="node">XMLデータ</param>
        private void DeserializeNode2PageInfos(Type type, ObservableCollection<InputFormPageInfo> pageInfos, XmlNode node)
        {
            using (XmlReader reader = new XmlNodeReader(node))
            {
                XmlSerializer xs = new XmlSerializer(type);
                XMLCommonProfile xml = (XMLCommonProfile)xs.Deserialize(reader);
                // A page already at MaxControlCountOnPage takes no more profiles, so this one is
                // dropped.
                int controlNum = GetCountReadControlCountList(xml.Position.Page);
                if (CommonConstants.MaxControlCountOnPage <= controlNum)
                {
                    return;
                }

                if (xml is XMLCheckBoxProfile)
                {
                    XMLCheckBoxProfile checkBox = xml as XMLCheckBoxProfile;
                    // Files without NewValue get it copied from Value.
                    if (!checkBox.CheckBoxItemAttr.CheckBoxButton.NewValueSpecified)
                    {
                        checkBox.CheckBoxItemAttr.CheckBoxButton.NewValue = checkBox.CheckBoxItemAttr.CheckBoxButton.Value;
                    }
                }

                // Correction runs before validation, and only profiles with IsReadSuccess go on to
                // be added.
                xml.LoadXmlAfterCorrection();
                xml.ValidationCheck();
                if (xml.IsReadSuccess)
                {
                    xml.CorrectionAfterValidationSuccess();
                    if (!xml.IsDelete)
                    {
                        // Radio groups are counted by their live children in AddXMLRadioControl;
                        // every other profile counts as one and is added only if the page stays
                        // within the cap.
                        if (xml is XMLRadioButtonProfile)
                        {
                            AddXMLRadioControl(xml, pageInfos);
                        }
                        else if (CountUpReadControlCountList(xml.Position.Page))
                        {
                            // For example, with a cap of 10 and 9 already read, the count becomes
                            // 10, which is not above the cap, so the profile is added.
                            GetPageInfo(pageInfos, xml.Position.Page).AddXML(xml, null);
                            xml.TabOrderAfterXmlRead = xml.ControlTreePos;
                        }
                    }

                    // Output flags are cleared after loading, and the displayed tab order is
                    // reset.
                    xml.ChangeAllSpecified(false);
                    CommonDataManager.Instance.DisplayTabOrder.Clear();
                }
            }
        }
        
        private void AddXMLRadioControl(XMLCommonProfile xml, ObservableCollection<InputFormPageInfo> pageInfos)
        {
            XMLRadioButtonProfile radio = xml as XMLRadioButtonProfile;

            // 配置場所に応じて順番変更による影響回避対応
            if (sortedXMLChoicesList != null)
            {
                radio.RadioChoices.RadioChoiceList = sortedXMLChoicesList;
                sortedXMLChoicesList = null;
            }

            // Deleted choices are not counted toward the page limit.
            int radioChildCount = radio.RadioChoices.RadioChoiceList.Count;
            foreach (var child in radio.RadioChoices.RadioChoiceList)
            {
                if (child.IsDelete)
                {
                    radioChildCount -= 1;
                }
            }

            // If every live choice would exceed the cap, liveCount is how many fit; for example,
            // cap 10, 7 read and 5 live gives 12, so liveCount is 3.
            int controlNum = GetCountReadControlCountList(xml.Position.Page) + radioChildCount;
            int liveCount = 0;
            if (CommonConstants.MaxControlCountOnPage < controlNum)
            {
                liveCount = CommonConstants.MaxControlCountOnPage - GetCountReadControlCountList(xml.Position.Page);
            }

            // The counter grows by all live choices even when some are trimmed below, so the page
            // can count past the cap and later profiles on it are rejected.
            CountUpReadControlCountList(xml.Position.Page, radioChildCount);

            InputFormPageInfo currentInfo = GetPageInfo(pageInfos, xml.Position.Page);
            currentInfo.AddXML(xml, null);

            if (xml is XMLRadioButtonProfile)
            {
                // Deleted choices are removed from the parent first, so the trimming below indexes
                // only live choices.
                this.RemoveRadioChild(xml, currentInfo);
            }

            // liveCount stays 0 when everything fits, and then nothing is trimmed.
            if (0 < liveCount)
            {
                this.RemoveOverCountRadioChild(xml, currentInfo, radioChildCount, liveCount);
            }

            xml.ChangeAllSpecified(false);
        }

        private void RemoveRadioChild(XMLCommonProfile xml, InputFormPageInfo currentInfo)
        {
            XMLRadioButtonProfile radioParentProfile = xml as XMLRadioButtonProfile;
            // Enumerable.Reverse buffers the list before yielding, so removing choices during the
            // loop does not disturb the enumeration.
            foreach (XMLRadioChoice radioChild in radioParentProfile.RadioChoices.RadioChoiceList.Reverse())
            {
                if (radioChild.IsDelete)
                {
                    if (radioParentProfile == null)
                    {
                        return;
                    }

                    XMLProfilesHelper.RemoveGroupChildProfile(radioChild, radioParentProfile, true);
                }
            }
        }

        private void RemoveOverCountRadioChild(XMLCommonProfile xml, InputFormPageInfo currentInfo, int radioChildCount, int livedCount)
        {
            XMLRadioButtonProfile radioParentProfile = xml as XMLRadioButtonProfile;
            // Removes at the same index each time, because each removal shifts later choices down;
            // with 5 choices and 3 kept, index 3 is removed twice.
            int index = livedCount;
            for (int i = livedCount; i < radioChildCount; i++)
            {
                XMLProfilesHelper.RemoveGroupChildProfile(radioParentProfile.RadioChoices.RadioChoiceList[index], radioParentProfile, true);
            }
        }

        /// <summary>
        /// 指定ページの読み込み処理で1の足す
        /// </summary>
        /// <param name="page"></param>
        /// <returns>
        ///     (true) 1の足す成功
        ///     (false) 1つの入力様式の数の上限を超えたため、1の足す失敗
        /// </returns>
        private bool CountUpReadControlCountList(int page)
        {
            // Counts one control for the page.
            return this.CountUpReadControlCountList(page, 1);
        }

        /// <summary>
        /// 指定ページの読み込み処理で指定の値を足す
        /// </summary>
        /// <param name="page"></param>
        /// <param name="addCount"></param>
        /// <returns>
        ///     (true) 指定の値の足す成功
        ///     (false) 1つの入力様式の数の上限を超えたため、指定の値を足す失敗
        /// </returns>
        private bool CountUpReadControlCountList(int page, int addCount)
        {
            int initValue = 0;
            // When the page lies beyond the list, page zeros are appended, which makes the list at
            // least page long; page must be 1 or more, since index page - 1 is used.
            if (ReadControlCountList.Count < page)
            {
                for (int i = 1; i <= page; i++)
                {
                    ReadControlCountList.Add(initValue);
                }
            }

            // The counter grows even when it passes the cap; false tells the caller the cap was
            // exceeded.
            ReadControlCountList[page - 1] += addCount;
            if (ReadControlCountList[page - 1] >
                CommonConstants.MaxControlCountOnPage)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定ページの読み込み済み件数を取得
        /// </summary>
        /// <param name="page"></param>
        /// <returns>指定ページの読み込み済み件数</returns>
        private int GetCountReadControlCountList(int page)
        {
            int count = 0;
            // Pages never counted report 0.
            if (ReadControlCountList.Count < page)
            {
                return count;
            }

            count = ReadControlCountList[page - 1];
            return count;
        }

        /// <summary>
        /// 指定したページの部品を全て取得
        /// </summary>
        /// <returns>指定ページの部品List</returns>
        public ReadOnlyCollection<FrameworkElement> GetTargetPageControls(int page)
        {
            // Creates the page entry if missing, then flattens every profile's control list in map
            // order.
            var field = GetPageInfo(this.PageInfos, page).XMLControlPairInDiaplay.Values.ToList();
            List<FrameworkElement> controls = new List<FrameworkElement>();
            foreach (var subfield in field)
            {
                foreach (var control in subfield)
                {
                    controls.Add(control);
                }
            }

            return new ReadOnlyCollection<FrameworkElement>(controls);
        }

        /// <summary>
        /// 現在ページの部品を全て取得
        /// </summary>
        /// <returns>現在ページの部品List</returns>
        public ReadOnlyCollection<FrameworkElement> GetCurrentPageControls()
        {
            return this.GetTargetPageControls(PDFFileManager.Instance.CurrentPage);
        }

        /// <summary>
        /// 指定したページの部品数を取得
        /// </summary>
        /// <returns>指定ページの部品数</returns>
        public int GetCountTargetPageControls(int page)
        {
            // Sums GetControlNum per profile, so a group contributes its number of children rather
            // than one.
            var field = GetPageInfo(this.PageInfos, page).XMLProfilesInDisplay;
            int count = 0;
            foreach (var subfield in field)
            {
                count += subfield.GetControlNum();
            }

            return count;
        }

        /// <summary>
        /// 現在ページの部品数を取得
        /// </summary>
        /// <returns>現在ページの部品数</returns>
        public int GetCountCurrentPageControls()
        {
            return this.GetCountTargetPageControls(PDFFileManager.Instance.CurrentPage);
        }
        
        /// <summary>
        /// 指定の子部品から、親の部品情報を取得する
        /// </summary>
        /// <param name="child">子部品</param>
        public XMLCommonProfile GetParentProfileFromChild(XMLCommonProfile child)
        {
            if (child == null)
            {
                return null;
            }

            // Looks on the current page for another profile with the child's name; the child
            // itself is excluded.
            InputFormPageInfo currentInfo = this.GetPageInfo(this.PageInfos, PDFFileManager.Instance.CurrentPage);
            return this.GetExistSameNameAtTargetPage(currentInfo, child.DisplayFieldName, child);
        }

        /// <summary>
        /// 追加した空のリストボックスやコンボボックスの存在チェック
        /// </summary>
        /// <returns>あるかどうか(True or False)</returns>
        public bool HasEmptyListBoxAndComboBox()
        {
            foreach (var pageInfo in this.PageInfos)
            {
                foreach (var profile in pageInfo.XMLALLProfiles)
                {
                    // Only newly added Box profiles are checked; deleted ones pass the choice
                    // check.
                    if (profile.Type == CommonConstXML.ProfileType.Box && profile.IsAddNew)
                    {
                        if (this.ValidityChoiceField(profile) == CommonConstStatusCode.SaveXMLSubSetResult.ListChoicesNotRegisteredError)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        // Output側からのControl生成する
        public FrameworkElement CreateMobileLayoutControl(FrameworkElement control, XMLCommonProfile xml)
        {
            // Builds a copy of the control that shares its DataContext, marks and size; the copy
            // is not registered on any page.
            FrameworkElement newControl = XMLControlsHelper.CreateControl(xml.AddControlType).ContentControl(false);
            newControl.DataContext = control.DataContext;

            if (xml.IsRequired)
            {
                FillWithIsRequired(newControl);
            }

            if (!xml.BackGround.IsFill)
            {
                this.BackgroundWithIsFill(newControl);
            }

            newControl.Width = control.Width;
            newControl.Height = control.Height;
            return newControl;
        }
    }
}
