/*
 * Lists four platforms numbered 0 to 3, each tagged through AttachBinderData with a Chinese label.
 */
using Pro.Common;
using Pro.Common.Attributes;
namespace Pro.ServicesAPI.Model.Data
{
    public enum PlatEnum
    {
        [AttachBinderData("百度平台")]
        Baidu = 0,
        [AttachBinderData("360平台")]
        QH360 = 1,
        [AttachBinderData("搜狗平台")]
        Sogou = 2,
        [AttachBinderData("神马平台")]
        Shenma = 3,
    }
}
