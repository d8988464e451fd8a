using System.Threading.Tasks;

namespace Sytazo.EasiNote.StartupMode
{
    /// <summary>
    /// 启动模式责任链中的一环：处理自己的模式，返回 false 则链不再往下执行
    /// </summary>
    internal interface IStartupModeHandler
    {
        Task<bool> Handler(StartupModeContext context);
    }
}
