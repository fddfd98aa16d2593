using Pro.Common;
using Pro.Common.Attributes;
namespace Pro.ProPreventMaliciousClick
{
    /// <summary>
    /// API访问地址
    /// </summary>
    public enum ProAgainstAPIUrl
    {
        /// <summary>
        /// 管理后台访问主
        /// </summary>
        [AttachBinderDataAttribute("http://admin.example/")]
        HostURL,
        /// <summary>
        ///  PC防恶意点击设置开关
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/openFxMalice.json")]
        openFxMalice,
        /// <summary>
        /// 获取IP用户黑名单信息
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getUserIpBlacklist.json")]
        getUserIpBlacklist,
        /// <summary>
        /// PC防恶意点击设置参数
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/setFxMaliceParams.json")]
        setFxMaliceParams,
        /// <summary>
        /// 获取PC防恶意点击参数
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getFxMaliceParams.json")]
        getFxMaliceParams,
        /// <summary>
        /// 根据IP用户添加黑名单信息
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/addIpUserBlacklist.json")]
        addIpUserBlacklist,
        /// <summary>
        /// 获取拦截数统计
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getInterceptCount.json")]
        getInterceptCount,
        /// <summary>
        /// 获取拦截次数统计（按天）
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getInterceptCountByDay.json")]
        getInterceptCountByDay,
        /// <summary>
        /// 获取拦截列表
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getInterceptList.json")]
        getInterceptList,
        /// <summary>
        /// 获取黑名单
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getAllBlacklist.json")]
        getAllBlackList,
        /// <summary>
        /// 生成吸费代码前端跳转地址
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getFxMaliceCode.json")]
        getFxMaliceCode,
        /// <summary>
        /// 获取防恶意点击的信息
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/checkFxMaliceStatus.json")]
        checkFxMaliceStatus,
        /// <summary>
        /// 检查是否是旧代码
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/checkIsOld.json")]
        checkIsOld,
        /// <summary>
        /// 获取IP黑名单信息
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getVisitorInfo.json")]
        getVisitorInfo,
        /// <summary>
        /// 生成吸费代码
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getFxMaliceJsCode.json")]
        getFxMaliceJsCode,
        /// <summary>
        /// 将IP用户加入IP白名单
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/addIpToWhiteList.json")]
        addIpToWhiteList,
        /// <summary>
        /// 从白名单移除IP
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/deleteIpFromWhitelist.json")]
        deleteIpFromWhitelist,
        /// <summary>
        /// 获取IP白名单信息
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getIpWhiteList.json")]
        getIpWhiteList,
        /// <summary>
        /// 获取IP列表
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/getVisitor.json")]
        getVisitor,
        /// <summary>
        /// 从黑名单中移除
        /// </summary>
        [AttachBinderDataAttribute("api/fx/malice/deleteIpFromBacklist.json")]
        deleteIpFromBacklist

    }
}
