/*
 * Serializable preview entry holding a display URL, a second display URL, a position, a zone and
 * two further strings, hd and ds. ToString writes a small JSON-style text holding only u, p and t.
 */
using System;
using System.Linq;
using System.Text;
using Pro.ServicesAPI.ServicesDeploy;


namespace Pro.BidSogou.ServicesDeploy
{
    /// <summary>
    /// 搜狗预览对象
    /// </summary>
    [Serializable]
    public class MPreviewItem
    {
        #region 字段

        private string _displayUrl;
        private string _chinaDisplayUrl;

        /// <summary>
        /// Defaults are zone Top and position 0, with both URLs empty rather than null.
        /// </summary>
        private ZoneType _zone;
        private int _position;

        /// <summary>
        /// Not set in the constructor, so these stay null until assigned.
        /// </summary>
        private string _hd;
        private string _ds;
        #endregion

        #region 构造函数

        /// <summary>
        /// 搜狗预览对象
        /// </summary>
        public MPreviewItem()
        {
            _displayUrl = string.Empty;
            _chinaDisplayUrl = string.Empty;

            _position = 0;
            _zone = ZoneType.Top;
        }

        #endregion

        #region 属性
        /// <summary>
        /// 预览地址
        /// </summary>
        public string u
        {
            get { return _displayUrl; }
            set { _displayUrl = value; }
        }

        /// <summary>
        /// 预览中国地址
        /// </summary>
        public string cu
        {
            get { return _chinaDisplayUrl; }
            set { _chinaDisplayUrl = value; }
        }

        /// <summary>
        /// 位置
        /// </summary>
        public int p
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// 区域
        /// </summary>
        public ZoneType t
        {
            get { return _zone; }
            set { _zone = value; }
        }

        public string hd
        {
            get { return _hd; }
            set { _hd = value; }
        }

        public string ds
        {
            get { return _ds; }
            set { _ds = value; }
        }
        #endregion

        #region

        /// <summary>
        /// Implements the to string method.
        /// </summary>
        /// <returns>A <see cref="string"/> instance.</returns>
        public override string ToString()
        {
            // Builds the text by hand with no escaping of u. p and t are written as quoted
            // strings, and t uses the enum's ToString. Example: u "a.com", p 2, t Top gives
            // {"u":"a.com","p":"2","t":"Top"}. cu, hd and ds are left out.
            StringBuilder str = new StringBuilder("{");
            str.Append(@"""u"":""");
            str.Append(u);
            str.Append(@""",""p"":""");
            str.Append(p);
            str.Append(@""",""t"":""");
            str.Append(t);
            str.Append(@"""}");
            return str.ToString();
       
        }
        #endregion
    }
}
