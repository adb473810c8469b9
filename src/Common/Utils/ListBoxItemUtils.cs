/*
 * Looks up ListBoxItems in a control's item list by their Tag, either to find an item's position
 * or to turn its Tag into an enum value.
 */
using System;
using System.Windows.Controls;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    ///  <see cref="ListBoxItem"/>関連クラス
    /// </summary>
    public static class ListBoxItemUtils
    {
        /// <summary>
        /// タグからListBoxItemのIndexに変換する
        /// </summary>
        /// <param name="uiItems"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static int FindIndexFromTag(ItemCollection uiItems, string tag)
        {
            // nullチェック省略。使用時にチェックしてください

            for (int i = 0; i < uiItems.Count; i++)
            {
                // Entries that aren't ListBoxItems are skipped. For the rest, Tag must be
                // non-null, and its string form is compared ordinally and case-sensitively.
                if (false == uiItems[i] is ListBoxItem ltm)
                {
                    continue;
                }

                if (ltm.Tag.ToString().Equals(tag))
                {
                    return i;
                }
            }
            // No match also gives 0, the same result as a match on the first item.
            return 0;
        }

        /// <summary>
        /// タグからListBoxItemの値を格納オブジェクト<T>に変換する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <param name="enumValue"></param>
        /// <returns></returns>
        public static bool FindEnumFromTag<T>(ListBoxItem item, ref T enumValue)
        {
            if (item == null)
            {
                return false;
            }

            try
            {
                // Enum.ToObject needs an integral or enum Tag. A string Tag throws and is reported
                // as false, leaving enumValue as it was.
                enumValue = EnumUtils.ConvertEnum<T>(item.Tag);
            }
            catch (Exception)
            {
                // 変換出来ない = null
                return false;
            }

            return true;
        }
    }
}
