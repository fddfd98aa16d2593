/*
 * Changes the match type of a set of keywords. The user picks one of three match types. Confirm
 * builds one update item per keyword, grouped by account. The Cpc service is then called once per
 * account with that account's auth header. When a call reports no failures, the new type is copied
 * into the local keyword store and the bidding store.
 */
using System.Collections.Generic;
using Pro.API;
using Pro.API.Sogou;
using Pro.API.Sogou.CpcService;
using Pro.Bll.Bidding;
using Pro.Bll.Sogou;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using Pro.Model.Bidding;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;
using Pro.Model;
using System;
using System.Windows;
using Pro.Log;
using System.Linq;
using Pro.Model.Common;
using Pro.API.Sogou.Common;
using Pro.API.Sogou.Services;

namespace Pro.ProBiddingAd.Sogou.Editor
{
    public partial class KeywordMathTypeEdit : FixedWindow
    {
        /// <summary>
        /// Its Type picks the grouping path in Btn_Sure_Click; for Account, its Key is parsed as
        /// the account id.
        /// </summary>
        private DBKey aDBKey;
        private List<string> KeywordIds = new List<string>();
        private DBKey aDBKeyBid = new DBKey { Type = DBType.SogouBidding };
        public KeywordMathTypeEdit(DBKey dbkey, List<string> keywordids)
        {
            aDBKey = dbkey;
            this.KeywordIds = keywordids;
            this.InitializeComponent();
            this.Btn_Cancle.Click += new RoutedEventHandler(Btn_Cancle_Click);
            this.Btn_Sure.Click += new RoutedEventHandler(Btn_Sure_Click);
            this.Label_keyword_num.Content = keywordids.Count;
            InitControl();
        }

        private void InitControl()
        {
            this.CBox_MathType.ItemsSource =
                GetMatchTypeSource();
            CBox_MathType.SelectedValuePath = "Value";
            CBox_MathType.DisplayMemberPath = "Text";

            // Index 0 is Default, the first entry of GetMatchTypeSource.
            CBox_MathType.SelectedIndex = 0;
        }

        /// <summary>
        /// Each Value is the enum cast to int; Btn_Sure_Click reads it back with MyConvert.ToInt
        /// and sends it as matchType.
        /// </summary>
        private List<MyItem> GetMatchTypeSource()
        {
            return new List<MyItem>
            {
                 new  MyItem
                {
                    Text = SogouEnum.MatchType.Default.GetAttachBinderData(),
                    Value =(int)SogouEnum.MatchType.Default
                },

                 new MyItem
                {
                    Text = SogouEnum.MatchType.AbsoluteRule.GetAttachBinderData(),
                    Value =(int)SogouEnum.MatchType.AbsoluteRule
                },

                 new MyItem
                {
                    Text = SogouEnum.MatchType.BroadRule.GetAttachBinderData(),
                    Value =(int)SogouEnum.MatchType.BroadRule
                },
            };
        }

