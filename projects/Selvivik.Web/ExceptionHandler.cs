/*
 * Logs the exception, then always throws a PresentationException that has the same message and
 * wraps the original.
 */
using System;

namespace Selvivik.Web
{
    /// <summary>
    /// 表现层异常处理
    /// </summary>
    public static class ExceptionHandler
    {
        public static void HandleException(Exception ex)
        {
            Selvivik.Log.LogUIFactory.Current.Error(ex);
            throw new PresentationException(ex.Message, ex);
        }
    }
}
