// Stand-in for MyLog4Net.Extentions: extension methods on log4net's ILog, each writing its line through the ILog.
using System.Data.Common;
using System.Runtime.CompilerServices;
using log4net;

namespace MyLog4Net.Extentions
{
    public static class LogExtentions
    {
        public static void OutputSQL(this ILog log, string sql, DbParameter[]? parameters = null)
        {
            if (parameters == null || parameters.Length == 0)
            {
                log.Debug("SQL : " + sql);
                return;
            }
            log.Debug("SQL : " + sql + " [" + string.Join(", ", parameters.Select(p => p.ParameterName + "=" + p.Value)) + "]");
        }

        public static void OutputException(this ILog log, string title, string message)
            => log.Error(title + " : " + message);

        public static void ErrorExt(this ILog log, Exception exception, [CallerMemberName] string? memberName = null)
            => log.Error(memberName + " : " + exception.Message, exception);

        public static void MethodStartLog(this ILog log, [CallerMemberName] string? memberName = null)
            => log.Debug(memberName + " Start");

        public static void MethodEndLog(this ILog log, [CallerMemberName] string? memberName = null)
            => log.Debug(memberName + " End");
    }
}
