/*
 * Watches USB connect events. When a connected drive holds the quick-link file at its root and the
 * caller's callback allows switching accounts, it reads the file's text and raises it through a
 * shared QuickLinkListener. InitialGlobalQuickLinkListener must run before anyone can subscribe,
 * because QuickLinkListener is null until then.
 */
using System;
using System.IO;
using Sytazo.EasiNote.Hardware.USB;

namespace Sytazo.EasiNote.Account.Auth.LoginProvider.QuickLink
{
    /// <summary>
    /// U 盘快捷登录：插入带登录信息的 U 盘时，在可以切换账号的情况下发出 <see cref="QuickLinkListener.Contented"/>
    /// </summary>
    public static class GlobalQuickLinkListener
    {
        /// <summary>
        /// 登录信息文件在 U 盘根目录中的名称
        /// </summary>
        public const string QuickLinkFileName = "EasiNoteQuickLink.dat";

        public static QuickLinkListener? QuickLinkListener { get; private set; }

        /// <param name="usbKey">U 盘的插拔</param>
        /// <param name="canSwitchAccount">此刻是否可以切换账号</param>
        public static void InitialGlobalQuickLinkListener(IUSBKey usbKey, Func<bool> canSwitchAccount)
        {
            QuickLinkListener = new QuickLinkListener();
            // The handler reads the static QuickLinkListener property each time it fires, not the
            // instance created on the line above.
            usbKey.UniversalConnectStateChanged += (_, e) =>
            {
                // The conditions are checked left to right, so canSwitchAccount is asked only
                // after a connect event with a drive that has the file.
                if (e.IsConnect && e.Drive is { } drive && File.Exists(Path.Combine(drive, QuickLinkFileName)) && canSwitchAccount())
                {
                    // The whole file is read again on each qualifying connect, and its text is
                    // passed on unparsed.
                    QuickLinkListener.Raise(File.ReadAllText(Path.Combine(drive, QuickLinkFileName)));
                }
            };
        }
    }

    /// <summary>
    /// 读到 U 盘中的登录信息时发出通知
    /// </summary>
    public class QuickLinkListener
    {
        public event EventHandler<QuickLinkDrivers>? Contented;

        /// <summary>
        /// With no subscribers the null-conditional call drops the data.
        /// </summary>
        internal void Raise(string data) => Contented?.Invoke(this, new QuickLinkDrivers(data));
    }

    /// <summary>
    /// U 盘中的登录信息
    /// </summary>
    public class QuickLinkDrivers : EventArgs
    {
        public QuickLinkDrivers(string data)
        {
            Data = data;
        }

        public string Data { get; }
    }
}
