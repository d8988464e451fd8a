/*
 * Runs startup handlers one at a time, in enumeration order, until one returns false.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.StartupMode
{
    /// <summary>
    /// 责任链模式，为了实现动态活配置一个个SetupHandler，根据配置的不同而进行其不同的预操作
    /// </summary>
    internal class StartupModeHandlerChain
    {
        /// <summary>
        /// When built by StartupModeHandlerFactory this is a lazy iterator, so each handler is
        /// created only when reached. Handlers after a stop are never constructed.
        /// </summary>
        private IEnumerable<IStartupModeHandler> HandlerChain { get; }

        public StartupModeHandlerChain(IEnumerable<IStartupModeHandler> handlerChain)
        {
            HandlerChain = handlerChain;
        }

        public async ValueTask Handle(StartupModeContext context)
        {
            foreach (var instance in HandlerChain)
            {
                // ConfigureAwait(false) lets the next handler begin on whatever thread finished
                // the previous one.
                var shouldContinue = await instance.Handler(context).ConfigureAwait(false);
                if (!shouldContinue)
                {
                    break;
                }
            }
        }
    }
}
