/*
 * Provides the feedback input panel: a text box with a remaining-character counter, up to four
 * attached images, and send and close buttons. The image paths live in a LiveFeedbackProvider,
 * whose UploadImages collection the image list binds to, and both picking and sending go through
 * that provider. The outcome leaves the control through FeedBackCompleted after a successful
 * hand-off, or through CloseFeedBack, for the hosting window to act on.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// LiveFeedbackControl.xaml 的交互逻辑
    /// </summary>
    public partial class LiveFeedbackControl
    {
        /// <summary>
        /// Each control owns one provider, and the provider's collection is the data source for the
        /// image list.
        /// </summary>
        private readonly LiveFeedbackProvider _liveFeedbackProvider = new LiveFeedbackProvider();

        /// <summary>
        /// 依赖属性，共享的剩余字符数
        /// </summary>
        public static readonly DependencyProperty TextLastLengthProperty =
            DependencyProperty.Register("TextLastLength", typeof(int), typeof(LiveFeedbackControl),
                new PropertyMetadata(200));

        /// <summary>
        /// 依赖属性，共享的反馈输入框中的文本
        /// </summary>
        public static readonly DependencyProperty FeedBackContentDetailProperty =
            DependencyProperty.Register("FeedBackContentDetail", typeof(string), typeof(LiveFeedbackControl),
                new PropertyMetadata(null));


        /// <summary>
        /// 反馈提交完毕事件
        /// </summary>
        public event EventHandler? FeedBackCompleted;

        /// <summary>
        /// 关闭反馈事件
        /// </summary>
        public event EventHandler? CloseFeedBack;


        public LiveFeedbackControl()
        {
            InitializeComponent();
            // UploadImages is observable, so adds and removes made by the provider show up in the
            // list without rebinding.
            ImagesControl.ItemsSource = _liveFeedbackProvider.UploadImages;
            Loaded += (s, e) =>
            {
                // The caret is placed at the end so that typing appends to any text already
                // present.
                ContentTextBox.Focus();
                ContentTextBox.CaretIndex = ContentTextBox.Text.Length;
            };
        }


        /// <summary>
        /// 剩余字符数
        /// </summary>
        public int TextLastLength
        {
            get => (int)GetValue(TextLastLengthProperty);
            set => SetValue(TextLastLengthProperty, value);
        }

        /// <summary>
        /// 反馈输入框中的文本
        /// </summary>
        public string? FeedBackContentDetail
        {
            get => (string?)GetValue(FeedBackContentDetailProperty);
            set => SetValue(FeedBackContentDetailProperty, value);
        }

        private void ContentTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Remaining equals MaxLength minus the current length, clamped at zero. For example,
            // MaxLength 200 with 30 characters gives 170. Until the first edit, the property's
            // default of 200 is shown.
            int length = ContentTextBox.MaxLength - ContentTextBox.Text.Length;
            TextLastLength = length > 0 ? length : 0;
            // Any edit hides the validation message left by a failed send.
            InfoTextBlock.Visibility = Visibility.Hidden;
        }

        private void UploadButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The owner of the hosting window is passed so that toasts appear over it; it may be
            // null.
            _liveFeedbackProvider.AddFeedbackImages(Window.GetWindow(this)?.Owner);
            SetUploadButtonEnabled();
        }

        private void ImageItem_OnClick(object sender, RoutedEventArgs e)
        {
            if (sender is not FrameworkElement element) return;
            var imagePath = element.DataContext as string;

            // Each item's DataContext is its image path, so removing that string drops the
            // thumbnail.
            _liveFeedbackProvider.UploadImages.Remove(imagePath!);
            SetUploadButtonEnabled();
        }

        private void SetUploadButtonEnabled()
        {
            // The button is enabled only while fewer than four images are attached, matching the
            // provider's cap.
            UploadButton.IsEnabled = _liveFeedbackProvider.UploadImages.Count < 4;
        }

        private void SendButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Disabling blocks double submission. The button is re-enabled only on failure,
            // because on success the host is expected to close.
            SendButton.IsEnabled = false;

            //去除首尾空格
            var feedBackText = FeedBackContentDetail?.Trim();
            // With no text, feedBackText is null, and the provider returns false for null or blank
            // content, which shows the info message.
            if (!_liveFeedbackProvider.SendFeedBack(Window.GetWindow(this)?.Owner, feedBackText!))
            {
                InfoTextBlock.Visibility = Visibility.Visible;
                SendButton.IsEnabled = true;
            }
            else
            {
                FeedBackCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            CloseFeedBack?.Invoke(this, EventArgs.Empty);
        }
    }
}
