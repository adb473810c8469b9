using System.Windows.Data;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// バインディングについてのUtilsクラス
    /// </summary>
    public static class BindingUtils
    {
        /// <summary>
        /// 指定したパスにバインドを行う
        /// </summary>
        /// <param name="path">バインドを行う対象のパス</param>
        /// <param name="converter">変換に使用するコンバータ</param>
        /// <param name="mode">バインドを行う関係を取得または設定する値</param>
        /// <param name="trigger">バインド ターゲットからバインド ソースに値が渡される時のイベントを取得または設定する値。</param>
        /// <returns> 生成したBindingオブジェクト </returns>
        public static Binding SetBinding(string path, IValueConverter converter, BindingMode mode = BindingMode.TwoWay, UpdateSourceTrigger trigger = UpdateSourceTrigger.PropertyChanged)
        {
            // This only builds the Binding; the caller must still attach it to a target. With the
            // defaults, every edit is pushed to the source at once.
            return new Binding(path) { Converter = converter, Mode = mode, UpdateSourceTrigger = trigger };
        }
    }
}
