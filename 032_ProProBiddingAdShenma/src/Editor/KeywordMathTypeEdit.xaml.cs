/*
 * Changes the match type of a set of keywords in bulk through the Shenma API and mirrors the
 * change locally. The constructor shows how many ids it received and fills the combo box with five
 * MatchType entries, each carrying the enum's integer as its value. On confirm, the keywords are
 * grouped by account. Under a Shenma key every id goes to the one account named by the key. Under
 * a Bidding key the bidding records are looked up and grouped by their own AccountId.
 * upKeywordMatchTypes then sends each group to KeywordService and writes the keywords the service
 * returns into the keyword and bidding stores before closing with DialogResult true.
 */
using Pro.API.Shenma;
using Pro.API.Shenma.Model;
using Pro.API.Shenma.MyEnum;
using Pro.Bll.Bidding;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using Pro.Log;
using Pro.Model;
using Pro.Model.Bidding;
using Pro.Model.Common;
using static Pro.Model.Enum.ShenmaEnum;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Pro.ProBiddingAd.Shenma.Editor
{
    public partial class KeywordMathTypeEdit : FixedWindow
    {
        /// <summary>
        /// The caller's key picks the branch in Btn_Sure_Click: with a Shenma key, Key holds a
        /// single account id; with a Bidding key, the account comes from each bidding record.
        /// </summary>
        private DBKey aDBKey;
        private List<string> KeywordIds = new List<string>();
        /// <summary>
        /// Used only to look up bidding records by keyword id; the later bidding update builds its
        /// own Bidding key.
        /// </summary>
        private DBKey aDBKeyBid = new DBKey() { Type = DBType.Bidding };

        public KeywordMathTypeEdit(DBKey dbkey, List<string> keywordids)
        {
            aDBKey = dbkey;
            KeywordIds = keywordids;
            InitializeComponent();
            Btn_Cancle.Click += Btn_Cancle_Click;
            Btn_Sure.Click += Btn_Sure_Click;
            // Shows the number of ids passed in, with duplicates counted, not the number that will
            // actually be updated.
            Label_keyword_num.Content = keywordids.Count;
            InitControl();
        }

        private void InitControl()
        {
            CBox_MathType.ItemsSource = GetMatchTypeSource();
            // These paths must match MyItem's Value and Text properties, because Btn_Sure_Click
            // reads SelectedItem as MyItem.
            CBox_MathType.SelectedValuePath = "Value";
            CBox_MathType.DisplayMemberPath = "Text";
            CBox_MathType.SelectedIndex = 0;
        }

        private List<MyItem> GetMatchTypeSource()
        {
            return new List<MyItem>()
            {
                new MyItem() { Text = EnumExtensions.GetAttachBinderData(MatchType.Exact), Value = (int)MatchType.Exact },
                new MyItem() { Text = EnumExtensions.GetAttachBinderData(MatchType.Phrase), Value = (int)MatchType.Phrase },
                new MyItem() { Text = EnumExtensions.GetAttachBinderData(MatchType.PhraseExact), Value = (int)MatchType.PhraseExact },
                new MyItem() { Text = EnumExtensions.GetAttachBinderData(MatchType.PhraseSynonym), Value = (int)MatchType.PhraseSynonym },
                new MyItem() { Text = EnumExtensions.GetAttachBinderData(MatchType.Broad), Value = (int)MatchType.Broad }
            };
        }

        private void Btn_Cancle_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Btn_Sure_Click(object sender, RoutedEventArgs e)
        {
            Dictionary<long, List<MKeywordInfo>> keywordsByAccount = new Dictionary<long, List<MKeywordInfo>>();
            MyItem selected = CBox_MathType.SelectedItem as MyItem;
            if (selected == null)
            {
                return;
            }
            // Value holds the MatchType as an int, for example (int)MatchType.Exact, and it is
            // sent to the API as that number.
            int matchType = MyConvert.ToInt(selected.Value);
            // With any other key type the dictionary stays empty, and upKeywordMatchTypes then
            // only closes the dialog with DialogResult true.
            if (aDBKey.Type == DBType.Shenma)
            {
                // For example, Key "123" puts every id under account 123 in one request.
                long accountId = MyConvert.ToLong(aDBKey.Key);
                keywordsByAccount[accountId] = new List<MKeywordInfo>();
                foreach (string keywordId in KeywordIds)
                {
                    MKeywordInfo info = new MKeywordInfo();
                    info.keywordId = MyConvert.ToLong(keywordId);
                    info.matchType = matchType;
                    keywordsByAccount[accountId].Add(info);
                }
            }
            else if (aDBKey.Type == DBType.Bidding)
            {
                // Ids with no bidding record do not appear in the result, so they are left out of
                // the update.
                List<MBiddingAll> biddings = BBidding.GetMBiddingAllByKeywordIds(aDBKeyBid, KeywordIds);
                if (biddings == null || biddings.Count <= 0)
                {
                    MessageDialog.Show("没有找到需要更改的关键词", "提示信息", MessageBoxButton.OK);
                    return;
                }
                foreach (MBiddingAll bidding in biddings)
                {
                    // For example, records from accounts 1, 1 and 2 make two groups, {1: two
                    // keywords, 2: one keyword}, and each group is sent in its own call.
                    if (!keywordsByAccount.ContainsKey(bidding.AccountId))
                    {
                        keywordsByAccount[bidding.AccountId] = new List<MKeywordInfo>();
                    }
                    MKeywordInfo info = new MKeywordInfo();
                    info.keywordId = bidding.KeywordId;
                    info.matchType = matchType;
                    keywordsByAccount[bidding.AccountId].Add(info);
                }
            }
            upKeywordMatchTypes(keywordsByAccount);
        }

        private void upKeywordMatchTypes(Dictionary<long, List<MKeywordInfo>> _temp)
        {
            foreach (long accountId in _temp.Keys)
            {
                List<MKeywordInfo> keywords = _temp[accountId];
                if (keywords == null || keywords.Count == 0)
                {
                    return;
                }
                List<MKeywordInfo> updated = null;
                try
                {
                    // Each account gets its own auth header and service instance, because a
                    // request is sent under one account.
                    ShenmaAuthHeader authHeader = BiddingShenmaInstance.getAuthHeader(accountId);
                    KeywordService keywordService = new KeywordService(authHeader);
                    // updated is filled through ref with the keywords the service reports back.
                    // Only those are written locally, so the local stores follow what the API
                    // confirmed.
                    Result result = keywordService.updateKeyword(keywords, ref updated);
                    if (result.Status == ResultStatus.Success && updated != null && updated.Count > 0)
                    {
                        List<MKeyWord> keyWords = new List<MKeyWord>();
                        List<MBidding> biddings = new List<MBidding>();
                        foreach (MKeywordInfo info in updated)
                        {
                            // matchType and keywordId are read with .Value. A null there throws
                            // InvalidOperationException, which the catch below logs and rethrows.
                            int matchType = info.matchType.Value;
                            MKeyWord keyWord = new MKeyWord();
                            keyWord.SetKeyWordID(info.keywordId.Value);
                            keyWord.MatchType = (MatchType)matchType;
                            keyWord.IsMatchType = true;
                            keyWord.MatchTypeBackup = (MatchType)matchType;
                            keyWords.Add(keyWord);
                            MBidding bidding = new MBidding();
                            bidding.SetKeywordId(info.keywordId.Value);
                            bidding.MatchType = matchType;
                            bidding.IsMatchType = true;
                            biddings.Add(bidding);
                        }
                        // Keyword rows go to that account's own Shenma database, and bidding rows
                        // go to the shared Bidding database.
                        BKeyWord.UpdateByKeywordid(new DBKey() { Type = DBType.Shenma, Key = accountId.ToString() }, keyWords);
                        BBidding.UpdatePrice(new DBKey() { Type = DBType.Bidding }, biddings);
                    }
                    else
                    {
                        // After this message the loop moves on to the next account, and the dialog
                        // still closes with DialogResult true at the end.
                        MessageDialog.Show("关键词匹配模式更新失败", "提示信息", MessageBoxButton.OK);
                    }
                }
                catch (Exception ex)
                {
                    MyLog.ShenmaAPI.Print.Error("ServiceKeyword.UpdateKeywordMatchType错误：", ex);
                    // Rethrowing stops the remaining accounts and leaves the dialog open, while
                    // updates already made for earlier accounts stay in place.
                    throw;
                }
            }
            DialogResult = true;
            Close();
        }
    }
}
