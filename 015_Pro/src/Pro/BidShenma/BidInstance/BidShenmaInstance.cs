using System;
using Jw.SDK;
using Jw.SDK.Feed.Huichuan;
using Jw.SDK.Feed.Huichuan.Model;
using Pro.Bidding.Enum;
using Pro.Bidding.Interface;
using Pro.Bidding.Model;
using Pro.Bidding.Model.Parameter;
using Pro.BidShenma.Common;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidShenma.BidInstance
{
    /// <summary>
    /// 神马平台的出价实例：在搜索结果页上查关键词的排名、在平台上改关键词的出价（经神马推广平台的接口 Jw.SDK.Feed.Huichuan）。
    /// 账户的核对已在下载与任务生成时做过，这里直接通过；计划、推广组或关键词在平台上暂停时（关键词已删除时亦然），这一轮出价结束。
    /// 程序的计划是平台的 Group，推广组是平台的 Plan（014 DataMethods.ListEvent 如此存放）。
    /// </summary>
    public class BidShenmaInstance : IBidInterface
    {
        public ECompleteStatus GetVerifyAccount(ParaAccount paraAccount) => ECompleteStatus.Succeed;

        public ECompleteStatus GetVerifyCampaign(ParaPlan paraPlan)
        {
            ReturnArray<GroupInfo> r = Group.List(paraPlan.AccountId, new[] { paraPlan.PlanId });
            if (r == null || r.Status != Return.EReturnStatus.Success) return ECompleteStatus.CampaignStateError;
            return r.Datas != null && r.Datas.Length > 0 && r.Datas[0].Pause == true ? ECompleteStatus.已暂停 : ECompleteStatus.Succeed;
        }

        public ECompleteStatus GetVerifyAdGroup(ParaGroup paraGroup)
        {
            ReturnArray<PlanInfo> r = Plan.List(paraGroup.AccountId, new[] { paraGroup.GroupId }, EIdType.planId);
            if (r == null || r.Status != Return.EReturnStatus.Success) return ECompleteStatus.AdGroupStateError;
            return r.Datas != null && r.Datas.Length > 0 && r.Datas[0].Paused == true ? ECompleteStatus.已暂停 : ECompleteStatus.Succeed;
        }

        public ECompleteStatus GetIdeaUrls(ParaIdea paraIdea) => ECompleteStatus.Succeed;

        public ECompleteStatus GetVerifyKeyword(ParaKeyword paraKeywrod)
        {
            ReturnArray<KeywordInfo> r = Keyword.List(paraKeywrod.AccountId, new[] { paraKeywrod.KeywordId }, EIdType.keywordId);
            if (r == null || r.Status != Return.EReturnStatus.Success) return ECompleteStatus.KeywordStateError;
            if (r.Datas == null || r.Datas.Length == 0) return ECompleteStatus.Deleted;
            return r.Datas[0].Pause == true ? ECompleteStatus.已暂停 : ECompleteStatus.Succeed;
        }

        public bool VerifyKeywordExist(long accountid, long keywordid)
        {
            ReturnArray<KeywordInfo> r = Keyword.List(accountid, new[] { keywordid }, EIdType.keywordId);
            return r != null && r.Datas != null && r.Datas.Length > 0;
        }

        /// <summary>关键词在搜索结果页上的位置：排在顶部的第几位；不展示时为 None。</summary>
        public ECompleteStatus GetAdPostionWebManager(ParaWebAdPostion para)
        {
            try
            {
                if (para.MCancle != null && para.MCancle.IsCancle) return ECompleteStatus.CancleEntringQ;
                int rank = SearchResult.Rank(para.AccountId, para.KeywordId, para.Keyword);
                para.ResultPostion = rank > 0
                    ? new MAdPostion { Postion = EPostionType.Top, Ranking = rank, Keyword = para.Keyword }
                    : new MAdPostion { Postion = EPostionType.None, Keyword = para.Keyword };
                return ECompleteStatus.Succeed;
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidInstance.Print.Error("查询关键词排名出错：" + para.Keyword, ex);
                return ECompleteStatus.FailUnkonw;
            }
        }

        public ECompleteStatus GetAdPostionSearchEngine(ParaSearchAdPostion para)
        {
            return GetAdPostionWebManager(para);
        }

        /// <summary>在平台上改关键词的出价。</summary>
        public ECompleteStatus UpdateKeywodPrice(ParaUpdateKPrice para)
        {
            try
            {
                if (para.MCancle != null && para.MCancle.IsCancle) return ECompleteStatus.CancleEntringQ;
                ReturnArray<KeywordInfo> r = Keyword.Edit(para.AccountId, new[] { new KeywordEdit { KeywordId = para.KeywordId, Price = (double)para.KeywordPrice } });
                if (r == null || r.Status != Return.EReturnStatus.Success || r.Datas == null || r.Datas.Length == 0) return ECompleteStatus.KeywordNullity;
                para.Keywordstatus = r.Datas[0].Status ?? 0;
                return ECompleteStatus.Succeed;
            }
            catch (Exception ex)
            {
                BidShenmaLog.BidInstance.Print.Error("修改关键词出价出错：" + para.KeywordId, ex);
                return ECompleteStatus.FailUnkonw;
            }
        }
    }
}
