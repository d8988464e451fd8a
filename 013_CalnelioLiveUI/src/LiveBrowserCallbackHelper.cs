/*
 * Turns web page calls into client calls and back: each public overload wraps its delegate into
 * one Func<Task<object?>>. InvokeAsync runs that delegate on the application's UI thread through
 * RunOnAppDispatcherAsync. ToResponse then turns the awaited result into the JSON string returned
 * to the page.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote.Web;
using Calnelio.Live.Api;
using Newtonsoft.Json;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 网页调用的分派：把请求的 JSON 反序列化为参数，在程序的 UI 线程上执行调用，
    /// 再把结果（<see cref="LiveTaskResult"/> 或 <see cref="ReturnValue"/>）转为给网页的 JSON
    /// </summary>
    internal static class LiveBrowserCallbackHelper
    {
        public static Task<string?> AppDispatcherInvokeAsync<T>(Func<Task<T>> func)
        {
            // The async lambda awaits the typed task and boxes its result, so T can be any type
            // and ToResponse picks its JSON form at runtime.
            return InvokeAsync(async () => await func());
        }

        public static Task<string?> AppDispatcherInvokeAsync<TArg>(string jsonRequest, Func<TArg, Task<LiveTaskResult>> func)
        {
            // Deserialization runs inside the lambda, so it happens on the UI thread, and a JSON
            // error faults the returned task instead of throwing from this call.
            return InvokeAsync(async () => await func(DeserializeArgument<TArg>(jsonRequest)));
        }

        public static Task<string?> AppDispatcherInvokeAsync<TArg>(string jsonRequest, Func<TArg, Task<ReturnValue>> func)
        {
            return InvokeAsync(async () => await func(DeserializeArgument<TArg>(jsonRequest)));
        }

        /// <summary>
        /// 网页传来的参数；空请求得到参数类型的默认值
        /// </summary>
        internal static TArg DeserializeArgument<TArg>(string jsonRequest)
        {
            return JsonConvert.DeserializeObject<TArg>(jsonRequest)!;
        }

        /// <summary>
        /// 给网页的结果：两种任务结果都转为 <see cref="LiveCallbackReturnValue"/> 的 JSON，其他对象直接序列化
        /// </summary>
        internal static string? ToResponse(object? result)
        {
            // Case order matters: null stays null, the two task result types go through their
            // ToLiveCallbackReturnValue conversion, and anything else, such as a plain string, is
            // serialized as it is.
            return result switch
            {
                null => null,
                LiveTaskResult taskResult => JsonConvert.SerializeObject(taskResult.ToLiveCallbackReturnValue()),
                ReturnValue returnValue => JsonConvert.SerializeObject(returnValue.ToLiveCallbackReturnValue()),
                _ => JsonConvert.SerializeObject(result),
            };
        }

        private static async Task<string?> InvokeAsync(Func<Task<object?>> func)
        {
            return ToResponse(await RunOnAppDispatcherAsync(func));
        }

        /// <summary>
        /// 在程序的 UI 线程上执行；已在 UI 线程或没有程序时直接执行
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Task<object?> RunOnAppDispatcherAsync(Func<Task<object?>> func)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher is null || dispatcher.CheckAccess())
            {
                return func();
            }

            // InvokeAsync yields a DispatcherOperation whose Task wraps the delegate's own Task;
            // Unwrap makes the result complete, and carry exceptions, when that inner async work
            // finishes, not when the delegate merely returns.
            return dispatcher.InvokeAsync(func).Task.Unwrap();
        }
    }
}
