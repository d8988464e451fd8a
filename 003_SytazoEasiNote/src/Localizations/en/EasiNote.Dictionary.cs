/*
 * Builds the English table, a string-to-string map whose 27 keys are the same set used by the
 * ar_SA, zh_CHS and zh_CHT tables. The Arabic table repeats these English values word for word
 * apart from its display name, so a wording change made here is not carried over to it. The method
 * matches the AsDictionary signature of IYamlCSharpDictionary.
 */
namespace Sytazo.EasiNote.Localizations.en
{
    public partial class EasiNote
    {
        /// <summary>
        /// 获取包含了程序所用文本的字典（English）；每次调用都新建字典
        /// </summary>
        public global::System.Collections.Generic.Dictionary<string, string> AsDictionary()
        {
            // The map is built fresh on each call, so there is no shared state to guard, but every
            // call allocates all 27 entries again.
            return new global::System.Collections.Generic.Dictionary<string, string>
            {
                // The default comparer compares keys ordinally and case-sensitively. A key listed
                // twice would not throw, because the index initializer assigns through the setter
                // and the later value wins.
                ["Lang.Windows.Yes"] = "Yes",
                ["Lang.Windows.OK"] = "OK",
                ["Lang.Windows.Cancel"] = "Cancel",
                ["Lang.Language.DisplayName"] = "English",
                ["Lang.App.EditWindowTitle"] = "Edit",
                ["Lang.App.DisplayWindowTitle"] = "Display",
                ["Lang.Hint.PreviewCoursewareContent"] = "You are not logged in. Preview the courseware now?",
                ["Lang.Hint.PreviewCoursewareYes"] = "Preview",
                ["Lang.Hint.PreviewCoursewareNo"] = "Log in again",
                ["Lang.Hint.OpenCoursewareFailed"] = "Cannot open the courseware: {0}",
                ["Lang.Notification.CustomModeNotMatch"] = "Another startup mode is running, so this one is not supported now.",
                ["Lang.Notification.RequestHigherVersion"] = "This version is too old. Please update to the latest version.",
                ["Lang.NotSupportDueToCopyRightProtection"] = "This courseware is copyright protected and does not support this operation.",
                ["Lang.Tray.Open"] = "Open",
                ["Lang.Tray.NewBoard"] = "New board",
                ["Lang.Tray.SwitchAccount"] = "Switch account",
                ["Lang.Tray.LoginUnavailable"] = "The login service is not available here.",
                ["Lang.EasiNoteUI.Feedback.ImagesRestrict"] = "Up to 4 images can be uploaded.",
                ["Lang.EasiNoteUI.Feedback.UnLoginTips"] = "Please log in before sending feedback.",
                ["Lang.EasiNoteUI.Feedback.SubmitSuccessed"] = "Feedback sent.",
                ["Lang.EasiNoteUI.Feedback.SubmitFailed"] = "Failed to send feedback. Please try again later.",
                ["Lang.CloudClassroom.FeedbackTag"] = "Cloud Classroom",
                ["Lang.CloudClassroom.Tips.Mute"] = "Mute",
                ["Lang.CloudClassroom.Tips.CancelMute"] = "Unmute",
                ["Lang.CloudClassroom.Tips.MuteCamera"] = "Turn off camera",
                ["Lang.CloudClassroom.Tips.CancelMuteCamera"] = "Turn on camera",
                ["Lang.MindMap.ChildSubject"] = "Subtopic",
            };
        }
    }
}
