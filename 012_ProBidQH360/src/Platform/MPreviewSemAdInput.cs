/*
 * Bundles what one preview parse needs: the keyword and page HTML given to the constructor, plus
 * option flags that each start false and a file path that starts null.
 */
namespace Pro.BidQH360.Platform
{
    public class MPreviewSemAdInput
    {
        string _keyword;
        string _html;
        bool _isParsingDesc;

        /// <summary>
        /// Only the keyword and HTML are set here; IsParsingDesc reads its backing field, which
        /// stays false until assigned.
        /// </summary>
        public MPreviewSemAdInput(string strkeyword, string strHtml)
        {  
            _keyword = strkeyword;
            _html = strHtml;

        }


        public bool IsMBHtml { get; set; } = false;


        /// <summary>
        /// 是否传true，如果没有广告，不等待3s去刷新页面
        /// </summary>
        public bool IsVaildEmptyAd { get; set; } = false;


        /// <summary>
        /// 是否完整的验证3行描述
        /// </summary>
        public bool IsVaildDesc { get; set; } = false;

        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword { get => _keyword; set => _keyword = value; }

       
        /// <summary>
        /// Html页面
        /// </summary>
        public string Html { get => _html; set => _html = value; }

        /// <summary>
        /// 是否解析提审简介
        /// </summary>
        public bool IsParsingDesc { get => _isParsingDesc; set => _isParsingDesc = value; }

        /// <summary>
        /// Html文件
        /// </summary>
        public string HtmlFullFile { get; set; }
    }
}
