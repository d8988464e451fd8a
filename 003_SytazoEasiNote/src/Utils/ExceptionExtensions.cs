/*
 * Chains exception handlers: the first Handle whose type matches the exception or one of its inner
 * exceptions runs its action. The returned flag makes later links skip. Example:
 * ex.Handle<IOException>(a).Handle<TimeoutException>(b) runs b only when no IOException is in the
 * chain.
 */
using System;

namespace Sytazo.EasiNote.Utils;

internal static class ExceptionExtensions
{
    public static ValueTuple<Exception, bool> Handle<TException>(
        this Exception exception,
        Action<TException> handleAction)
        where TException : Exception
    {
        if (exception is TException ex)
        {
            handleAction(ex);
            return (exception, true);
        }

        // Follows InnerException only, so for an AggregateException just the first inner
        // exception's chain is checked. The tuple always carries the outer exception, not the
        // match.
        for (var e = exception.InnerException; e != null; e = e.InnerException)
        {
            if (e is TException ex2)
            {
                handleAction(ex2);
                return (exception, true);
            }
        }

        return (exception, false);
    }

    public static ValueTuple<Exception, bool> Handle<TException>(
        this ValueTuple<Exception, bool> exceptionTuple,
        Action<TException> handleAction)
        where TException : Exception
    {
        if (exceptionTuple.Item2)
        {
            return exceptionTuple;
        }

        return exceptionTuple.Item1.Handle(handleAction);
    }
}
