using System;
using System.Windows;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Settings
{
    /// <summary>
    /// 橡皮
    /// </summary>
    public static class EraserSettings
    {
        /// <summary>
        /// 橡皮默认的大小（宽 : 高 = 2 : 3）
        /// </summary>
        public static readonly Size DefaultEraserSize = new Size(40, 60);
    }

    /// <summary>
    /// 擦除手势：哪些输入是擦除，橡皮多大，用哪个橡皮模式
    /// </summary>
    public class EraserGestureSettings
    {
        /// <summary>
        /// 一次擦除的橡皮大小（页面坐标），参数是按下时的输入和擦除的模式
        /// </summary>
        public Func<ModeInputEventArgs, Mode, Size> GetEraserSizeAlgorithm { get; set; } = (_, _) => EraserSettings.DefaultEraserSize;

        /// <summary>
        /// 按下的输入是否擦除手势（如手掌、板擦）；默认没有擦除手势
        /// </summary>
        public Func<ModeInputEventArgs, Slide, bool> OnIsEraserGestureByInputArgs { get; set; } = (_, _) => false;

        /// <summary>
        /// 擦除手势使用的橡皮模式
        /// </summary>
        public Func<Mode> OnCreateEraserMode { get; set; } = () => new Inks.EraserMode();
    }
}
