/*
 * Builds the Simplified Chinese table with the same 27 keys as the other three locale tables; only
 * the values differ. Lang.Hint.OpenCoursewareFailed keeps its {0} format item after full-width
 * punctuation, so composite formatting still fills it.
 */
namespace Sytazo.EasiNote.Localizations.zh_CHS
{
    public partial class EasiNote
    {
        /// <summary>
        /// 获取包含了程序所用文本的字典（简体中文）；每次调用都新建字典
        /// </summary>
        public global::System.Collections.Generic.Dictionary<string, string> AsDictionary()
        {
            // Each call returns an independent instance, so editing the returned map does not
            // change what the next call returns.
            return new global::System.Collections.Generic.Dictionary<string, string>
            {
                // A key added here but not to the other locale tables is left missing from those
                // tables. The index initializer would also let a duplicate key silently overwrite
                // an earlier entry instead of failing.
                ["Lang.Windows.Yes"] = "是",
                ["Lang.Windows.OK"] = "确定",
                ["Lang.Windows.Cancel"] = "取消",
                ["Lang.Language.DisplayName"] = "简体中文",
                ["Lang.App.EditWindowTitle"] = "备课",
                ["Lang.App.DisplayWindowTitle"] = "授课",
                ["Lang.Hint.PreviewCoursewareContent"] = "当前未登录，是否直接预览课件？",
                ["Lang.Hint.PreviewCoursewareYes"] = "预览",
                ["Lang.Hint.PreviewCoursewareNo"] = "重新登录",
                ["Lang.Hint.OpenCoursewareFailed"] = "无法打开课件：{0}",
                ["Lang.Notification.CustomModeNotMatch"] = "当前正在其它模式，不支持此启动方式",
                ["Lang.Notification.RequestHigherVersion"] = "当前版本过低，请升级到最新版本",
                ["Lang.NotSupportDueToCopyRightProtection"] = "该课件受版权保护，不支持此操作",
                ["Lang.Tray.Open"] = "打开",
                ["Lang.Tray.NewBoard"] = "新建白板",
                ["Lang.Tray.SwitchAccount"] = "切换账号",
                ["Lang.Tray.LoginUnavailable"] = "登录服务在此不可用。",
                ["Lang.EasiNoteUI.Feedback.ImagesRestrict"] = "最多上传 4 张图片",
                ["Lang.EasiNoteUI.Feedback.UnLoginTips"] = "请登录后再反馈",
                ["Lang.EasiNoteUI.Feedback.SubmitSuccessed"] = "反馈成功",
                ["Lang.EasiNoteUI.Feedback.SubmitFailed"] = "反馈失败，请稍后重试",
                ["Lang.CloudClassroom.FeedbackTag"] = "云课堂",
                ["Lang.CloudClassroom.Tips.Mute"] = "静音",
                ["Lang.CloudClassroom.Tips.CancelMute"] = "取消静音",
                ["Lang.CloudClassroom.Tips.MuteCamera"] = "关闭摄像头",
                ["Lang.CloudClassroom.Tips.CancelMuteCamera"] = "打开摄像头",
                ["Lang.MindMap.ChildSubject"] = "子主题",
            };
        }
    }
}
