/*
 * Helper routines for input-form profiles used when reading, editing and saving. They map
 * Type/SubType codes to the class to deserialize, and keep radio-button choices attached to a
 * group parent. They also prune push-button submit field lists, copy push-button actions for
 * editing, cache XmlSerializer instances and classify mobile-layout tree nodes. The radio-group
 * methods share one convention: choices are XMLRadioChoice children held in an
 * XMLRadioButtonProfile's RadioChoices.RadioChoiceList, and other profiles pass through unchanged
 * or give null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Model.InputFormProfiles.PushButton;
using static CYBETO.FormDesigner.Common.Const.CommonConstants;
using static CYBETO.FormDesigner.Common.Const.CommonConstXML;

namespace CYBETO.FormDesigner.Common.Helper
{
    /// <summary>
    /// 入力様式XMLのプロファイル(XMLCommonProfileの派生クラス)を扱うHelperクラス
    /// </summary>
    public static class XMLProfilesHelper
    {
        #region 読込

        /// <summary>
        /// &lt;Type&gt;と&lt;SubType&gt;の値から、デシリアライズするプロファイルの型を取得する
        /// </summary>
        /// <param name="type">Typeの値(1:テキスト系、2:ボタン系、3:リスト系)</param>
        /// <param name="subType">SubTypeの値</param>
        /// <returns>プロファイルの型(該当なしはnull)</returns>
        public static Type GetProfileType(string type, string subType)
        {
            // Both codes are trimmed and joined with a slash, so one switch covers every pair; for
            // example, " 2" and "1 " give "2/1", a radio button. A null code becomes empty, so "1"
            // with null gives "1/" and falls to default.
            switch (type?.Trim() + "/" + subType?.Trim())
            {
                case "1/0":
                case "1/1":
                case "1/2":
                    return typeof(XMLTextFieldProfile);
                case "2/0":
                    return typeof(XMLPushButtonProfile);
                case "2/1":
                    return typeof(XMLRadioButtonProfile);
                case "2/2":
                    return typeof(XMLCheckBoxProfile);
                case "3/0":
                    return typeof(XMLListBoxProfile);
                case "3/1":
                case "3/2":
                    return typeof(XMLComboBoxProfile);
                default:
                    return null;
            }
        }

        #endregion

        #region グループ(ラジオボタン)

        /// <summary>
        /// 子(ラジオボタンの選択肢)を親(ラジオボタンのグループ)に登録する。親がない場合は新しく作成する
        /// </summary>
        /// <param name="child">子のプロファイル</param>
        /// <param name="parent">同じ名前のプロファイル(なければnull)。新しく作成した場合は作成した親を返す</param>
        /// <param name="isNewCreate">親を新しく作成したかどうか</param>
        public static void SetGroupParentProfile(XMLCommonProfile child, ref XMLCommonProfile parent, ref bool isNewCreate)
        {
            var radioChild = child as XMLRadioChoice;
            // A profile that is not a choice has no group; parent and isNewCreate are left as they
            // were.
            if (radioChild == null)
            {
                return;
            }

            var radioParent = parent as XMLRadioButtonProfile;
            // A null parent, or one that is not a radio group, is replaced by a new group built
            // from the child and returned through both ref parameters. isNewCreate is only ever
            // set to true here, so the caller must start it at false.
            if (radioParent == null)
            {
                radioParent = CreateNewParent(radioChild);
                parent = radioParent;
                isNewCreate = true;
            }
            radioParent.AddChild(radioChild);
        }

        /// <summary>
        /// 子(ラジオボタンの選択肢)の名前とページで、新しい親(ラジオボタンのグループ)を作成する。子は登録しない
        /// </summary>
        /// <param name="child">子のプロファイル</param>
        /// <returns>新しい親</returns>
        public static XMLRadioButtonProfile CreateNewParent(XMLRadioChoice child)
        {
            var parent = new XMLRadioButtonProfile();
            parent.UpdateIsAddNew();
            parent.DisplayFieldName = child.DisplayFieldName;
            // The group takes its name and page from this choice; adding the choice is left to the
            // caller, as SetGroupParentProfile does right after.
            parent.Position.Page = child.Position.Page;
            return parent;
        }

        /// <summary>
        /// 親(ラジオボタンのグループ)の指定番目の子を取得する
        /// </summary>
        /// <param name="parent">親のプロファイル</param>
        /// <param name="index">子の番号</param>
        /// <returns>子のプロファイル</returns>
        public static XMLCommonProfile GetGroupChildProfile(XMLCommonProfile parent, int index)
        {
            // Gives null when parent is not a radio group; the index is not range-checked here.
            return (parent as XMLRadioButtonProfile)?.RadioChoices.RadioChoiceList[index];
        }

        /// <summary>
        /// 親(ラジオボタンのグループ)から子を取り除く。読込済みの子は削除の記録として論理削除の複製を残す
        /// </summary>
        /// <param name="child">子のプロファイル</param>
        /// <param name="parent">親のプロファイル</param>
        /// <param name="isPhysicalDelete">論理削除の記録を残さず取り除くかどうか</param>
        /// <returns>親に有効な子がなくなった場合はtrue</returns>
        public static bool RemoveGroupChildProfile(XMLCommonProfile child, XMLCommonProfile parent, bool isPhysicalDelete = false)
        {
            var radioParent = parent as XMLRadioButtonProfile;
            var radioChild = child as XMLRadioChoice;
            if (radioParent == null || radioChild == null)
            {
                return false;
            }

            // A delete record is kept only when the deletion is not physical and the choice was
            // loaded rather than added in this session.
            radioParent.RemoveChild(radioChild, !isPhysicalDelete && !radioChild.IsAddNew);
            // Only entries with IsDelete false count, so a group left holding only delete records
            // reports true.
            return !radioParent.RadioChoices.RadioChoiceList.Any(x => !x.IsDelete);
        }

        /// <summary>
        /// ツリーに表示する子の副題(ラジオボタンの選択肢は値、それ以外はフィールド名)を取得する
        /// </summary>
        /// <param name="profile">プロファイル</param>
        /// <returns>副題</returns>
        public static string GetSubTitle(XMLCommonProfile profile)
        {
            var radioChild = profile as XMLRadioChoice;
            // A null profile gives null.
            return radioChild != null ? radioChild.DisplayValue : profile?.DisplayFieldName;
        }

        #endregion

        #region 保存

        /// <summary>
        /// 送信・リセットのアクションの対象フィールドから、存在しないフィールド名を取り除く
        /// </summary>
        /// <param name="fieldNames">存在するフィールド名</param>
        /// <param name="profile">プロファイル</param>
        public static void RemoveFieldsNotExistValue(List<string> fieldNames, XMLCommonProfile profile)
        {
            var pushButton = profile as XMLPushButtonProfile;
            if (pushButton == null)
            {
                return;
            }

            // Only SubmitFormAction entries are pruned; any with a null FieldList are skipped.
            foreach (var fieldList in pushButton.Actions.OfType<SubmitFormAction>().Select(x => x.FieldList).Where(x => x != null))
            {
                // ToList takes a snapshot of the names to remove before any removal, since the
                // list cannot change while it is being enumerated; each duplicate in the snapshot
                // removes one occurrence.
                foreach (var name in fieldList.Where(x => !fieldNames.Contains(x)).ToList())
                {
                    fieldList.Remove(name);
                }
            }
        }

        #endregion

        #region プッシュボタン

        /// <summary>
        /// プッシュボタンのアクションの編集用の複製を取得する。該当する型のアクションがなければ新しく作成する
        /// </summary>
        /// <typeparam name="T">アクションの型</typeparam>
        /// <param name="profile">プッシュボタンのプロファイル</param>
        /// <param name="actionType">新しく作成する場合のアクションの種類</param>
        /// <returns>アクション(プロファイルがない場合はnull)</returns>
        public static T GetPushAction<T>(XMLPushButtonProfile profile, ButtonActionTypes actionType) where T : PushActionBase, new()
        {
            if (profile == null)
            {
                return null;
            }

            // Only the first action of type T is used.
            T action = profile.Actions.OfType<T>().FirstOrDefault();
            if (action != null)
            {
                // A deep copy is returned, so editing the result leaves the stored action
                // unchanged.
                return CopyUtils.DeepCopy(action);
            }
            // The new action is not added to profile.Actions.
            action = new T();
            action.ButtonActionType = actionType;
            return action;
        }

        #endregion

        #region シリアライザ

        /// <summary> 型、要素名、名前空間ごとのXmlSerializer </summary>
        private static readonly Dictionary<Tuple<Type, string, string>, XmlSerializer> _XmlSerializers = new Dictionary<Tuple<Type, string, string>, XmlSerializer>();

        /// <summary>
        /// 型とルート要素ごとに一度だけ作ったXmlSerializerを返す(XmlRootAttribute付きは作るたびにアセンブリが生成され解放されないため)
        /// </summary>
        /// <param name="type">型</param>
        /// <param name="root">ルート要素</param>
        /// <returns>XmlSerializer</returns>
        public static XmlSerializer GetXmlSerializer(Type type, XmlRootAttribute root)
        {
            // The key includes the element name and namespace because one type may be serialized
            // under different roots. root must not be null.
            var key = Tuple.Create(type, root.ElementName, root.Namespace);
            XmlSerializer xmlSerializer;
            // Repeat calls with the same type, element name and namespace return the same
            // instance. Dictionary is not synchronized, so calls must come from one thread at a
            // time.
            if (!_XmlSerializers.TryGetValue(key, out xmlSerializer))
            {
                xmlSerializer = new XmlSerializer(type, root);
                _XmlSerializers.Add(key, xmlSerializer);
            }
            return xmlSerializer;
        }

        #endregion

        #region モバイルレイアウト

        /// <summary>
        /// モバイルレイアウトの&lt;Type&gt;と&lt;SubType&gt;から、ツリーのノードの種類を取得する
        /// </summary>
        /// <param name="type">Type(0:モバイルレイアウトの要素、それ以外:フィールドのProfileType)</param>
        /// <param name="subType">SubType(Typeが0のとき 0:グループ、1:テキスト)</param>
        /// <returns>ノードの種類</returns>
        public static MobileLayoutControlTreeNodeTypes GetMobileLayoutType(ushort type, ushort subType)
        {
            // Any nonzero Type is a form field, whatever its SubType.
            if (type != 0)
            {
                return MobileLayoutControlTreeNodeTypes.Others;
            }
            switch (subType)
            {
                case 0:
                    return MobileLayoutControlTreeNodeTypes.Group;
                case 1:
                    return MobileLayoutControlTreeNodeTypes.Text;
                // Unknown SubTypes of Type 0 also map to Others.
                default:
                    return MobileLayoutControlTreeNodeTypes.Others;
            }
        }

        #endregion
    }
}
