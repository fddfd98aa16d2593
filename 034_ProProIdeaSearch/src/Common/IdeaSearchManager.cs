/*
 * Runs one background search over a word list and hands the ads it finds to callers of
 * ReadPoolData one at a time. DoSearch resets all static state through InitPoolData, which also
 * stops any earlier worker. It then starts a worker that crawls search pages and afterwards,
 * unless stopped or over MaxDataCount, queries the API with a Baidu account. Both phases turn ads
 * into MIdea records and add them through WritePoolData to DataPool, skipping title-plus-URL
 * duplicates. ReadPoolData takes items from DataPool, records them in a rotating remember queue,
 * and replays that queue once the pool is empty and both phases have ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Common;
using Pro.PromotePlatformBaidu;
using RequestResult = Pro.ProBiddingAd.Common.RequestResult;
using System.Threading;
using System.Web;
using System.Diagnostics;
using Pro.ProIdeaSearch.Model;
using Pro.Log;
using Pro.ProBiddingAd.Baidu.Common;
using Pro.API;
using Pro.API.Baidu;
using Pro.ProjectInterfaces;
using Pro.Bll;
 

namespace Pro.ProIdeaSearch.Common
{
    internal class IdeaSearchManager
    {
        /// <summary>
        /// Only one worker exists at a time; InitPoolData stops the current one before DoSearch
        /// replaces it.
        /// </summary>
        private static Thread workThread = null;


        /// <summary>
        /// 前端需要查询的词
        /// </summary>
        private static List<string> searchWords = new List<string>();
        /// <summary>
        /// 外部调用终止
        /// </summary>
        private static bool needStop = false;
        /// <summary>
        /// 创意数据读取锁
        /// </summary>
        private static string DataPoolLock = MyTools.NewGuid();
        /// <summary>
        /// 爬虫抓取状态变量
        /// </summary>
        private static bool searchTaskRuning = false;
        /// <summary>
        /// API查询状态变量
        /// </summary>
        private static bool apiTaskRuning = false;
        /// <summary>
        /// 博弈缓冲区
        /// </summary>
        private static List<MIdea> DataPool = new List<MIdea>();
        
        /// <summary>
        /// 已获取数据，重复数据验证用
        /// </summary>
        private static Dictionary<string, MIdea> DicIdeas = new Dictionary<string, MIdea>();
        /// <summary>
        /// 抓取到的创意总数
        /// </summary>
        private static int poolToTalCount = 0;


#region 双锁
        /// <summary>
        /// A token pair for write sessions. InitPoolData sets A to a fresh value while resetting
        /// and copies it to B when done, and WritePoolData adds data only while they match. Because
        /// both happen under DataPoolLock, they differ only if InitPoolData throws midway, for
        /// example when words is null and Distinct fails. New data is then dropped until the next
        /// successful reset.
        /// </summary>
        private static string DicWriteTokenA= MyTools.NewGuid(),DicWriteTokenB=DicWriteTokenA;
 #endregion


        /// <summary>
        /// 内部操作用百度账号
        /// </summary>
        private static AInfo mAccount = null;



        /// <summary>
        /// 爬虫抓取的页数，1～3
        /// </summary>
        public static int PageCount = 1;
        /// <summary>
        /// 创意抓取上限，影响程序频繁请求
        /// </summary>
        public static int MaxDataCount = 400;
        /// <summary>
        /// 线程间隔，单位毫秒
        /// </summary>
        public static int ThreadDelety = 1000;
        /// <summary>
        /// 线程数量
        /// </summary>
        public static int ThreadCount = 1;
        /// <summary>
        /// 获取当前百度账号
        /// </summary>
        public static Func<AInfo> GetBaiduAccount;
        /// <summary>
        /// 返回前台推广使用百度账号
        /// </summary>
        public static Action<AInfo> CallbackBaiduAccount;

        #region Start Work
        /// <summary>
        /// Fetches the PC search page for word and leaves SearchResult with at most one bean. The
        /// bean is added only when the request completed with non-empty HTML whose parse contains
        /// SEM ads; a set needStop gives an empty list without any request.
        /// </summary>
        private static void _SerachExtent(string word, int pageno, out List<SearchResultBean> SearchResult)
        {
            SearchResult = new List<SearchResultBean>();
            // needStop is shared by all loops. It is set by StopSearch, by a failed InitPoolData
            // and by WritePoolData at the limit, and cleared only at the end of a successful
            // InitPoolData.
            if (needStop)
            {
                return;
            }
            //1.请求抓取
            IdeaExtentContext ctx = new IdeaExtentContext();
            ctx.SingleKeyword = word;
            ctx.PageNo = pageno;
            ctx.PageCount = 1;

            RequestResult result = MySearch.SearchHtmlPc(word);
            if (result.State == RequestState.Completed
                && !string.IsNullOrEmpty(result.Html))
            {
                //2.Html格式化
                SearchResultBean resultBean = HtmlParsing.GetSearchResultBean(word, result.Html);
                if (resultBean.IsHaveSemAd())
                {
                    SearchResult.Add(resultBean);
                }
            }
        }

        /// <summary>
        /// Converts each bean's top, inline and right ads into MIdea records and writes each bean's
        /// batch to the pool under its keyword. Top ads are null-checked, HTML-decoded and trimmed;
        /// inline and right ads are decoded without trimming. Top and inline ads use the left rank
        /// mapping, right ads the right one. needStop is checked before each bean, so a stop can
        /// leave later beans unsaved.
        /// </summary>
        private static void _SaveSearchResult(List<SearchResultBean> SearchResult)
        {
            if (needStop)
            {
                SearchResult = new List<SearchResultBean>();
                return;
            }
            //3.处理结果集，并写入DataPool
            if (SearchResult != null && SearchResult.Count > 0)
            {
                List<MIdea> Ideas;
                string Keyword;
                foreach (var item in SearchResult)
                {
                    if (needStop)
                    {
                        return;
                    }
                    Ideas = new List<MIdea>();
                    Keyword = item.Keyword;
                    if (item.TopAds != null)
                    {
                        foreach (var ad in item.TopAds)
                        {
                            MIdea newIdea = new MIdea();
                            if (!string.IsNullOrEmpty(ad.HeadLine))
                                newIdea.IdeaTitle = HttpUtility.HtmlDecode(ad.HeadLine).Trim();

                            if (!string.IsNullOrEmpty(ad.Description))
                                newIdea.Description1 = HttpUtility.HtmlDecode(ad.Description).Trim();

                            if (!string.IsNullOrEmpty(ad.DisplayUrl))
                                newIdea.ShowUrl = ad.DisplayUrl.Trim();

                            if (!string.IsNullOrEmpty(Keyword))
                                newIdea.Keyword = HttpUtility.HtmlDecode(Keyword).Trim();
                            newIdea.Rank = PostionToRank(PostionType.Left, ad.Position);
                            Ideas.Add(newIdea);
                        }
                    }//page up

                    if (item.InlineAds != null)
                    {
                        foreach (var ad in item.InlineAds)
                        {

                            MIdea newIdea = new MIdea();
                            newIdea.IdeaTitle = HttpUtility.HtmlDecode(ad.HeadLine);
                            newIdea.Description1 = HttpUtility.HtmlDecode(ad.Description);
                            newIdea.ShowUrl = ad.DisplayUrl;
                            newIdea.Rank = PostionToRank(PostionType.Left, ad.Position);
                            newIdea.Keyword = HttpUtility.HtmlDecode(Keyword);
                            Ideas.Add(newIdea);
                        }
                    }
                    if (item.RightAds != null)
                    {
                        foreach (var ad in item.RightAds)
                        {

                            MIdea newIdea = new MIdea();
                            newIdea.IdeaTitle = HttpUtility.HtmlDecode(ad.HeadLine);
                            newIdea.Description1 = HttpUtility.HtmlDecode(ad.Description);
                            newIdea.ShowUrl = ad.DisplayUrl;
                            newIdea.Rank = PostionToRank(PostionType.Right, ad.Position);
                            newIdea.Keyword = HttpUtility.HtmlDecode(Keyword);
                            Ideas.Add(newIdea);
                        }
                    }
                    WritePoolData(Keyword, Ideas);
                }//foreach
            }
        }

        /// <summary>
        /// Makes PageCount passes over all words, one request per word per pass, with a
        /// ThreadDelety pause after each request. With PageCount 1, three words and the 1000 ms
        /// default, that is three requests about a second apart. needStop is checked before each
        /// word.
        /// </summary>
        private static void StartSearchTask(List<string> words)
        {
            if (words != null && words.Count > 0)
            {
                for (int i = 0; i < PageCount; i++)//外层循环遍历页面编号
                {
                    List<SearchResultBean> SearchResult;
                    foreach (var word in words)
                    {
                        if (needStop)
                        {
                            return;
                        }
                        _SerachExtent(word, i, out SearchResult);
                        if (SearchResult != null && SearchResult.Count > 0)
                        {
                            _SaveSearchResult(SearchResult);
                        }
                        Thread.Sleep(ThreadDelety);
                    }
                }
            }
        }

        /// <summary>
        /// Requires an account whose a, p and t values are all non-empty, and otherwise returns at
        /// once. For each pass and word it queries region codes 1000, 2000 and 4000 in turn with
        /// one reused context, saving each non-null result. An exception from GetADResult is not
        /// caught here and ends the whole API phase.
        /// </summary>
        private static void StartApiTask(List<string> words, AInfo _mAccount)
        {
            bool accValid = _mAccount != null && !string.IsNullOrEmpty(_mAccount.a) && !string.IsNullOrEmpty(_mAccount.p) && !string.IsNullOrEmpty(_mAccount.t);
            if (accValid == false)
            {
                return;
            }
            if (words != null && words.Count > 0)
            {
                for (int i = 0; i < PageCount; i++)//外层循环遍历页面编号
                {
                    
                    foreach (var word in words)
                    {
                        IdeaAPIExtent iae = new IdeaAPIExtent();
                        IdeaExtentContext ctx = new IdeaExtentContext();
                        ctx.KeywordList = new List<string>() { word };
                        ctx.PageNo = i;
                        ctx.UserName= _mAccount.a;
                        ctx.Password = _mAccount.p;
                        ctx.Token = _mAccount.t;
                        ctx.Region = 1000;
                        SearchResultBean resultBean = iae.GetADResult(ctx);
                        if (resultBean != null)
                        {
                            _SaveSearchResult(new List<SearchResultBean>() { resultBean });
                        }

                        ctx.Region = 2000;
                        resultBean = iae.GetADResult(ctx);
                        if (resultBean != null)
                        {
                            _SaveSearchResult(new List<SearchResultBean>() { resultBean });
                        }
                        
                        ctx.Region = 4000;
                        resultBean = iae.GetADResult(ctx);
                        if (resultBean != null)
                        {
                            _SaveSearchResult(new List<SearchResultBean>() { resultBean });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the stop flag, waits up to 5 s for the worker, then aborts it. If this is called
        /// from the worker itself, Join and Abort act on the current thread; the abort
        /// is caught and logged at debug level.
        /// </summary>
        private static void StopSearch()
        {
            try
            {
                // Set first so the worker's loops can exit on their own during the Join.
                needStop = true;

                if (workThread != null && workThread.IsAlive)
                {
                    workThread.Join(5000);
                }
                if (workThread != null && workThread.IsAlive)
                {
                    workThread.Abort();
                }
                workThread = null;
            }
            catch (ThreadAbortException abortex)
            {
                MyLog.IdeaSearch.Print.Debug("StopSearch Abort:",abortex);
            }
            catch (Exception ex)
            {
                MyLog.IdeaSearch.Print.Error("StopSearch Error", ex);
            }
        } 
        #endregion

        /// <summary>
        /// History of items already returned by ReadPoolData, guarded by RememberLock. Its size
        /// drives the MaxDataCount limit, and it is replayed once the pool runs dry.
        /// </summary>
        private static SafedQueue<MIdea> RememberQueue = new SafedQueue<MIdea>();
        private static string RememberLock = MyTools.NewGuid();
        /// <summary>
        /// Returns copies of the next count items and moves each original to the back, so the queue
        /// keeps its size. With [A, B, C] and count 2 it returns copies of A and B and leaves [C,
        /// A, B]. If count exceeds the size, items repeat, so [A, B] with count 3 gives A, B, A. An
        /// empty queue or a count of zero gives an empty list.
        /// </summary>
        private static List<MIdea> ReadRememberData(int count)
        {
            lock (RememberLock)
            {
                if (RememberQueue.Count() > 0 && count > 0)
                {
                    List<MIdea> newideas = new List<MIdea>();
                    for (int i = 0; i < count; i++)
                    {
                        var data = RememberQueue.Dequeue();
                        var newidea = new MIdea();
                        newidea.Copy(data);
                        //出队即入
                        newideas.Add( newidea);
                        RememberQueue.Enqueue(data);
                    }
                    return newideas;
                }
                else
                {
                    return new List<MIdea>();
                }
            }
        }
        /// <summary>
        /// Takes the lock once per item, so another thread may interleave its own items.
        /// </summary>
        private static void AddRememberData(List<MIdea> datas)
        {
            foreach (var data in datas)
            {
                AddRememberData(data);
            }
        }
        private static void AddRememberData(MIdea data)
        {
            lock (RememberLock)
            {
                RememberQueue.Enqueue(data);
            }
        }
        private static void ClearRememberData()
        {
            lock (RememberLock)
            {
                RememberQueue.Clear();
            }
        }
        private static int GetRememberDataCount()
        {
            int count = 0;
            lock (RememberLock)
            {
                count = RememberQueue.Count();
            }
            return count;
        }
        /// <summary>
        /// Shuffles the queue in place: it is drained, each item is inserted at a random index from
        /// 0 to the current list length, and the result is enqueued back. For A, B, C with picks 0,
        /// 0, 1 the list goes [A], [B, A], [B, C, A].
        /// </summary>
        private static void RandomRememberData()
        {
            lock (RememberLock)
            {
                if (RememberQueue.Count() > 0)
                {
                    var count = RememberQueue.Count();
                    List<MIdea> newideas = new List<MIdea>();
                    for (int i = 0; i < count; i++)
                    {
                        var data = RememberQueue.Dequeue();
                        newideas.Add(data);
                    }
                    List<MIdea> newideas2 = new List<MIdea>();
                    Random rand = new Random();
                    foreach (var item in newideas)
                    {
                        newideas2.Insert(rand.Next(newideas2.Count + 1), item);
                    }
                    foreach (var item in newideas2)
                    {
                        RememberQueue.Enqueue(item);
                    }
                }
            }
        }

        /// <summary>
        /// 创意数据池初始化
        /// </summary>
        private static void InitPoolData(List<string> words)
        {
            // Holds DataPoolLock for the whole reset, so WritePoolData calls, including ones from
            // the old worker, wait until it ends. StopSearch inside the lock may therefore block
            // for up to its join timeout. Duplicate words are removed before searching.
            try
            {
                lock (DataPoolLock)
                {
                    DicWriteTokenA = MyTools.NewGuid();
                    StopSearch();
                    searchWords = words;
                    searchWords = searchWords.Distinct().ToList();//去重，减少重复
                    DataPool.Clear();
                    DicIdeas.Clear();
                    poolToTalCount = 0;
                    ClearRememberData();
                    DicWriteTokenB = DicWriteTokenA;
                    needStop = false;
                }
            }
            catch (Exception ex)
            {
                // A failed reset leaves needStop set, so a worker started afterwards stops at its
                // first check.
                needStop = true;
                MyLog.IdeaSearch.Print.Error("InitPoolData Error", ex);
            }
        }

        /// <summary>
        /// 数据放入数据池
        /// </summary>
        /// <param name="newideas"></param>
        private static void WritePoolData(string keyword, List<MIdea> newideas)
        {
            // Deduplicates by IdeaTitle concatenated with ShowUrl against everything stored since
            // the last reset, including earlier items in the same batch. It then appends the
            // survivors to DataPool in order and raises poolToTalCount by their number.
            lock (DataPoolLock)
            {
                if (DicWriteTokenA == DicWriteTokenB)
                {
                    List<MIdea> newDatas = new List<MIdea>();//重复验证之后的
                    foreach (var newidea in newideas)
                    {
                        MIdea existData = null;
                        if (!DicIdeas.TryGetValue(newidea.IdeaTitle + newidea.ShowUrl, out existData))//若已获取过，则移除
                        {
                            newDatas.Add(newidea);
                            DicIdeas.Add(newidea.IdeaTitle + newidea.ShowUrl, newidea);
                        }
                    }
                    DataPool.AddRange(newDatas);
                    poolToTalCount += newDatas.Count;
                    // The limit counts items already handed out through ReadPoolData, not items
                    // waiting in the pool. Once it is reached the batch is still kept, but
                    // needStop ends the search.
                    if (GetRememberDataCount() >= MaxDataCount)//降低抓取频率
                    {
                        needStop = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 位置转换到排名
        /// </summary>
        /// <param name="type"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private static string PostionToRank(PostionType type, int position)
        {
            // Left positions 1 to 3 map to 5, 4 to 6 map to 4, and 7 or more map to 3. Right
            // positions 1 to 3 map to 2, and 4 or more map to 1. Anything else, such as position
            // 0, stays 0. The rank is returned as a string, so left position 5 gives "4".
            int result = 0;
            switch (type)
            {
                case PostionType.Left:
                    if (position >= 1 && position <= 3)
                    {
                        result = 5;
                    }
                    else if (position >= 4 && position <= 6)
                    {
                        result = 4;
                    }
                    else if (position >= 7)
                    {
                        result = 3;
                    }
                    break;
                case PostionType.Right:
                    if (position >= 1 && position <= 3)
                    {
                        result = 2;
                    }
                    else if (position >= 4)
                    {
                        result = 1;
                    }
                    break;
                default:
                    break;
            }
            return result.ToString();
        }
        /// <summary>
        /// 从数据池中读取目标数据
        /// </summary>
        /// <returns></returns>
        public static MIdea ReadPoolData()
        {
            // Polls up to 20 times, sleeping one second after each empty poll while either phase
            // is running, and returns null after about 20 seconds without data. A taken item is
            // added to the remember queue before it is returned.
            int time = 0;
            MIdea newidea = null;
            while (true)
            {
                if (time >= 20)
                {
                    return null;
                }
                lock (DataPoolLock)
                {
                    if (DataPool != null && DataPool.Count > 0)
                    {
                        newidea = DataPool[0];
                        DataPool.RemoveAt(0);
                        poolToTalCount--;
                    }
                }
                if (newidea == null)
                {
                    // The pool was empty under the lock but the count is now positive, so data
                    // arrived since; retry at once without sleeping or counting an attempt.
                    if (poolToTalCount > 0)
                    {
                        continue;//下次发现新数据就跳出
                    }
                    else if (searchTaskRuning == false && apiTaskRuning == false)
                    {
                        // Both phases are finished and nothing is pooled, so fall through to
                        // replaying history.
                        break;
                    }
                    else
                    {
                        Thread.Sleep(1000);
                        time++;
                    }
                }
                else
                {
                    //获取到数据则跳出，及时数据加入历史
                    AddRememberData(newidea);
                    return newidea;
                }
            }
            // Replays history: ReadRememberData(1) returns a copy of the oldest remembered item
            // and moves it to the back. Repeated calls cycle through everything handed out, so
            // with [A, B] the calls give A, B, A. With no history the result is null.
            var count = GetRememberDataCount();
            if (count > 0)
            {
                if (newidea != null)//否则加入返回数据，重新循环调用//上次及时数据加入历史
                {
                    AddRememberData(newidea);
                }
                var olds = ReadRememberData(1);
                newidea = olds[0];
                return newidea;
            }

            return null;
        }

        /// <summary>
        /// Resets state and starts a worker, so the call returns immediately and results are read
        /// through ReadPoolData. As a background thread, the worker does not keep the process
        /// alive.
        /// </summary>
        public static void DoSearch(List<string> words)
        {
            InitPoolData(words);
            workThread = new Thread(new ThreadStart(() =>
            {
                try
                {
                    searchTaskRuning = true;
                    StartSearchTask(searchWords);
                    // A stop during crawling ends the worker here; the finally still clears
                    // searchTaskRuning, and the API phase is skipped.
                    if (needStop)
                    {
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MyLog.IdeaSearch.Print.Error("拓展创意StartSearchTask 时失败：", ex);
                }
                finally
                {
                    searchTaskRuning = false;
                }

                try
                {
                    //超过数量则放弃API搜索
                    if (GetRememberDataCount() + poolToTalCount >= MaxDataCount)
                    {
                        return;
                    }
                    if (needStop)
                    {
                        return;
                    }
                    // mAccount is static, so an account found by an earlier search is reused
                    // directly and CallbackBaiduAccount is not called again.
                    if (mAccount != null)
                    {
                        apiTaskRuning = true;
                        StartApiTask(searchWords, mAccount);
                        return;
                    }

                    // The first entry of CurrentUserList is preferred; otherwise the
                    // GetBaiduAccount delegate is asked. A missing access token falls back to
                    // TokenLibrary.BaiduToken in both cases.
                    mAccount = new AInfo();
                    ISettingItem item = null;
                    if (BaiduGlobal.CurrentUserList != null && BaiduGlobal.CurrentUserList.Count > 0)//先用获取到的账户
                    {
                        item = BaiduGlobal.CurrentUserList[0];
                        mAccount.a = item.AccountName;
                        mAccount.p = item.AccountPassword;
                        mAccount.t = item.AccessToken;
                        if (string.IsNullOrEmpty(mAccount.t))
                        {
                            mAccount.t = TokenLibrary.BaiduToken;
                        }
                    }
                    else
                    {
                        if (GetBaiduAccount == null)
                        {
                            // mAccount ends null here, as it also does when the delegate returns
                            // null, so the next search looks for an account again.
                            mAccount = null;
                            return;
                        }

                        mAccount = GetBaiduAccount();
                        if (mAccount == null)
                        {
                            return;
                        }
                        if (string.IsNullOrEmpty(mAccount.t))
                        {
                            mAccount.t = TokenLibrary.BaiduToken;
                        }
                    }
                    BQueueAccount.AddAccount(mAccount.a, mAccount.p, AccountLoginType.HideAccount);
                    apiTaskRuning = true;
                    if (needStop)
                    {
                        return;
                    }
                    StartApiTask(searchWords, mAccount);
                    if (needStop)
                    {
                        return;
                    }

                    // The account is passed back only after an API phase that was not stopped.
                    if (CallbackBaiduAccount != null)
                    {
                        CallbackBaiduAccount(mAccount);
                    }
                }
                catch (Exception ex)
                {
                    MyLog.IdeaSearch.Print.Error("拓展创意StartApiTask 时失败：", ex);
                }
                finally
                {
                    apiTaskRuning = false;
                }

            })
                );
            workThread.IsBackground = true;
            workThread.Start();//启动下拉爬虫
        }
    }
}
