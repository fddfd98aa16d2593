/*
 * Tracks the progress of batch price changes on groups and on keywords, then applies or discards
 * the result on the tree view. On each Updating call, the shared progressBar moves forward, the
 * changed item's key goes into ProgressArg.UpdatedKeys, and plan and group identifiers are added
 * to an anonymous-typed object kept in ProgressArg.Tag. On Complate, that object's group-to-plan
 * map goes to TreeViewManager, and the display and data are refreshed. On Cancel, the main tree is
 * reloaded from its root.
 */
using Pro.Common;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using System;
using System.Collections.Generic;

namespace Pro.ProShenma.Manager {
    public partial class ComandManager {
        #region 分组改价
        /// <summary>
        /// Updating carries the changed VGroup in Tag and the running count in CurrentNumber.
        /// </summary>
        void GroupModifyPriceCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel state = ar.AsyncState as MyAsyncCallbackModel;
            switch (state.State)
            {
                case MyAsyncCallbackModel.StateType.Updating:
                    progressBar.Value = state.CurrentNumber;
                    VGroup group = state.Tag as VGroup;
                    progressBar.ProgressArg.UpdatedKeys.Add(group.Groupuuid);
                    TreeViewManager.ModifyGroup(MKey, group, false);
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            // Created on the first update only. C# anonymous types with the same
                            // property names, types and order in one assembly are one type, so
                            // this object has the same type as the shape passed to ChangeType.
                            progressBar.ProgressArg.Tag = new { RepeatList = new Dictionary<string, string>(), FreshTreeList = new Dictionary<string, string>() };
                        }
                        // The second argument only supplies the shape, so the result can be used
                        // through the typed RepeatList and FreshTreeList members.
                        var tag = ChangeType(progressBar.ProgressArg.Tag, new { RepeatList = new Dictionary<string, string>(), FreshTreeList = new Dictionary<string, string>() });
                        string tags;
                        // Checking before Add keeps a second group from the same plan from
                        // throwing on a duplicate key. Groups g1 and g2 in plan p1 leave
                        // RepeatList as {p1: ""} and FreshTreeList as {g1: p1, g2: p1}.
                        if (!tag.RepeatList.TryGetValue(group.Planuuid, out tags))
                        {
                            tag.RepeatList.Add(group.Planuuid, "");
                        }
                        string tagll;
                        if (!tag.FreshTreeList.TryGetValue(group.Groupuuid, out tagll))
                        {
                            tag.FreshTreeList.Add(group.Groupuuid, group.Planuuid);
                        }
                    break;
                // Fills the bar and marks success before the collected tag is applied.
                case MyAsyncCallbackModel.StateType.Complate:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    GroupModifyPriceComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    // Nothing collected is applied on cancel; the tree is rebuilt from
                    // MainManager.TreeRootView and ReturnResult reports failure.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }
        void GroupModifyPriceComplete(MelriRio.Progress.ProgressHandler.ProgressArgs args)
        {
            // args.Tag must hold the object built during Updating; FreshTreeList maps each touched
            // group uuid to its plan uuid.
            var tag = ChangeType(args.Tag, new { RepeatList = new Dictionary<string, string>(), FreshTreeList = new Dictionary<string, string>() });
            TreeViewManager.AsyncSetBatchItemFlag(MKey, tag.FreshTreeList);
            MainManager.FreshDisplay(args);
            RefreshData(Pro.Model.Enum.DataType.Group);
        }
        #endregion
        
        #region 关键词改价
        /// <summary>
        /// Same flow as the group callback, but Tag is a VKeyWord and the tree is not modified per
        /// item.
        /// </summary>
        void KeywordModifyPriceCallback(IAsyncResult ar)
        {
            MyAsyncCallbackModel state = ar.AsyncState as MyAsyncCallbackModel;
            switch (state.State)
            {
                case MyAsyncCallbackModel.StateType.Updating:
                    progressBar.Value = state.CurrentNumber;
                    VKeyWord keyword = state.Tag as VKeyWord;
                    progressBar.ProgressArg.UpdatedKeys.Add(keyword.KeyWorduuid);
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new { RepeatList = new Dictionary<string, string>(), FreshTreeList = new Dictionary<string, string>() };
                        }
                        var tag = ChangeType(progressBar.ProgressArg.Tag, new { RepeatList = new Dictionary<string, string>(), FreshTreeList = new Dictionary<string, string>() });
                        string tags;
                        // Both maps are keyed by group uuid, so keywords in one group collapse
                        // into one entry. Keywords k1 and k2 in group g1 of plan p1 give {g1: p1}
                        // in each map, while UpdatedKeys holds k1 and k2.
                        if (!tag.RepeatList.TryGetValue(keyword.Groupuuid, out tags))
                        {
                            tag.RepeatList.Add(keyword.Groupuuid, keyword.Planuuid);
                        }
                        string tagll;
                        if (!tag.FreshTreeList.TryGetValue(keyword.Groupuuid, out tagll))
                        {
                            tag.FreshTreeList.Add(keyword.Groupuuid, keyword.Planuuid);
                        }
                    break;
                case MyAsyncCallbackModel.StateType.Complate:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    KeywordModifyPriceComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Cancel:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }
        void KeywordModifyPriceComplete(MelriRio.Progress.ProgressHandler.ProgressArgs args)
        {
            var tag = ChangeType(args.Tag, new { RepeatList = new Dictionary<string, string>(), FreshTreeList = new Dictionary<string, string>() });
            TreeViewManager.AsyncSetBatchItemFlag(MKey, tag.FreshTreeList);
            MainManager.FreshDisplay(args);
            RefreshData(Pro.Model.Enum.DataType.KeyWord);
        }
        #endregion
        
        #region token检测
            /// <summary>
            /// 当前帐户token检测缓存
            /// </summary>
            public static Dictionary<string, object> DicCheckAccessToken = new Dictionary<string, object>();
            /// <summary>
            /// Static, so this one generated value is shared by all ComandManager instances.
            /// </summary>
            public static string LockCheckAccessToken = MyTools.NewGuid();
        #endregion
    }
}
