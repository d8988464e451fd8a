/*
 * Lays out a DockPanel with a WrapPanel of buttons docked on one side and the board filling the
 * rest. Buttons are rebuilt from IUIItemManager, and Loaded, ContentRendered, Closing and Closed
 * are forwarded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Sytazo.Composition;
using Sytazo.EasiNote.UI.ShellCore;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Localization;

namespace Sytazo.EasiNote.Shell
{
    /// <summary>
    /// Shell 的编辑窗口或授课窗口：一排入口按钮，其余是白板。各阶段交给 <see cref="IShellMainWindowLifeCycle"/>
    /// </summary>
    internal sealed class ShellWindow : Window
    {
        private readonly IReadOnlyCollection<string> _purposes;
        private readonly WrapPanel _items;

        public ShellWindow(string titleKey, Board board, IReadOnlyCollection<string> purposes, Dock itemsDock)
        {
            Title = Lang.Get(titleKey);
            _purposes = purposes;
            // Dock.Top gives a horizontal row; any other side, such as Right for the display
            // window, gives a vertical column.
            _items = new WrapPanel { Orientation = itemsDock == Dock.Top ? Orientation.Horizontal : Orientation.Vertical };
            DockPanel.SetDock(_items, itemsDock);
            // LastChildFill defaults to true, so the board must stay the last child to take the
            // remaining space.
            Content = new DockPanel { Children = { _items, board } };
            // Needs an IUIItemManager in Container.Current before any window is built.
            RefreshItems();

            var lifeCycle = Container.Current.Get<IShellMainWindowLifeCycle>();
            Loaded += (_, _) => lifeCycle.OnLoaded(this);
            ContentRendered += (_, _) => lifeCycle.OnContentRendered(this);
            // Passing the event args lets the life cycle set Cancel to keep the window open.
            Closing += (_, e) => lifeCycle.OnClosing(this, e);
            Closed += (_, _) => lifeCycle.OnClosed(this);
        }

        /// <summary>
        /// 按登记的入口重建按钮；点击按钮执行入口自己的命令
        /// </summary>
        public void RefreshItems()
        {
            // Clearing first keeps repeated refreshes from stacking duplicate buttons.
            _items.Children.Clear();
            foreach (var item in Container.Current.Get<IUIItemManager>().GetItems(_purposes, this))
            {
                var button = new Button
                {
                    Command = item.Command,
                    Visibility = item.VisibilityPredicate?.Invoke() == false ? Visibility.Collapsed : Visibility.Visible,
                };
                button.SetBinding(ContentProperty, new Binding(nameof(UIItem.Text)) { Source = item });
                _items.Children.Add(button);
            }
        }
    }
}
