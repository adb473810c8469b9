namespace CYBETO.FormDesigner.Model
{
    /// <summary>
    /// キー入力順序
    /// </summary>
    public interface IOrderable
    {
        /// <summary>
        /// Order
        /// </summary>
        string Order
        {
            // Order is held as text, so ordinal comparison puts "10" before "9".
            get;
            set;
        }
    }
}
