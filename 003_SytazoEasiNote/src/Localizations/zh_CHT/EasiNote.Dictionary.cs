/*
 * Builds the Traditional Chinese table with exactly the same 27 keys as the en, ar_SA and zh_CHS
 * tables, its values written in Traditional characters.
 */
namespace Sytazo.EasiNote.Localizations.zh_CHT
{
    public partial class EasiNote
    {
        /// <summary>
        /// 获取包含了程序所用文本的字典（繁体中文）；每次调用都新建字典
        /// </summary>
        public global::System.Collections.Generic.Dictionary<string, string> AsDictionary()
        {
            // Returns a new map each time, so any changes a caller makes stay in its own copy.
            return new global::System.Collections.Generic.Dictionary<string, string>
            {
                // Lookups use the default ordinal, case-sensitive comparer, so keys must match
                // exactly: "Lang.Tray.Open", not "Lang.tray.open". The {0} in OpenCoursewareFailed
                // must survive translation, and a repeated key is overwritten rather than
                // rejected.
                ["Lang.Windows.Yes"] = "是",
                ["Lang.Windows.OK"] = "確定",
                ["Lang.Windows.Cancel"] = "取消",
                ["Lang.Language.DisplayName"] = "繁體中文",
                ["Lang.App.EditWindowTitle"] = "備課",
                ["Lang.App.DisplayWindowTitle"] = "授課",
                ["Lang.Hint.PreviewCoursewareContent"] = "目前未登入，是否直接預覽課件？",
                ["Lang.Hint.PreviewCoursewareYes"] = "預覽",
                ["Lang.Hint.PreviewCoursewareNo"] = "重新登入",
                ["Lang.Hint.OpenCoursewareFailed"] = "無法開啟課件：{0}",
                ["Lang.Notification.CustomModeNotMatch"] = "目前正在其他模式，不支援此啟動方式",
                ["Lang.Notification.RequestHigherVersion"] = "目前版本過低，請升級到最新版本",
                ["Lang.NotSupportDueToCopyRightProtection"] = "該課件受版權保護，不支援此操作",
                ["Lang.Tray.Open"] = "開啟",
                ["Lang.Tray.NewBoard"] = "新建白板",
                ["Lang.Tray.SwitchAccount"] = "切換帳號",
                ["Lang.Tray.LoginUnavailable"] = "登入服務在此不可用。",
                ["Lang.EasiNoteUI.Feedback.ImagesRestrict"] = "最多上傳 4 張圖片",
                ["Lang.EasiNoteUI.Feedback.UnLoginTips"] = "請登入後再回饋",
                ["Lang.EasiNoteUI.Feedback.SubmitSuccessed"] = "回饋成功",
                ["Lang.EasiNoteUI.Feedback.SubmitFailed"] = "回饋失敗，請稍後重試",
                ["Lang.CloudClassroom.FeedbackTag"] = "雲課堂",
                ["Lang.CloudClassroom.Tips.Mute"] = "靜音",
                ["Lang.CloudClassroom.Tips.CancelMute"] = "取消靜音",
                ["Lang.CloudClassroom.Tips.MuteCamera"] = "關閉攝影機",
                ["Lang.CloudClassroom.Tips.CancelMuteCamera"] = "開啟攝影機",
                ["Lang.MindMap.ChildSubject"] = "子主題",
            };
        }
    }
}
