/*
 * Holds the shared data for a Baidu search-and-extension run: credentials, token, cookies,
 * keywords, paging counters and collected results. Request hands the whole context to the current
 * IIdeaExtent state, which reads and updates these properties.
 */
using System.Collections.Generic;
using System.Net;

namespace Pro.PromotePlatformBaidu
{
    public class IdeaExtentContext
    {
       
        /// <summary>
        /// 初始化IdeaExtentContext
        /// </summary>
        public IdeaExtentContext()
        {
            // Collections start empty rather than null, so states can add to them directly.
            this.SearchResult = new List<SearchResultBean>();
            this.Cookies = new CookieCollection();
            this.KeywordList = new List<string>();
            // Placeholder {0} sits in the wd query field and {1} in pn; both must be filled by
            // formatting before the URL is requested.
            this.RequestUrl = "http://www.baidu.com/s?wd={0}&ie=utf-8&pn={1}&f=8";
        }
       
        /// <summary>
        /// 延伸状态
        /// </summary>
        public IIdeaExtent State
        {
            get;
            set;
        }

        /// <summary>
        /// 搜索结果
        /// </summary>
        public List<SearchResultBean> SearchResult
        {
            get;
            set;
        }

        /// <summary>
        /// 页面中所有cookies
        /// </summary>
        public CookieCollection Cookies
        {
            get;
            set;
        }

        /// <summary>
        /// PageCount, PageNo, Device and Region start at 0 until a state or caller sets them.
        /// </summary>
        public int PageCount
        {
            get;
            set;
        }

        public int PageNo
        {
            get;
            set;
        }

        /// <summary>
        /// 搜索的Url
        /// </summary>
        public string RequestUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 关键词
        /// </summary>
        public List<string> KeywordList
        {
            get;
            set;
        }

        /// <summary>
        /// 百度用户名
        /// </summary>
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// 百度密码
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// 请求百度时唯一标记
        /// </summary>
        public string Token
        {
            get;
            set;
        }

        /// <summary>
        /// 设备标记
        /// </summary>
        public int Device
        {
            get;
            set;
        }

        /// <summary>
        /// 地域标记
        /// </summary>
        public int Region
        {
            get;
            set;
        }

        public string SingleKeyword
        {
            get;
            set;
        }

        /// <summary>
        /// Does nothing while State is null. Because State is publicly settable and receives this
        /// context, it can replace State, so repeated calls can run different steps.
        /// </summary>
        public void Request()
        {
            if(State!=null)
            {
                this.State.Extent(this);
            }
        }
    }
    
}
