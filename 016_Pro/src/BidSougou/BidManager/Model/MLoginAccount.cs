/*
 * Holds one bidding-account login record: credentials, channel, state, balance, refresh interval,
 * error counters and the times it last ran and logged in. Its identity is ItemId, the account name
 * followed by the channel name. ToString, GetHashCode and Equals all use ItemId, so hash sets and
 * dictionaries treat two instances with the same name and channel as one account.
 */
using System;
using Pro.BidSogou.BidManager.Enum;

namespace Pro.BidSogou.BidManager.Model
{
    public class MLoginAccount
    {
        //账户类型
        public AccountLoginType LoginType { get; set; }

        //账户来源--是分析图还是实时出价
        public AccountChannelType ChannelType { get; set; }

        //账户状态
        public AccountState Status { get; set; }


        //账户ID
        public long AccountID{
            get{
                return accountId;
            }
        }
        /// <summary>
        /// Set only by the constructor and not part of identity, so two equal accounts may still
        /// carry different IDs.
        /// </summary>
        private long accountId = 0;

        //账户名称
        public string AccountName { get; set; }

        //账户密码
        public string Password { get; set; }

        //账户手机
        public string Phone { get; set; }

        //http://work.sogou.com/marketing/interface/v3/APIPasswordService.html
        //账户密码修改API验证问题
        public int QuestionID { get; set; }
        public string Question { get; set; }

        public double Balance { get; set; }

        //自动刷新账户间隔时间 小时  秒  计算完后做性转换
        public double Interval { get; set; }


        //错误次数
        public int ErrorCount { get; set; }

        //记录最近时间内的预覆盖请求次数
        public int RequestDelayNumber { get; set; }
       
        //执行时间
        public DateTime ExecTime { get; set; }
        public DateTime LoginTime { get; set; }
        public bool IsDeleted { get; set; }
       
        public MLoginAccount(string accountName, AccountChannelType channelType,long accountId)
        {
            AccountName = accountName;
            ChannelType = channelType;

            this.accountId = accountId;

            // Both times start a day back rather than at now, so a new account already looks as if
            // it last ran and logged in a day ago.
            this.ExecTime = DateTime.Now.AddDays(-1);
            this.LoginTime = DateTime.Now.AddDays(-1);


        }

        public string ItemId { get { return AccountName + ChannelType.ToString(); } }

        public override string ToString()
        {
            return this.ItemId;
        }

        public override int GetHashCode()
        {
         return this.ToString().GetHashCode();
        }


        public override bool Equals(object obj)
        {
            // Compares string forms, so any object whose ToString gives the same name-plus-channel
            // text, including a plain string, counts as equal.
            return obj != null && obj.ToString()==this.ToString();
        }
    }
}
