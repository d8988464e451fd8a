using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Web;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播界面接口（承载直播Web应用的Window）
/// 提供客户端原生能力
/// </summary>
public interface ILiveWindow
{
    /// <summary>
    /// 直播界面（承载直播Web应用的Window）
    /// 提供客户端原生能力
    /// </summary>
    System.Windows.Window Self { get; }

    /// <summary>
    /// 是否已经关闭
    /// </summary>
    bool IsClosed { get; }

    /// <summary>
    /// 最小化直播窗体
    /// </summary>
    void Minimize();

    /// <summary>
    /// 显示直播窗体
    /// </summary>
    void SafelyShow();

    /// <summary>
    /// 关闭直播窗体
    /// </summary>
    void SafelyClose();

    /// <summary>
    /// 打开反馈窗体
    /// </summary>
    void OpenFeedbackWindow();

    /// <summary>
    /// 调用JS方法
    /// </summary>
    void InvokeJsMethod(string methodName);

    /// <summary>
    /// 调用JS方法
    /// </summary>
    void InvokeJsMethod(string methodName, string args);

    /// <summary>
    /// 获取当前用户的互动窗口
    /// </summary>
    /// <param name="interactionWindow"></param>
    /// <returns></returns>
    bool TryGetCurrentUserInteractionWindow(out IInteractionWindow? interactionWindow);

    /// <summary>
    /// 获取当前用户的互动窗口，不存在则创建
    /// </summary>
    /// <returns></returns>
    IInteractionWindow GetOrCreateCurrentUserInteractionWindow();

    /// <summary>
    /// 创建或更新互动窗口
    /// </summary>
    void ShowOrUpdateInteractiveWindow(InteractionWindowViewModel viewModel);

    /// <summary>
    /// 关闭指定用户的互动窗口
    /// </summary>
    /// <param name="uid"></param>
    void CloseInteractiveWindow(string uid);

    /// <summary>
    /// 关闭所有互动窗口
    /// </summary>
    void CloseAllInteractiveWindow();

    /// <summary>
    /// 改变预览状态
    /// </summary>
    /// <param name="isEnabled"></param>
    void ChangePreviewEnableState(bool isEnabled);

    /// <summary>
    /// 设置互动窗口显示或隐藏
    /// </summary>
    /// <param name="isVisible"></param>
    void SetInteractiveWindowVisibility(bool isVisible);

    /// <summary>
    /// 更新摄像头工具栏位置
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    void UpdateCameraBarLocation(double x, double y, double width, double height);

    /// <summary>
    /// 更新变换服务配置
    /// </summary>
    void UpdateTransformationService(RemovableCameraConfig removableCameraConfig);

    /// <summary>
    /// 开启摄像头变换功能
    /// </summary>
    /// <param name="isEnabled"></param>
    void ChangeCameraTransformEnableState(bool isEnabled);

    /// <summary>
    /// 更新互动窗口变换区域
    /// </summary>
    void UpdateInteractionWindowTransformArea(double x, double y, double width, double height);

    /// <summary>
    /// 更新互动窗口变换数据
    /// </summary>
    LiveTaskResult UpdateInteractionWindowTransformInfo(IList<TransformInfo> transformInfos);

    /// <summary>
    /// 布局发生变化
    /// </summary>
    void NotifyWebCameraLayoutChanged();

    /// <summary>
    /// 重置互动窗
    /// </summary>
    Task<LiveTaskResult> ResetInteractionWindowAsync(InteractionWindowResetInfo info);
}
