namespace CyreRa
{
    /// <summary>
    /// 翻页书控件当前页
    /// </summary>
    public enum BookCurrentPage
    {
        /// <summary>
        /// Each value names one side of the open book; the order is Left then Right.
        /// </summary>
        LeftSheet,
        RightSheet
    }
    /// <summary>
    /// 翻页书控件当前显示的模式
    /// </summary>
    public enum BookDisplayMode
    {
        /// <summary>
        /// 正常模式
        /// </summary>
        Normal,
        /// <summary>
        /// 缩放页面模式
        /// </summary>
        ZoomOnPage
    }
}
