/*
 * Declares enums for HTTP request methods, products, software types and zone display modes, each
 * member given an explicit number.
 */
using System.Drawing.Imaging;
using System.Web;


namespace Pro.ServicesAPI.ServicesDeploy
{
    /// <summary>
    /// 请求方式
    /// </summary>
    public enum RequestMethod
    {
        /// <summary>
        /// GET is zero, so an unset RequestMethod value reads as GET.
        /// </summary>
        GET = 0,
        HEAD = 1,
        POST = 2,
        PUT = 3,
        DELETE = 4,
        TRACE = 5,
        OPTIONS = 6
    }
    /// <summary>
    /// 产品
    /// </summary>
    public enum EProduct
    {
        bidbaidu = 0
    }
    /// <summary>
    /// 软件类型
    /// </summary>
    public enum ESoftType
    {
        Baidu = 0,
        /// <summary>
        /// Numbers group in hundreds: 0, then 100 and 101, then 200.
        /// </summary>
        Dianding_Miredor = 100,
        Dianding_XiaoLuEditor = 101,

        Wolong = 200,
    }
    /// <summary>
    /// 座 显示方式
    /// </summary>
    public enum ZoneType
    {
        Top = 0,
        Bottom = 1,
        Right = 2,
        Inline = 3,
        Brand = 4
    }
}
