/*
 * Hooks the handlers of one shared DataMethods instance to the SDK's account, group, plan, idea
 * and keyword events, so that data the SDK raises gets saved.
 */
using Jw.SDK;

namespace Pro.BidShenma.Bll
{
    /// <summary>
    /// 数据管理，调用sdk保存数据
    /// </summary>
    public class DataManager
    {
        private static DataMethods dataMethods = new DataMethods();

        /// <summary>
        /// Must run before the SDK calls whose results should be saved. Each call adds another
        /// subscription, so calling it twice makes every handler run twice per event.
        /// </summary>
        public static void Init()
        {
            Jw.SDK.Feed.Huichuan.Account.InfoEvent  += new DataRoutedEventHandler<Jw.SDK.Feed.Huichuan.Model.AccountInfo>(dataMethods.InfoEvent);
            Jw.SDK.Feed.Huichuan.Group.ListEvent   += new DataRoutedEventHandler<Jw.SDK.Feed.Huichuan.Model.GroupInfo>(dataMethods.ListEvent);
            Jw.SDK.Feed.Huichuan.Plan.ListEvent    += new DataRoutedEventHandler<Jw.SDK.Feed.Huichuan.Model.PlanInfo>(dataMethods.ListEvent);
            Jw.SDK.Feed.Huichuan.Idea.ListEvent    += new DataRoutedEventHandler<Jw.SDK.Feed.Huichuan.Model.IdeaInfo>(dataMethods.ListEvent);
            Jw.SDK.Feed.Huichuan.Keyword.ListEvent += new DataRoutedEventHandler<Jw.SDK.Feed.Huichuan.Model.KeywordInfo>(dataMethods.ListEvent);
            Jw.SDK.Feed.Huichuan.Group.DeleteEvent += new DataRoutedEventHandler<long>(dataMethods.DeletePlanEvent);
            Jw.SDK.Feed.Huichuan.Plan.DeleteEvent += new DataRoutedEventHandler<long>(dataMethods.DeleteGroupEvent);
            Jw.SDK.Feed.Huichuan.Idea.DeleteEvent += new DataRoutedEventHandler<long>(dataMethods.DeleteIdeaEvent);
            Jw.SDK.Feed.Huichuan.Keyword.DeleteEvent += new DataRoutedEventHandler<long>(dataMethods.DeleteKeywordEvent);
        }
    }
}
