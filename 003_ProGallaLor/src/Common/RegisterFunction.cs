/*
 * Registers three custom SQLite collations named PinYin, Length and Number with
 * System.Data.SQLite, so SQL text can use COLLATE with those names. DoRegister must run before any
 * SQL uses those names, and IsRegistered reports whether it has run. The collations compare text
 * case-insensitively in the current culture, by encoded byte count and by integer value.
 */
using System;
using System.Text;
using System.Data.SQLite;

namespace Pro.Bidding.SQLite
{
    /// <summary>
    /// 注册函数类
    /// </summary>
    public class RegisterFunction
    {
        /// <summary>
        /// 实例
        /// </summary>
        private static object Instence = null;
        /// <summary>
        /// 判断是否已经被注册
        /// </summary>
        private static bool isRegistered = false;
        /// <summary>
        /// 判断是否已经被注册，若是则返回true。
        /// </summary>
        public static bool IsRegistered
        {
            get { return isRegistered; }
        }

        /// <summary>
        /// 构造方法(private修饰符，外部无法实例化类)
        /// </summary>
        private RegisterFunction() { }

        /// <summary>
        /// 创建函数字段并进行实例化
        /// </summary>
        public static void DoRegister()
        {
            // Instence only marks that registration has happened; once it is set, later calls
            // register nothing.
            if (Instence == null)
            {
                SQLiteFunction.RegisterFunction(typeof(SQLiteCollation_PinYin));
                SQLiteFunction.RegisterFunction(typeof(SQLiteCollation_Length));
                SQLiteFunction.RegisterFunction(typeof(SQLiteCollation_Number));
                isRegistered = true;
                Instence = new object();
            }
        }

        /// <summary>
        /// 函数注释
        /// </summary>
        [SQLiteFunction(Name = "PinYin", FuncType = FunctionType.Collation)]
        private class SQLiteCollation_PinYin : SQLiteFunction
        {
            public override int Compare(string x, string y)
            {
                // The order follows the thread's current culture and ignores case.
                return string.Compare(x, y, StringComparison.CurrentCultureIgnoreCase);
            }
        }
        /// <summary>
        /// 函数注释
        /// </summary>
        [SQLiteFunction(Name = "Length", FuncType = FunctionType.Collation)]
        private class SQLiteCollation_Length : SQLiteFunction
        {
            public override int Compare(string x, string y)
            {
                // Counts bytes in the default encoding, not characters, so strings of equal byte
                // length compare equal whatever their text: ab and cd give 0.
                int xcount = System.Text.Encoding.Default.GetByteCount(x);
                int ycount = System.Text.Encoding.Default.GetByteCount(y);
                if (xcount == ycount) return 0;
                if (xcount > ycount) return 1;
                return -1;
            }
        }

        /// <summary>
        /// 函数注释
        /// </summary>
        [SQLiteFunction(Name = "Number", FuncType = FunctionType.Collation)]
        private class SQLiteCollation_Number : SQLiteFunction
        {
            public override int Compare(string x, string y)
            {
                int ix, iy;
                // Text that is not an integer counts as 0, so abc sorts equal to 0 and -1 sorts
                // before both. 10 sorts after 9, unlike plain text order.
                if (!int.TryParse(x, out ix))
                    ix = 0;
                if (!int.TryParse(y, out iy))
                    iy = 0;
                if (ix == iy) return 0;
                if (ix > iy) return 1;
                return -1;
            }
        }
    }
}
