namespace CYBETO.FormDesigner.Common.Interface
{
    /// <summary>
    /// コンボ、リストの選択肢のインターフェース
    /// </summary>
    public interface IChoice
    {
        /// <summary>
        /// Name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// IsSelected
        /// </summary>
        bool IsSelected { get; set; }
    }
}
