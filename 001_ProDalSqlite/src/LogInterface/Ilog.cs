using System;
using System.Diagnostics;
using System.Linq.Expressions;
using Pro.Log;

namespace Pro.LogInterface
{
    public enum LogMessageType
    {
        SQLERROR
    }

    /// <summary>
    /// Log of the data-access classes.
    /// </summary>
    public class Ilog
    {
        /// <summary>
        /// Lock that keeps the lines of one log entry together.
        /// </summary>
        public static readonly object Block = new object();

        public static void LogPrintTest(string message, object block, LogMessageType type)
        {
            lock (block ?? Block)
            {
                MyLog.DalSqlite.Print.Error(type + " " + message);
            }
        }
    }

    /// <summary>
    /// Texts that tell where a data-access failure happened.
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// The calling method, as Type.Method.
        /// </summary>
        public static string GetProcedureName()
        {
            var method = new StackFrame(1).GetMethod();
            return method == null ? string.Empty : method.DeclaringType?.FullName + "." + method.Name;
        }

        public static string GetArgumentsBySqlAndParameters(string sql, string[] parameters)
        {
            return sql + "\r\n" + string.Join(", ", parameters ?? new string[0]);
        }

        /// <summary>
        /// Name of the member the expression reads, e.g. () => DicBools gives DicBools.
        /// </summary>
        public static string GetMemberName<T>(Expression<Func<T>> member)
        {
            MemberExpression body = member.Body as MemberExpression;
            return body == null ? member.ToString() : body.Member.Name;
        }
    }
}
