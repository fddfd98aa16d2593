using System;

namespace Pro.Common.Tools
{
    /// <summary>
    /// 文件扩展名
    /// </summary>
    [Serializable]
    public enum FileExtension
    {
        /// <summary>
        /// .rar文件
        /// </summary>
        RAR = 8297,

        /// <summary>
        /// .zip文件
        /// </summary>
        ZIP = 8075,

        /// <summary>
        /// GZIP, like the others, identifies a type by the file's leading bytes; keep its value
        /// unchanged.
        /// </summary>
        GZIP = 31139,

        /// <summary>
        /// .csv文件
        /// </summary>
        CSV = 7368,

        /// <summary>
        /// 文件合法
        /// </summary>
        VALIDFILE = 9999999
    }
}
