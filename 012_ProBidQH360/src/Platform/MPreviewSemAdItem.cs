/*
 * Describes one ad in the preview: its display address, Chinese display address, position, zone,
 * two description lines and a flag. ValidEffective in the preview class rejects an item when u or
 * cu is null or empty, and also when hd or ds is null or empty if descriptions are checked.
 */
using Pro.ServicesAPI.ServicesDeploy;
using System;

namespace Pro.BidQH360.Platform
{
    /// <summary>
    /// 预览信息页面
    /// </summary>
    [Serializable]
    public class MPreviewSemAdItem
    {
        string _displayUrl;
        string _chinaDisplayUrl;
        ZoneType _zone;
        int _position;

        /// <summary>
        /// Both addresses start empty, the position at 0 and the zone at Top, while hd and ds start
        /// null, so a new item fails a description check until they are filled.
        /// </summary>
        public MPreviewSemAdItem()
        {
            _displayUrl = string.Empty;
            _chinaDisplayUrl = string.Empty;
            _position = 0;
            _zone = ZoneType.Top;
        }

        /// <summary>
        /// 显示地址
        /// </summary>
        public string u { get => _displayUrl; set => _displayUrl = value; }

        /// <summary>
        /// 中文的显示地址
        /// </summary>
        public string cu { get => _chinaDisplayUrl; set => _chinaDisplayUrl = value; }

        /// <summary>
        /// 广告位置
        /// </summary>
        public int p { get => _position; set => _position = value; }

        /// <summary>
        /// 区域
        /// </summary>
        public ZoneType t { get => _zone; set => _zone = value; }

        /// <summary>
        /// 标题简介1
        /// </summary>
        public string hd { get; set; }

        /// <summary>
        /// 标题简介2
        /// </summary>
        public string ds { get; set; }

        /// <summary>
        /// 是否是违规广告
        /// </summary>
        public bool ic { get; set; } = false;
    }

}
