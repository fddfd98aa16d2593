// Stand-in for the 360 search-ad platform (the server behind Jwsem.qh360api): an in-memory store of accounts, plans, groups, keywords, ideas, tags, competitor bids and report rows that the caller or a test feeds in; it answers only from what it holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jwsem.qh360api.InMemory
{
    public class PlatformAccount
    {
        public long Id;
        public string UserName;
        public string Password;
        public double Balance;
        public double Budget;
        public double TotalCost;
        public double TotalPay;
        public string Regions = string.Empty;
        public string ExcludeIps = string.Empty;
        public string Domains = string.Empty;
        public string RegDomain = string.Empty;
        public string Status = "ACTIVE";
        /// <summary>
        /// API calls the account has left today, as the platform reports it.
        /// </summary>
        public long Quota;
    }

    public class PlatformCampaign
    {
        public long Id;
        public long AccountId;
        public string Name;
        public double Budget;
        public string Status = "enable";
        public string Region = string.Empty;
        public double MobilePriceRate = 1;
    }

    public class PlatformGroup
    {
        public long Id;
        public long CampaignId;
        public string Name;
        public double Price;
        public string Status = "enable";
    }

    public class PlatformKeyword
    {
        public long Id;
        public long GroupId;
        public string Word;
        public double Price;
        public string MatchType = "exact";
        public string Status = "enable";
        public string OnlineStatus = "ACTIVE";
        public string DestinationUrl = string.Empty;
        public string MobileDestinationUrl = string.Empty;
        public List<long> TagIds = new List<long>();
    }

    public class PlatformIdea
    {
        public long Id;
        public long GroupId;
        public string Title;
        public string Description1;
        public string Description2;
        public string DestinationUrl;
        public string DisplayUrl;
        public string Status = "enable";
    }

    public class PlatformTag
    {
        public long Id;
        public long AccountId;
        public string Title;
    }

    public class PlatformReportRow
    {
        public long KeywordId;
        public DateTime Date;
        public string Device = "computer";
        public string Province = string.Empty;
        public long Views;
        public long Clicks;
        public double TotalCost;
    }

    /// <summary>
    /// The platform's data and rules: a password login hands out a token; every service call must
    /// carry a live token of the account it touches; a keyword's rank for a query is 1 plus the
    /// number of competitor bids above its price (not shown when its price is under the floor).
    /// </summary>
    public static class QH360Platform
    {
        public const int ErrorWrongPassword = Common.ErrorCodes.WrongPassword;
        public const int ErrorUnknownUser = Common.ErrorCodes.UnknownUser;
        public const int ErrorTokenInvalid = Common.ErrorCodes.TokenInvalid;
        public const int ErrorNotFound = Common.ErrorCodes.NotFound;
        public const int ErrorBadValue = Common.ErrorCodes.BadValue;

        private static readonly object sync = new object();
        private static long nextId = 1000;
        private static readonly Dictionary<long, PlatformAccount> accounts = new Dictionary<long, PlatformAccount>();
        private static readonly Dictionary<long, PlatformCampaign> campaigns = new Dictionary<long, PlatformCampaign>();
        private static readonly Dictionary<long, PlatformGroup> groups = new Dictionary<long, PlatformGroup>();
        private static readonly Dictionary<long, PlatformKeyword> keywords = new Dictionary<long, PlatformKeyword>();
        private static readonly Dictionary<long, PlatformIdea> ideas = new Dictionary<long, PlatformIdea>();
        private static readonly Dictionary<long, PlatformTag> tags = new Dictionary<long, PlatformTag>();
        private static readonly Dictionary<string, List<double>> rivalBids = new Dictionary<string, List<double>>();
        private static readonly List<PlatformReportRow> reportRows = new List<PlatformReportRow>();
        private static readonly Dictionary<string, long> tokens = new Dictionary<string, long>();

        /// <summary>
        /// Lowest price the platform shows an ad for.
        /// </summary>
        public static double MinShowPrice = 0.3;

        public static object SyncRoot { get { return sync; } }

        public static void Reset()
        {
            lock (sync)
            {
                accounts.Clear(); campaigns.Clear(); groups.Clear(); keywords.Clear(); ideas.Clear();
                tags.Clear(); rivalBids.Clear(); reportRows.Clear(); tokens.Clear();
            }
        }

        public static long NewId()
        {
            lock (sync) return ++nextId;
        }

        #region feeding
        public static PlatformAccount AddAccount(PlatformAccount account)
        {
            lock (sync)
            {
                if (account.Id <= 0) account.Id = ++nextId;
                accounts[account.Id] = account;
                return account;
            }
        }

        public static PlatformCampaign AddCampaign(PlatformCampaign campaign)
        {
            lock (sync)
            {
                if (campaign.Id <= 0) campaign.Id = ++nextId;
                campaigns[campaign.Id] = campaign;
                return campaign;
            }
        }

        public static PlatformGroup AddGroup(PlatformGroup group)
        {
            lock (sync)
            {
                if (group.Id <= 0) group.Id = ++nextId;
                groups[group.Id] = group;
                return group;
            }
        }

        public static PlatformKeyword AddKeyword(PlatformKeyword keyword)
        {
            lock (sync)
            {
                if (keyword.Id <= 0) keyword.Id = ++nextId;
                keywords[keyword.Id] = keyword;
                return keyword;
            }
        }

        public static PlatformIdea AddIdea(PlatformIdea idea)
        {
            lock (sync)
            {
                if (idea.Id <= 0) idea.Id = ++nextId;
                ideas[idea.Id] = idea;
                return idea;
            }
        }

        public static PlatformTag AddTag(PlatformTag tag)
        {
            lock (sync)
            {
                if (tag.Id <= 0) tag.Id = ++nextId;
                tags[tag.Id] = tag;
                return tag;
            }
        }

        /// <summary>
        /// Other advertisers' bids on a query (word), which decide the ranks the platform reports.
        /// </summary>
        public static void SetRivalBids(string word, params double[] prices)
        {
            lock (sync) rivalBids[word] = prices.ToList();
        }

        public static void AddReportRow(PlatformReportRow row)
        {
            lock (sync) reportRows.Add(row);
        }
        #endregion

        #region sign-in
        /// <summary>
        /// Checks the user's password and hands out a new token; the failure code otherwise.
        /// </summary>
        public static string Login(string userName, string password, out int errorCode, out long accountId)
        {
            lock (sync)
            {
                accountId = 0;
                PlatformAccount account = accounts.Values.FirstOrDefault(a => string.Equals(a.UserName, userName, StringComparison.Ordinal));
                if (account == null) { errorCode = ErrorUnknownUser; return null; }
                if (!string.Equals(account.Password, password, StringComparison.Ordinal)) { errorCode = ErrorWrongPassword; return null; }
                string token = Guid.NewGuid().ToString("N");
                tokens[token] = account.Id;
                errorCode = 0;
                accountId = account.Id;
                return token;
            }
        }

        /// <summary>
        /// The account a token belongs to, or null when the token is unknown.
        /// </summary>
        public static PlatformAccount Authenticate(string token)
        {
            lock (sync)
            {
                long id;
                if (string.IsNullOrEmpty(token) || !tokens.TryGetValue(token, out id)) return null;
                PlatformAccount account;
                return accounts.TryGetValue(id, out account) ? account : null;
            }
        }

        public static void RevokeTokens()
        {
            lock (sync) tokens.Clear();
        }
        #endregion

        #region reading
        public static List<PlatformCampaign> CampaignsOf(long accountId)
        {
            lock (sync) return campaigns.Values.Where(c => c.AccountId == accountId).OrderBy(c => c.Id).ToList();
        }

        public static List<PlatformGroup> GroupsOf(long campaignId)
        {
            lock (sync) return groups.Values.Where(g => g.CampaignId == campaignId).OrderBy(g => g.Id).ToList();
        }

        public static List<PlatformKeyword> KeywordsOf(long groupId)
        {
            lock (sync) return keywords.Values.Where(k => k.GroupId == groupId).OrderBy(k => k.Id).ToList();
        }

        public static List<PlatformIdea> IdeasOf(long groupId)
        {
            lock (sync) return ideas.Values.Where(i => i.GroupId == groupId).OrderBy(i => i.Id).ToList();
        }

        public static List<PlatformTag> TagsOf(long accountId)
        {
            lock (sync) return tags.Values.Where(t => t.AccountId == accountId).OrderBy(t => t.Id).ToList();
        }

        public static PlatformCampaign Campaign(long id)
        {
            lock (sync) { PlatformCampaign c; return campaigns.TryGetValue(id, out c) ? c : null; }
        }

        public static PlatformGroup Group(long id)
        {
            lock (sync) { PlatformGroup g; return groups.TryGetValue(id, out g) ? g : null; }
        }

        public static PlatformKeyword Keyword(long id)
        {
            lock (sync) { PlatformKeyword k; return keywords.TryGetValue(id, out k) ? k : null; }
        }

        public static PlatformTag Tag(long id)
        {
            lock (sync) { PlatformTag t; return tags.TryGetValue(id, out t) ? t : null; }
        }

        /// <summary>
        /// Account that owns a keyword (through its group and plan), 0 when unknown.
        /// </summary>
        public static long AccountOfKeyword(long keywordId)
        {
            lock (sync)
            {
                PlatformKeyword k; PlatformGroup g; PlatformCampaign c;
                if (!keywords.TryGetValue(keywordId, out k) || !groups.TryGetValue(k.GroupId, out g) || !campaigns.TryGetValue(g.CampaignId, out c)) return 0;
                return c.AccountId;
            }
        }

        public static long AccountOfGroup(long groupId)
        {
            lock (sync)
            {
                PlatformGroup g; PlatformCampaign c;
                if (!groups.TryGetValue(groupId, out g) || !campaigns.TryGetValue(g.CampaignId, out c)) return 0;
                return c.AccountId;
            }
        }

        /// <summary>
        /// Price the keyword bids: its own, else its group's.
        /// </summary>
        public static double BidOf(PlatformKeyword keyword)
        {
            lock (sync)
            {
                if (keyword.Price > 0) return keyword.Price;
                PlatformGroup g;
                return groups.TryGetValue(keyword.GroupId, out g) ? g.Price : 0;
            }
        }

        /// <summary>
        /// Rank of the account's ad for a query: 1 + the competitor bids above its best keyword
        /// price for that word; 0 when the account has no shown keyword for it.
        /// </summary>
        public static int RankOf(long accountId, string word)
        {
            lock (sync)
            {
                double best = -1;
                foreach (PlatformKeyword k in keywords.Values)
                {
                    if (!string.Equals(k.Word, word, StringComparison.Ordinal) || AccountOfKeyword(k.Id) != accountId) continue;
                    if (k.Status == "pause") continue;
                    best = Math.Max(best, BidOf(k));
                }
                if (best < MinShowPrice) return 0;
                List<double> rivals;
                if (!rivalBids.TryGetValue(word, out rivals)) return 1;
                return 1 + rivals.Count(p => p > best);
            }
        }

        public static List<PlatformReportRow> ReportRows(long accountId, DateTime from, DateTime to)
        {
            lock (sync)
                return reportRows.Where(r => r.Date.Date >= from.Date && r.Date.Date <= to.Date && AccountOfKeyword(r.KeywordId) == accountId)
                                 .OrderBy(r => r.Date).ThenBy(r => r.KeywordId).ToList();
        }
        #endregion
    }
}