        private void Btn_Cancle_Click(object sender,RoutedEventArgs e)
        {

            DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Groups the keywords by account, since the service is called once per account with that
        /// account's auth header. For any key type other than Account and Bid (the page's nodes), the
        /// dictionary stays empty and the dialog closes as successful without a service call.
        /// </summary>
        private void Btn_Sure_Click(object sender,RoutedEventArgs e)
        {
            //按账户存储需要更新的匹配模式
            var _temp = new Dictionary<long, List<CpcType>>();
            //需要修改的匹配模式
            var mItem =this.CBox_MathType.SelectedItem as MyItem;
            // With nothing selected, the click does nothing and the dialog stays open.
            if (mItem == null)
            {
                return;
            }
            int targetMatchType = MyConvert.ToInt(mItem.Value);

            if (aDBKey.Type == DBType.Account)
            {
                var accountId = MyConvert.ToLong(aDBKey.Key);
                _temp[accountId] = new List<CpcType>();

                foreach (var item in KeywordIds)
                {
                    var tmp_type = new CpcType();
                    tmp_type.cpcId = MyConvert.ToLong(item);
                    // The Specified flags follow the XmlSerializer pattern, so the optional id and
                    // match type are written into the request.
                    tmp_type.cpcIdSpecified = true;
                    tmp_type.matchType = targetMatchType;
                    tmp_type.matchTypeSpecified = true;

                    _temp[accountId].Add(tmp_type);
                }

            }
            else if (aDBKey.Type == DBType.Bid)
            {
                //首先需要将关键词accountid分组
                var bid=BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid,KeywordIds);
                // No bidding records for these ids means there is nothing to group, so the dialog
                // stays open after the message.
                if(bid==null||bid.Count<=0){
                    MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }

                foreach (var item in bid)
                {
                    // Lists are created when an account first appears; for example, keywords 1 and
                    // 2 under account A and 3 under B give two lists and two service calls.
                    if(!_temp.ContainsKey(item.AccountId)){
                        _temp[item.AccountId]=new List<CpcType>();
                    }

                    var tmp_type = new CpcType();
                    tmp_type.cpcId = item.KeywordId;
                    tmp_type.cpcIdSpecified = true;
                    tmp_type.matchType = targetMatchType;
                    tmp_type.matchTypeSpecified = true;
 
                    _temp[item.AccountId].Add(tmp_type);
                }
            }

            upKeywordMatchTypes(_temp);
        }

        /// <summary>
        /// Calls the service once per account and mirrors successful updates locally. A failure
        /// report shows a message and moves on to the next account. An exception is logged and
        /// rethrown, which stops the loop and skips the close.
        /// </summary>
        private void upKeywordMatchTypes(Dictionary<long, List<CpcType>> _temp)
        {
            MyResHeader res = new MyResHeader();
            foreach (var acountid in _temp.Keys)
            {
                res = new MyResHeader();
                var tmp = _temp[acountid].ToArray();
                try
                {
                    var authheader = BiddingSogouInstance.getAuthHeader(acountid);
                    ServiceCpc sck = new ServiceCpc(authheader);
                    // tmp is passed by ref, so the loop below reads the array the service hands
                    // back, not only what was sent.
                    res = sck.UpdateCpc(ref tmp);
                   

                    //没有错误信息
                    if (res.failures == null)
                    {
                        List<Pro.Model.Sogou.MKeyWord> tmpMKeywordList = new List<Pro.Model.Sogou.MKeyWord>();
                        List<Pro.Model.Bidding.MBidding> tmpBidding = new List<Pro.Model.Bidding.MBidding>();
                        foreach (var item in tmp)
                        {
                            
                            var matchType = item.matchType;

                            var mKeyword = new Pro.Model.Sogou.MKeyWord();
                            mKeyword.SetKeyWordID(item.cpcId);
                            // The int match type is cast back to the Sogou enum and stored as both
                            // current and backup value.
                            mKeyword.MatchType = (SogouEnum.MatchType)matchType;
                            mKeyword.IsMatchType = true;
                            mKeyword.MatchTypeBackup = (SogouEnum.MatchType)matchType;

                            tmpMKeywordList.Add(mKeyword);

                            var tmp_bid = new MBidding();
                            tmp_bid.SetKeywordId(item.cpcId);
                            tmp_bid.MatchType = matchType;
                            tmp_bid.IsMatchType = true;

                            tmpBidding.Add(tmp_bid);
                        }
                        //更改本地匹配模式
                        BKeyword.UpdateByKeywordid(new DBKey() { Type = DBType.Sogou, Key = acountid.ToString() },
                            tmpMKeywordList);

                        // The same keywords are updated in the bidding store; IsMatchType is set
                        // on each record.
                        BBidding.UpdatePrice(new DBKey() { Type = DBType.SogouBidding }, tmpBidding);

                    }
                    else
                    {

                        MessageDialog.Show("关键词匹配模式更新失败", "提示信息", MessageBoxButton.OK);

                    }
                }
                catch (System.Exception ex)
                {
                    MyLog.SogouAPI.Print.Error("ServiceKeyword.UpdateKeywordMatchType错误：", ex);
                    throw ex;
                }
            }

            // Reached after every account has been handled, including accounts whose update
            // reported failures.
            DialogResult = true;
            this.Close();
        }

    }
}
