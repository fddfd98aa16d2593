/*
 * Holds the parsed search-ad preview for one keyword, with separate lists for top, bottom and
 * right-side ads, and judges whether that parse is complete. The constructor gives every list an
 * empty instance so ValidEffective can read Count at once, and the setters swap in other lists.
 * ValidEffective settles the no-ad case first. It then walks the top, bottom and right lists in
 * turn and stops at the first item that lacks a display address, or a description when asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pro.BidQH360.Platform
{
    /// <summary>
    /// 预览信息页面
    /// </summary>
    [Serializable]
    public class MPreviewSemAd
    {
        String _keyword;
        List<MPreviewSemAdItem> _rightAds;
        List<MPreviewSemAdItem> _topAds;
        List<MPreviewSemAdItem> _bottomAds;

        public MPreviewSemAd()
        {
            _rightAds = new List<MPreviewSemAdItem>();
            _topAds = new List<MPreviewSemAdItem>();
            _bottomAds = new List<MPreviewSemAdItem>();
        }

        /// <summary>
        /// 关键字
        /// </summary>
        public String k { get => _keyword; set => _keyword = value; }




        /// <summary>
        /// 顶部行所有竞价
        /// </summary>
        public List<MPreviewSemAdItem> left { get => _topAds; set => _topAds = value; }

        /// <summary>
        /// 底部所有竞价
        /// </summary>
        public List<MPreviewSemAdItem> leftb { get => _bottomAds; set => _bottomAds = value; }


        /// <summary>
        /// 右侧竞价
        /// </summary>
        public List<MPreviewSemAdItem> right { get => _rightAds; set => _rightAds = value; }

        /// <summary>
        /// The page the ads were read from (null when the preview service sent none).
        /// </summary>
        public String html { get; set; }

        /// <summary>
        /// 有没有效，有广告就等爬取3秒
        /// </summary>
        /// <returns></returns>
        public bool ValidEffective(bool isDesc = true,bool isEmpty = true)
        {
            // When all three lists are empty the result is the inverse of isEmpty: with the
            // default true an ad-free page fails, and with false it passes.
            if (this.left.Count <= 0 && this.leftb.Count <= 0 && this.right.Count <= 0)
            {
                //关键词本来就没有广告
                if (isEmpty == false)
                    return true;
                else
                    return false;
            }

            foreach (var item in left)
            {
                // Example: an item with u and cu set but an empty hd fails when isDesc is true and
                // passes when it is false; IsNullOrEmpty treats null and empty alike.
                if (string.IsNullOrEmpty(item.u) || string.IsNullOrEmpty(item.cu))
                    return false;

                if (isDesc == true)
                    if (string.IsNullOrEmpty(item.hd) || string.IsNullOrEmpty(item.ds))
                        return false;

            }

            foreach (var item in leftb)
            {
                if (string.IsNullOrEmpty(item.u) || string.IsNullOrEmpty(item.cu))
                    return false;

                if (isDesc == true)
                    if (string.IsNullOrEmpty(item.hd) || string.IsNullOrEmpty(item.ds))
                        return false;

            }

            foreach (var item in right)
            {
                if (string.IsNullOrEmpty(item.u) || string.IsNullOrEmpty(item.cu))
                    return false;

                if (isDesc == true)
                    if (string.IsNullOrEmpty(item.hd) || string.IsNullOrEmpty(item.ds))
                        return false;

            }
            // Reached only when every item in all three lists passed.
            return true;

        }
    }
}
