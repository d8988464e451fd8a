/*
 * Carries why a photo download failed: a readable message and, when one was caught, the exception
 * behind it. Both are fixed at construction.
 */
using System;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片下载失败的原因
    /// </summary>
    public class ErrorState : EventArgs
    {
        public ErrorState(string message, Exception? exception = null)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; }

        public Exception? Exception { get; }
    }
}
