using System;
using System.Windows.Controls;

namespace Sytazo.Paint.Remark
{
    /// <summary>
    /// RemarkContextMenu.xaml 的交互逻辑
    /// </summary>
    public partial class RemarkContextMenu : ContextMenu
    {
        #region Events

        /// <summary>
        ///     删除备注时的事件
        /// </summary>
        public event EventHandler? ContextMenuDeleted;

        /// <summary>
        ///     隐藏备注时的事件参数
        /// </summary>
        public event EventHandler? ContextMenuHidden;

        /// <summary>
        ///     重置备注时的事件参数
        /// </summary>
        public event EventHandler? ContextMenuReset;

        #endregion

        #region Members

        /// <summary>
        ///     右键菜单所受用的备注控件
        /// </summary>
        private readonly RemarkElement _remarkElement;

        #endregion

        #region Constructors

        /// <summary>
        ///     右键菜单
        /// </summary>
        /// <param name="remark"></param>
        public RemarkContextMenu(RemarkElement remark)
        {
            // InitializeComponent must run first so the named menu items exist before any handler
            // or refresh touches them.
            InitializeComponent();
            _remarkElement = remark;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     刷新右键菜单
        /// </summary>
        public void RefreshMenuItem()
        {
            // The Reset item is shown only while the note is attached; call this before the menu
            // opens so it matches the current state.
            ResetMenuItem.Visibility = _remarkElement.IsAttached ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        ///     重置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResetMenuItem_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The menu only raises events; the owner performs the reset and records it for undo.
            ContextMenuReset?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        ///     隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HideMenuItem_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ContextMenuHidden?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        ///     删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteMenuItem_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Deleting is likewise left to the subscriber, so a menu with no subscriber does
            // nothing.
            ContextMenuDeleted?.Invoke(this, System.EventArgs.Empty);
        }

        #endregion
    }
}
