namespace Sytazo.GurnetUI.Controls
{
    /// <summary>
    /// 提示框按钮的布局
    /// </summary>
    public enum PromptBoxLayout
    {
        /// <summary>
        /// 主按钮与次按钮横排，次按钮在左
        /// </summary>
        Horizontal,

        /// <summary>
        /// 主按钮与次按钮横排，次序相反
        /// </summary>
        Reverse,

        /// <summary>
        /// 只有主按钮，纵向铺满宽度
        /// </summary>
        VerticalSingle,

        /// <summary>
        /// 只有主按钮
        /// </summary>
        OneButton,
    }
}
