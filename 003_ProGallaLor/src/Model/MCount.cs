/*
 * Holds six counters, for plans, groups, keywords, ideas, sublinks and mobile sublinks. Each
 * property only stores and returns its backing field. There is no validation, so negative values
 * are accepted. There is no change notification, so a bound view is not told when a count changes.
 * All counters start at zero.
 */
namespace Pro.GallaLor.Model
{
    public class MCount
    {
        private long plans;
        /// <summary>
        /// 推广计划数量
        /// </summary>
        public long Plans
        {
            get { return plans; }
            set
            {
                plans = value;
            }
        }

        private long groups;
        /// <summary>
        /// 推广组数量
        /// </summary>
        public long Groups
        {
            get { return groups; }
            set
            {
                groups = value;
            }
        }

        private long keywords;
        /// <summary>
        /// 关键词数量
        /// </summary>
        public long Keywords
        {
            get { return keywords; }
            set
            {
                keywords = value;
            }
        }

        private long ideas;
        /// <summary>
        /// 创意数量
        /// </summary>
        public long Ideas
        {
            get { return ideas; }
            set
            {
                ideas = value;
            }
        }

        private long sublinks;
        /// <summary>
        /// 流量卡数量
        /// </summary>
        public long Sublinks
        {
            get { return sublinks; }
            set { sublinks = value; }
        }

        /// <summary>
        /// MSubklins is spelled as shown in the public name, so any binding or reflection lookup
        /// must use this exact spelling.
        /// </summary>
        private long mSubklins;
        /// <summary>
        /// 移动端流量卡
        /// </summary>
        public long MSubklins
        {
            get { return mSubklins; }
            set { mSubklins = value; }
        }
    }
}
