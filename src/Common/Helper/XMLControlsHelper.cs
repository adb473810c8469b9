/*
 * Maps a control-type value onto a new, empty model of the matching control class for edit mode.
 */
using CYBETO.FormDesigner.Common.Const;
using CYBETO.FormDesigner.Common.Utils;
using CYBETO.FormDesigner.Model.Controls;

namespace CYBETO.FormDesigner.Common.Helper
{
    /// <summary>
    /// XMLファイルを読込んだり、更新したりするHelperクラス.
    /// </summary>
    public static class XMLControlsHelper
    {
        #region 編集モード用

        /// <summary>
        /// コントロールの種類から、該当するモデルを作成する
        /// </summary>
        /// <param name="controlType">種類のタイプ</param>
        /// <returns>作られたコントロールモデル</returns>
        public static IControls CreateControl(object controlType)
        {
            // The value becomes AddControlType through Enum.ToObject, so an integer or enum value
            // works while other types throw. Push, and any number matching no listed member,
            // yields a ControlButton through the default branch.
            switch (EnumUtils.ConvertEnum<CommonConstants.AddControlType>(controlType))
            {
                case CommonConstants.AddControlType.Text:
                    return new ControlText();
                case CommonConstants.AddControlType.List:
                    return new ControlList();
                case CommonConstants.AddControlType.Combo:
                    return new ControlCombo();
                case CommonConstants.AddControlType.Checkbox:
                    return new ControlCheckbox();
                case CommonConstants.AddControlType.Radio:
                    return new ControlRadio();
                case CommonConstants.AddControlType.Push:
                default:
                    return new ControlButton();
            }
        }

        #endregion
    }
}
