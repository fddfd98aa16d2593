/*
 * Account-loading state reached after account info is fetched without failures. It keeps a helper
 * that fills four pairs of labels, enabled count beside total count, for plans, groups, keywords
 * and ideas from an MAccountInfo.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Pro.API;
using Pro.API.Baidu;
using Pro.Model.Common;

namespace Pro.DeskTopVip.ApplicationLayer.Baidu.User
{
    class ItemCountState : ILoadUser
    {
        /// <summary>
        /// The labels are passed by ref but only their Content is set, so each caller's label
        /// receives the number directly.
        /// </summary>
        private void ShowCountContent(MAccountInfo info, ref Label lbNumberPlanEnabled, ref Label lbNumberPlanCount, ref Label lbNumberGroupEnabled, ref Label lbNumberGroupCount, ref Label lbNumberKeywordEnabled, ref Label lbNumberKeywordCount, ref Label lbNumberIdeaEnabled, ref Label lbNumberIdeaCount)
        {
            lbNumberPlanEnabled.Content = info.PlanCountStart;
            lbNumberPlanCount.Content = info.PlanCount;

            lbNumberGroupEnabled.Content = info.GruopCountStart;
            lbNumberGroupCount.Content = info.GroupCount;

            lbNumberKeywordEnabled.Content = info.KeywordCountStart;
            lbNumberKeywordCount.Content = info.KeywordCount;

            lbNumberIdeaEnabled.Content = info.IdeaCountStart;
            lbNumberIdeaCount.Content = info.IdeaCount;
        }

        public void Handle(LoadUserContext context)
        {

        }
    }
}
