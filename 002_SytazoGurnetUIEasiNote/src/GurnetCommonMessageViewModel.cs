/*
 * View model for the common message dialog and window, supplying 420 and 480 as its normal and
 * large content widths. Its constructor makes Enter choose primary and Escape choose close, shows
 * the close button and gives both action buttons the Secondary style. It adds visibility flags for
 * the secondary button and the title separator, both starting true and set through SetField.
 */
namespace Sytazo.GurnetUI.EasiNote
{
    public class GurnetCommonMessageViewModel : GurnetMessageViewModelBase
    {
        private bool _isSecondaryButtonVisible = true;

        private bool _isTitleSeparationVisible = true;

        protected override double NormalContentWidth { get; } = 420.0;

        protected override double LargeContentWidth { get; } = 480.0;

        public GurnetCommonMessageViewModel()
        {
            IsPrimaryButtonDefault = true;
            IsCloseButtonCancel = true;
            IsCloseButtonVisible = true;

            PrimaryButtonStyle = GurnetMessageButtonStyle.Secondary;
            SecondaryButtonStyle = GurnetMessageButtonStyle.Secondary;
        }

        public bool IsSecondaryButtonVisible
        {
            get => _isSecondaryButtonVisible;
            set => SetField(ref _isSecondaryButtonVisible, value);
        }

        public bool IsTitleSeparationVisible
        {
            get => _isTitleSeparationVisible;
            set => SetField(ref _isTitleSeparationVisible, value);
        }
    }
}
