/*
 * An interaction window for anchor and assistant users. It builds an AnchorFloatingWindow bound to
 * itself, subscribes to that window's stage changes, and hands it to the base class
 * initialization. Each later stage change switches the render state between Default and
 * UserNotPresent.
 */
using System;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 老师连麦画中画
    /// </summary>
    public class AnchorInteractionWindow : InteractionTransformWindow
    {
        /// <summary>
        /// 获取与连麦窗口关联的浮窗
        /// </summary>
        protected sealed override IInteractionFloatingWindow FloatingWindow { get; }

        public AnchorInteractionWindow(string uid, InteractionUserType userType,
            TransformationService transformationService) : base(uid, userType, transformationService)
        {
            FloatingWindow = new AnchorFloatingWindow(this);
            // The handler is attached before InitializeFloatingWindow. Any stage event raised
            // during initialization still reaches OnStageChanged, where a blank InteractiveUid
            // turns it into a no-op.
            FloatingWindow.StageStateChanged += OnStageChanged;
            InitializeFloatingWindow(FloatingWindow);
        }

        /// <summary>
        /// 用户下台变化后的通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStageChanged(object? sender, EventArgs e)
        {
            // 当第一次初始化的时候不执行操作
            if (!string.IsNullOrWhiteSpace(InteractiveUid))
            {
                ChangeInteractiveWindowRenderStateAsync(FloatingWindow.IsOnStage
                    ? RenderState.Default
                    : RenderState.UserNotPresent);
            }
        }
    }
}
