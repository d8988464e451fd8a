/*
 * Holds the image paths attached to a feedback entry and submits feedback through EN.Collection.
 * AddFeedbackImages fills UploadImages from a multi-select file dialog, up to four distinct paths.
 * SendFeedBack checks login and content, prefixes a localized tag, and hands off the text and
 * images with a callback that shows a success or error toast.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Utils;
using Sytazo.Net.WebServices.EventReport;
using Sytazo.Windows.Localization;

namespace Calnelio.Live.UI
{
    internal class LiveFeedbackProvider
    {
        #region 公共属性

        public ObservableCollection<string> UploadImages { get; }

        #endregion

        #region 构造函数

        public LiveFeedbackProvider()
        {
            UploadImages = new ObservableCollection<string>();
        }

        #endregion

        #region 公共函数

        public void AddFeedbackImages(Window window)
        {
            using var openFileDialog = FileUtil.GetOpenBitmapImageDialog();
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            foreach (var fileName in openFileDialog.FileNames)
            {
                // The cap is checked before each add. With three images attached and three files
                // chosen, the first file is added, the second triggers the warning and the loop
                // stops.
                if (UploadImages.Count >= 4)
                {
                    EN.Notification.ShowWarningToast(Lang.Get("Lang.EasiNoteUI.Feedback.ImagesRestrict"), window);
                    break;
                }

                // A path that is already attached is skipped silently and does not count against
                // the cap.
                if (UploadImages.Contains(fileName))
                {
                    continue;
                }

                UploadImages.Add(fileName);
            }
        }

        public bool SendFeedBack(Window window, string content)
        {
            // The click is reported on every attempt, before the login and content checks.
            EN.Collection.ReportEvent("click_class_feedback_on");

            //离线情况
            if (!UserLoginHelper.CheckAccountLogin())
            {
                EN.Notification.ShowWarningToast(Lang.Get("Lang.EasiNoteUI.Feedback.UnLoginTips"), window);
                return false;
            }

            if (string.IsNullOrWhiteSpace(content))
            {
                return false;
            }

            // The submitted text becomes "#" plus the localized tag, a space, and then the user's
            // text.
            content = $"#{Lang.Get("Lang.CloudClassroom.FeedbackTag")} " + content;
            EN.Collection.FeedBack(string.Empty, content, UploadImages, succeed =>
            {
                if (succeed)
                {
                    EN.Notification.ShowSuccessfulToast(Lang.Get("Lang.EasiNoteUI.Feedback.SubmitSuccessed"), window);
                }
                else
                {
                    EN.Notification.ShowErrorToast(Lang.Get("Lang.EasiNoteUI.Feedback.SubmitFailed"), window);
                }
            });

            // True means the feedback was handed off, not that it succeeded; the real result
            // arrives later through the callback's toast.
            return true;
        }

        #endregion
    }
}
