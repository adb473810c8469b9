
/*
 * Produces field names made of a base name plus a counter, checking each candidate against the
 * names already in the form. Consecutive radio choices can share the name last given to a radio
 * choice, and Init replaces the shared instance, which drops that remembered name.
 */
using CYBETO.FormDesigner.Model.InputFormProfiles;
using CYBETO.FormDesigner.Common.Utils;

namespace CYBETO.FormDesigner.ViewModel.Manager
{
    public sealed class XMLNameManager : NotificationPropertyBase
    {
        /// <summary>
        /// AUTOXMLの命名を作成する為のインスタンスプロパティを提供する
        /// </summary>
        public static XMLNameManager Instance
        {
            get { return _Instance; }
        }

        private static XMLNameManager _Instance = new XMLNameManager();
        private readonly int _NameCounterStartIndex = 1;
        private static readonly string BaseFieldName = "Field";

        private XMLNameManager() { }

        /// <summary>
        /// 初期化を行います。
        /// </summary>
        public void Init()
        {
            _Instance = new XMLNameManager();
        }

        /// <summary>
        /// 直前に命名したラジオボタンの名称
        /// </summary>
        public string LastRadioProfileName { get; set; }

        /// <summary>
        /// コントロールのタイプ名とつけられた番号（何番目のフィールド名か）に従って一意の名称を返却する
        /// </summary>
        public string GetUniqueName(XMLCommonProfile xml, string baseFieldName = "")
        {
            // A radio choice reuses the remembered name when IsExistSameName reports no clash for
            // it. Any other control clears the remembered name, so a later radio choice starts a
            // new one.
            if (!string.IsNullOrEmpty(LastRadioProfileName)
                && xml is XMLRadioChoice)
            {
                if (!CommonDataManager.Instance.InputFormInfo.IsExistSameName(LastRadioProfileName, xml, false))
                {
                    return LastRadioProfileName;
                }
            }
            else
            {
                LastRadioProfileName = "";
            }

            if (string.IsNullOrEmpty(baseFieldName)) 
            { 
                baseFieldName = XMLNameManager.BaseFieldName; 
            }

            // Counts up from 1 until a free name is found, with no upper limit; with Field1 and
            // Field2 taken, the result is Field3.
            for (int i = _NameCounterStartIndex; ; i++)
            {
                string ans = baseFieldName + i.ToString();
                if (!CommonDataManager.Instance.InputFormInfo.IsExistSameName(ans, xml, true))
                {
                    // Only radio choices remember the new name for the next radio choice.
                    if (xml is XMLRadioChoice)
                    {
                        LastRadioProfileName = ans;
                    }
                    return ans;
                }
            }
        }
    }
}
