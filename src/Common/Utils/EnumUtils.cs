using System.Windows.Controls;
using System;

namespace CYBETO.FormDesigner.Common.Utils
{
    /// <summary>
    /// Enum変換クラス
    /// </summary>
    public static class EnumUtils
    {
        /// <summary>
        /// オブジェクトをEnumの型に変換する
        /// </summary>
        /// <typeparam name="T">Enum</typeparam>
        /// <param name="obj">Enumに変換したいオブジェクト</param>
        /// <returns>変換したEnum</returns>
        public static T ConvertEnum<T>(object obj)
        {
            // Throws when T is not an enum or obj is not an integral or enum value. Numbers not
            // defined in T are not rejected.
            return (T)Enum.ToObject(typeof(T), obj);
        }
    }
}
