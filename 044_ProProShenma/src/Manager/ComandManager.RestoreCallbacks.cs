/*
 * Turns the progress notifications of each restore operation into progress-bar updates and tree
 * and grid refreshes, with one callback and one completion method per kind of record: keywords,
 * plans, site links, phone numbers and several advanced or promotional entries. Every callback
 * reads a MyAsyncCallbackModel from the IAsyncResult and switches on its State. Start clears the
 * main tree and rebinds it from the root view. Each Continue sorts one restored record into
 * ProgressArg.DeletedKeys or UpdatedKeys and builds up, in ProgressArg.Tag, the groups or plans it
 * affected. Complete fills the bar and calls the matching completion method, which validates those
 * groups, flags tree items, calls MainManager.FreshDisplay and then RefreshData. Complete relies
 * on the Tag state that the earlier Continue calls left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Common;
using Pro.Model.Shenma;
using Pro.Bll.Shenma;
using Pro.Model.Common;
using Pro.Model.Enum;
using MelriRio;

namespace Pro.ProShenma.Manager
{
    /// <summary>
    /// 搜索指令管理器
    /// </summary>
    public partial class ComandManager
    {
        #region 还原数据

        #region 关键词
        /// <summary>
        /// 关键词还原状态操作
        /// </summary>
        /// <param name="ar"></param>
        private void KeywordRestoreCallback(IAsyncResult ar)
        {
            // AsyncState must carry a MyAsyncCallbackModel. Its State names the phase being
            // reported, and for a Continue call its Tag holds the restored keyword record.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            // Each phase is handled separately. Start resets the tree, Continue records one
            // keyword, and Complete finishes the bar and runs KeywordRestoreComplete, which reads
            // what the Continue calls stored in ProgressArg.Tag.
            switch (result.State)
            {
                // CurrentNumber is cast to long for the bar. The bar therefore follows the count
                // reported by the restore and is never advanced here by its own increment.
                case MyAsyncCallbackModel.StateType.Continue:
                    {
                        #region 受影响的树节点

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record's own Tag field holds the data-handling status that decides
                        // which key list its uuid joins.
                        VKeyWord item = result.Tag as VKeyWord;

                        #region 删除

                        // The status is compared as an int with DataHandlerStatus.Delete. Any
                        // other status falls to the else branch and is counted as updated, not
                        // only an explicit update status.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            // DeletedKeys and UpdatedKeys live on the same ProgressArgs that is
                            // later passed to MainManager.FreshDisplay, so that call sees every
                            // uuid collected here.
                            progressBar.ProgressArg.DeletedKeys.Add(item.KeyWorduuid);
                        }

                        #endregion

                        #region 更新

                        else
                        {
                            //受影响的树节点
                            progressBar.ProgressArg.UpdatedKeys.Add(item.KeyWorduuid);
                        }

                        #endregion

                        #region 检查关键词重复 和 树节点需更新

                        // The pair of maps is created lazily on the first Continue call. Later
                        // records add to the same object, so the maps build up across the whole
                        // restore.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            // RepeatList holds the groups whose keywords must be re-checked for
                            // duplicates. FreshTreeList holds the groups whose tree items need
                            // refreshing. Both map a group uuid to a plan uuid.
                            progressBar.ProgressArg.Tag = new PKs<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>());
                        }

                        // ChangeType gets a fresh empty pair as its second argument.
                        // KeywordRestoreComplete reads ProgressArg.Tag back with the same call and
                        // the same kind of fallback.
                        PKs<Dictionary<string, string>, Dictionary<string, string>> Ks = ChangeType<PKs<Dictionary<string, string>, Dictionary<string, string>>>(progressBar.ProgressArg.Tag, new PKs<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>()));

                        #region 需检查重复的关键词

                        //添加
                        string value = "";
                        // Only the first keyword of each group is stored, and later ones keep that
                        // first plan uuid. For example, keywords in groups g1, g1 and g2 (plan p1)
                        // give RepeatList {g1: p1, g2: p1}, so validation later runs per group,
                        // not per keyword.
                        if (!Ks.RepeatList.TryGetValue(item.Groupuuid, out value))
                        {
                            // Dictionary.Add throws on an existing key. The TryGetValue check
                            // above keeps a repeated group from reaching this line.
                            Ks.RepeatList.Add(item.Groupuuid, item.Planuuid);
                        }

                        #endregion

                        #region 需更新的树节点

                        //添加
                        string FreshValue = "";
                        // FreshTreeList gets the same first-wins group-to-plan pairs as
                        // RepeatList. It is handed whole to TreeViewManager.AsyncSetBatchItemFlag,
                        // so its plan uuid values are used as well as its keys.
                        if (!Ks.FreshTreeList.TryGetValue(item.Groupuuid, out FreshValue))
                        {
                            Ks.FreshTreeList.Add(item.Groupuuid, item.Planuuid);
                        }

                        #endregion

                        #endregion
                        #endregion
                        break;
                    }
                // Complete sets the bar to MaxValue whatever the last CurrentNumber was, so the
                // bar ends full even if the reported count stopped short.
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        #region 刷新界面
                        progressBar.Value = progressBar.MaxValue;
                        // ReturnResult becomes true here, reversing the false set in the Start
                        // branch.
                        progressBar.ReturnResult = true;
                        // The completion work runs after the progress fields are set, and it
                        // depends on the maps built during the Continue calls.
                        KeywordRestoreComplete(progressBar.ProgressArg);
                        #endregion
                        break;
                    }
                // Start clears the main tree and reloads it from MainManager.TreeRootView before
                // any record arrives. The Continue flags and completion refreshes then apply to a
                // tree that has just been rebound.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                // An unrecognised State changes neither the bar nor ProgressArg.
                default:
                    break;
            }
        }

        /// <summary>
        /// 关键词还原完成
        /// </summary>
        /// <param name="args"></param>
        private void KeywordRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //重复关键词数据
            PKs<Dictionary<string, string>, Dictionary<string, string>> IncidentArg = ChangeType<PKs<Dictionary<string, string>, Dictionary<string, string>>>(args.Tag, new PKs<Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>()));

            //检查关键词重复
            if (IncidentArg.RepeatList.Count > 0)
            {
                // Duplicate checking gets only the distinct group uuids. If no Continue call added
                // anything, RepeatList is empty and BKeyWord.RepeatValidation is skipped, while
                // the tree flag call still runs with an empty FreshTreeList.
                BKeyWord.RepeatValidation(MKey, IncidentArg.RepeatList.Keys.ToList());
            }

            //跟新Tree
            TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg.FreshTreeList);

            #endregion


            //刷新
            MainManager.FreshDisplay(args);
            // The order is duplicate check, then tree flags, then FreshDisplay, and RefreshData
            // for keywords comes last.
            RefreshData(DataType.Keyword);
        }
        #endregion

        #region 计划、单元
        /// <summary>
        /// 计划和计划单元下载状态
        /// </summary>
        /// <param name="ar"></param>
        private void PlanRestoreCallback(IAsyncResult ar)
        {
            // Plans follow the same three-phase protocol as keywords. The difference is that
            // deletions remove dependent data, and updates change the tree, right away during the
            // Continue step.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;

            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VPlan, and its plan uuid is the only key used in
                        // both branches below.
                        VPlan item = result.Tag as VPlan; 

                        // Plans keep a PKs of three maps in Tag, created on the first Continue
                        // call. Only DeleteList is used in this file.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new PKs<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>(), new Dictionary<string, string>());
                        }

                        // Arg is read through ChangeType with an empty three-map fallback.
                        // PlanRestoreComplete reads DeleteList back the same way.
                        PKs<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>> Arg = ChangeType<PKs<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>>>(progressBar.ProgressArg.Tag, new PKs<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>(), new Dictionary<string, string>()));

                        #region 删除

                        // The status is compared as an int with DataHandlerStatus.Delete, and
                        // every other status is treated as an update.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            // For a deletion the uuid is recorded first. The plan's subordinate
                            // data is then removed at once through BPlan.PlanDeleteSubset, called
                            // with a one-element list, false and DataType.PlanAddition. The plan's
                            // own tree node is removed only at completion.
                            progressBar.ProgressArg.DeletedKeys.Add(item.Planuuid);

                            //移除下属数据
                            BPlan.PlanDeleteSubset(MKey,new List<string>{item.Planuuid }, false, DataType.PlanAddition);

                            //记录需要移除的计划ID
                            string DeleteValue = "";
                            // A plan reported as deleted more than once is stored once, with an
                            // empty value, so TreeViewManager.RemovePlan runs once per plan at
                            // completion.
                            if (!Arg.DeleteList.TryGetValue(item.Planuuid, out DeleteValue))
                            {
                                Arg.DeleteList.Add(item.Planuuid, "");
                            }
                        }

                           #endregion

                        #region 更新

                        else
                            {
                                // Updated plans are changed in the tree straight away through
                                // TreeViewManager.ModifyPlan. Deleted plans are instead collected
                                // and removed in PlanRestoreComplete.
                                progressBar.ProgressArg.UpdatedKeys.Add(item.Planuuid);

                                //更改状态
                            TreeViewManager.ModifyPlan(MKey, item);
                        }

                    
                     #endregion

                        break;
                    }
                // Complete fills the bar, sets ReturnResult to true and hands ProgressArg to
                // PlanRestoreComplete.
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // PlanRestoreComplete calls BPlan.RepeatValidation with MKey alone, not
                        // with a group list, because plans build no group map.
                        PlanRestoreComplete(progressBar.ProgressArg);
                        break;
                    }
                // Start clears and rebinds the tree exactly as in the keyword callback, so the
                // ModifyPlan calls made during Continue act on the rebound tree.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }

        }

        /// <summary>
        /// 计划和计划单元下载完成
        /// </summary>
        private void PlanRestoreComplete(ProgressArgs args)
        {
            //数据源指针
            PKs<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>> Arg = ChangeType<PKs<Dictionary<string, string>, Dictionary<string, string>, Dictionary<string, string>>>(args.Tag, new PKs<Dictionary<string, string>, Dictionary<string, string>,Dictionary<string, string>>(new Dictionary<string, string>(), new Dictionary<string, string>(), new Dictionary<string, string>()));

            //重复验证
            BPlan.RepeatValidation(MKey);

            //刷新UI
            MainManager.FreshDisplay(args);


            #region 删除树根节点

            //树根节点
            foreach (KeyValuePair<string, string> it in Arg.DeleteList)
            {
                // Tree nodes of deleted plans are removed only after FreshDisplay has run. If no
                // plan was deleted, DeleteList is empty and the loop does nothing.
                TreeViewManager.RemovePlan(MKey, it.Key);
            }

            #endregion

            // RefreshData for plans runs last, after validation, FreshDisplay and node removal.
            RefreshData(DataType.Plan);
        }
        #endregion

        #region 网站链接
        /// <summary>
        /// 网站链接还原
        /// </summary>
        /// <param name="ar"></param>
        private void SublinkRestoreCallback(IAsyncResult ar)
        {
            // Site links keep a plain Dictionary in ProgressArg.Tag instead of a PKs pair. One
            // group-uuid-to-plan-uuid map serves both tree flagging and validation.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VSublink. Its Sublinkuuid goes into the key
                        // lists and its Groupuuid and Planuuid go into the map.
                        VSublink item = result.Tag as VSublink;

                        // Only DataHandlerStatus.Delete, compared as an int, counts as deleted.
                        // Any other status adds the uuid to UpdatedKeys.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.Sublinkuuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.Sublinkuuid);

                        // The map is created on the first Continue call and reused for the rest of
                        // the restore.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // First-wins per group. Links in groups g1, g1 and g3 leave two entries,
                        // g1 and g3, each with the plan uuid of its first link.
                        if (!dict.TryGetValue(item.Groupuuid, out value))
                        {
                            dict.Add(item.Groupuuid, item.Planuuid);
                        }


                        break;
                    }
                // Complete fills the bar and sets ReturnResult to true before
                // SublinkRestoreComplete reads the map.
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        SublinkRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears and rebinds the tree and sets ReturnResult to false, the same as
                // the other callbacks.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 网站链接还原完成
        /// </summary>
        /// <param name="args"></param>
        private void SublinkRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string>;

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);
                

            #endregion
            // IncidentArg is read with as, so it is null when no Continue call created the map. In
            // that case the tree flag step and both validations are skipped, and only FreshDisplay
            // and RefreshData run.
            if (IncidentArg != null)
            {
                //重复
                BSublink.RepeatValidation(MKey, IncidentArg.Keys.ToList());

                //不支持手机浏览显示的
                BSublink.CountValidation(MKey, IncidentArg.Keys.ToList());
            }

            //刷新
            MainManager.FreshDisplay(args);
            // RefreshData for site links runs after FreshDisplay.
            RefreshData(DataType.Sublink);
        }
        #endregion

        #region 电话号码
        /// <summary>
        /// 电话号码还原
        /// </summary>
        /// <param name="ar"></param>
        private void PhoneRestoreCallback(IAsyncResult ar)
        {
            // Phone numbers use the same single-map scheme as site links, with VPhone records
            // keyed by Phoneuuid.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VPhone. Its Phoneuuid goes into the key lists
                        // and its group and plan uuids go into the map.
                        VPhone item = result.Tag as VPhone;

                        // Deleted phones go to DeletedKeys. Every other status goes to
                        // UpdatedKeys.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.Phoneuuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.Phoneuuid);

                        // The group map is created once, on the first Continue call, and then
                        // shared by all later phone records.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // Only the first phone seen in a group sets that group's plan uuid, and
                        // later phones of the group add nothing.
                        if (!dict.TryGetValue(item.Groupuuid, out value))
                        {
                            dict.Add(item.Groupuuid, item.Planuuid);
                        }


                        break;
                    }
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // PhoneRestoreComplete reads the map built above, after the bar has been
                        // set to MaxValue.
                        PhoneRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears and rebinds the tree before any phone record is reported.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 电话号码还原完成
        /// </summary>
        /// <param name="args"></param>
        private void PhoneRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string>;

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);


            #endregion
            // Just as for site links, a missing map means no tree flags and no duplicate or count
            // validation for phones. FreshDisplay and RefreshData still run.
            if (IncidentArg != null)
            {
                //重复
                BPhone.RepeatValidation(MKey, IncidentArg.Keys.ToList());

                //不支持手机浏览显示的
                BPhone.CountValidation(MKey, IncidentArg.Keys.ToList());
            }
            //刷新
            MainManager.FreshDisplay(args);
            // RefreshData for phone numbers is the last step.
            RefreshData(DataType.Phone);
        }
        #endregion

        #region 高级黄金展位
        /// <summary>
        /// 高级黄金展位还原
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedGoldenRestoreCallback(IAsyncResult ar)
        {
            // VAdvancedGolden records follow the single-map scheme, keyed by AdvancedGoldenUuid,
            // but their completion method handles a missing map differently.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VAdvancedGolden from result.Tag, and its
                        // Groupuuid and Planuuid feed the shared map.
                        VAdvancedGolden item = result.Tag as VAdvancedGolden;

                        // The status is compared as an int with DataHandlerStatus.Delete, and any
                        // other status counts as an update.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.AdvancedGoldenUuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedGoldenUuid);

                        // The map is created on the first Continue call and then reused for the
                        // rest of the restore.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // Only the first record of each group fixes that group's plan uuid in the
                        // map.
                        if (!dict.TryGetValue(item.Groupuuid, out value))
                        {
                            dict.Add(item.Groupuuid, item.Planuuid);
                        }


                        break;
                    }
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // AdvancedGoldenRestoreComplete runs after the bar is full and
                        // ReturnResult is true.
                        AdvancedGoldenRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears and rebinds the tree, as in the other callbacks.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 高级黄金展位还原完成
        /// </summary>
        /// <param name="args"></param>
        private void AdvancedGoldenRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);


            #endregion
            //重复
            BAdvancedGolden.RepeatValidation(MKey, IncidentArg.Keys.ToList());

            //不支持手机浏览显示的
            BAdvancedGolden.CountValidation(MKey, IncidentArg.Keys.ToList());
            //刷新
            MainManager.FreshDisplay(args);
            // AdvancedGoldenRestoreComplete replaces a missing Tag with an empty dictionary.
            // BAdvancedGolden.RepeatValidation and CountValidation therefore run even with zero
            // group uuids, while AsyncSetBatchItemFlag still runs only when Tag really holds a
            // Dictionary. RefreshData follows FreshDisplay.
            RefreshData(DataType.AdvancedGolden);
        }
        #endregion

        #region 高级图片链接
        /// <summary>
        /// 高级图片链接还原
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedImgLinkRestoreCallback(IAsyncResult ar)
        {
            // VAdvancedImgLink records use the single group map, keyed by AdvancedImgLinkUuid in
            // the delete and update lists.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record's group and plan uuids feed the shared map. Its
                        // AdvancedImgLinkUuid goes to DeletedKeys or UpdatedKeys.
                        VAdvancedImgLink item = result.Tag as VAdvancedImgLink;

                        // Delete, compared as an int, is the only status that leads to
                        // DeletedKeys.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.AdvancedImgLinkUuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedImgLinkUuid);

                        // The map is created on the first Continue call and kept for the whole
                        // restore.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // A group already present keeps the plan uuid of its first image link.
                        if (!dict.TryGetValue(item.Groupuuid, out value))
                        {
                            dict.Add(item.Groupuuid, item.Planuuid);
                        }


                        break;
                    }
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // The completion method reads the map through as with an empty-dictionary
                        // fallback.
                        AdvancedImgLinkRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears the tree and sets ReturnResult to false before any image link is
                // reported.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 高级图片链接还原完成
        /// </summary>
        /// <param name="args"></param>
        private void AdvancedImgLinkRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);


            #endregion
            //重复
            BAdvancedImgLink.RepeatValidation(MKey, IncidentArg.Keys.ToList());

            //不支持手机浏览显示的
            BAdvancedImgLink.CountValidation(MKey, IncidentArg.Keys.ToList());
            //刷新
            MainManager.FreshDisplay(args);
            // Both BAdvancedImgLink validations run even with an empty key list, because a missing
            // Tag becomes an empty dictionary. Tree flags are set only when Tag was a Dictionary.
            // RefreshData runs last.
            RefreshData(DataType.AdvancedImageLink);
        }
        #endregion

        #region 高级app下载
        /// <summary>
        /// 高级app下载还原
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedAPPRestoreCallback(IAsyncResult ar)
        {
            // VAdvancedAPP records follow the same pattern as the other advanced entries, keyed by
            // AdvancedAPPUuid.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VAdvancedAPP, and its Groupuuid and Planuuid
                        // feed the map.
                        VAdvancedAPP item = result.Tag as VAdvancedAPP;

                        // Delete, compared as an int, sends the uuid to DeletedKeys. Any other
                        // status sends it to UpdatedKeys.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.AdvancedAPPUuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedAPPUuid);

                        // The group map is created on the first Continue call and reused until
                        // completion.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // Only the first app entry per group sets that group's plan uuid.
                        if (!dict.TryGetValue(item.Groupuuid, out value))
                        {
                            dict.Add(item.Groupuuid, item.Planuuid);
                        }


                        break;
                    }
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // Completion runs once the bar shows MaxValue and ReturnResult is true.
                        AdvancedAPPRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears and rebinds the tree before any app entry is reported.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 高级app下载还原完成
        /// </summary>
        /// <param name="args"></param>
        private void AdvancedAPPRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);


            #endregion
            //重复
            BAdvancedAPP.RepeatValidation(MKey, IncidentArg.Keys.ToList());

            //不支持手机浏览显示的
            BAdvancedAPP.CountValidation(MKey, IncidentArg.Keys.ToList());
            //刷新
            MainManager.FreshDisplay(args);
            // With no recorded entries the BAdvancedAPP validations get an empty list, and the
            // tree flag call is skipped. RefreshData follows FreshDisplay.
            RefreshData(DataType.AdvancedAPP);
        }
        #endregion

        #region 高级卡片
        /// <summary>
        /// 高级卡片还原
        /// </summary>
        /// <param name="ar"></param>
        private void AdvancedCssRestoreCallback(IAsyncResult ar)
        {
            // VAdvancedCss records use the single group map, keyed by AdvancedCssUuid in the key
            // lists.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VAdvancedCss, and its Groupuuid and Planuuid
                        // feed the map.
                        VAdvancedCss item = result.Tag as VAdvancedCss;

                        // Only Delete, compared as an int, counts as deleted here.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.AdvancedCssUuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.AdvancedCssUuid);

                        // The map is created on the first Continue call and then shared by every
                        // later record.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // First-wins per group, which keeps later records of the same group from
                        // overwriting the plan uuid.
                        if (!dict.TryGetValue(item.Groupuuid, out value))
                        {
                            dict.Add(item.Groupuuid, item.Planuuid);
                        }


                        break;
                    }
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // AdvancedCssRestoreComplete reads the map built above.
                        AdvancedCssRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears and rebinds the tree before any card record is reported.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 高级卡片还原完成
        /// </summary>
        /// <param name="args"></param>
        private void AdvancedCssRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);


            #endregion
            //重复
            BAdvancedCss.RepeatValidation(MKey, IncidentArg.Keys.ToList());

            //不支持手机浏览显示的
            BAdvancedCss.CountValidation(MKey, IncidentArg.Keys.ToList());
            //刷新
            MainManager.FreshDisplay(args);
            // A missing Tag becomes an empty dictionary, so both BAdvancedCss validations still
            // run. Tree flags need Tag to be a Dictionary. RefreshData runs last.
            RefreshData(DataType.AdvancedCss);
        }
        #endregion

        #region APP下载
        /// <summary>
        /// APP下载还原
        /// </summary>
        /// <param name="ar"></param>
        private void APPRestoreCallback(IAsyncResult ar)
        {
            // VAPP records use the single group map, keyed by APPuuid in the key lists.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VAPP, and its Groupuuid and Planuuid feed the
                        // map.
                        VAPP item = result.Tag as VAPP;

                        // Delete, compared as an int, goes to DeletedKeys, and everything else
                        // goes to UpdatedKeys.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.APPuuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.APPuuid);

                        // The map is created lazily on the first Continue call and accumulates for
                        // the rest of the restore.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // Only the first record per group sets that group's plan uuid.
                        if (!dict.TryGetValue(item.Groupuuid, out value))
                        {
                            dict.Add(item.Groupuuid, item.Planuuid);
                        }


                        break;
                    }
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // APPRestoreComplete reads the map after the bar has been filled.
                        APPRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears and rebinds the tree before any record is reported.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// APP下载还原完成
        /// </summary>
        /// <param name="args"></param>
        private void APPRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);


            #endregion
            //重复
            BAPP.RepeatValidation(MKey, IncidentArg.Keys.ToList());

            //不支持手机浏览显示的
            BAPP.CountValidation(MKey, IncidentArg.Keys.ToList());
            //刷新
            MainManager.FreshDisplay(args);
            // BAPP.RepeatValidation and CountValidation run even when no group was recorded, and
            // AsyncSetBatchItemFlag runs only when Tag holds a Dictionary. RefreshData follows
            // FreshDisplay.
            RefreshData(DataType.APP);
        }
        #endregion

        #region 推广图片
        /// <summary>
        /// 推广图片还原
        /// </summary>
        /// <param name="ar"></param>
        private void ProductsRestoreCallback(IAsyncResult ar)
        {
            // VProducts records use the single group map, but their fields are named Uuid,
            // GroupUUid and PlanUUid.
            MyAsyncCallbackModel result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State)
            {
                case MyAsyncCallbackModel.StateType.Continue:
                    {

                        //显示进度条
                        progressBar.Value = (long)result.CurrentNumber;

                        // The record arrives as a VProducts. Its Uuid goes into the key lists, and
                        // GroupUUid and PlanUUid go into the map.
                        VProducts item = result.Tag as VProducts;

                        // Delete, compared as an int, sends Uuid to DeletedKeys. Any other status
                        // sends it to UpdatedKeys.
                        if ((int)item.Tag == (int)DataHandlerStatus.Delete)
                        {
                            progressBar.ProgressArg.DeletedKeys.Add(item.Uuid);
                        }

                        else
                            progressBar.ProgressArg.UpdatedKeys.Add(item.Uuid);

                        // The map is created on the first Continue call and reused for every later
                        // product record.
                        if (progressBar.ProgressArg.Tag == null)
                        {
                            progressBar.ProgressArg.Tag = new Dictionary<string, string>();
                        }

                        var dict = progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string value = "";
                        // Keys come from GroupUUid and values from PlanUUid, with the first entry
                        // per group kept.
                        if (!dict.TryGetValue(item.GroupUUid, out value))
                        {
                            dict.Add(item.GroupUUid, item.PlanUUid);
                        }


                        break;
                    }
                case MyAsyncCallbackModel.StateType.Complete:
                    {
                        progressBar.Value = progressBar.MaxValue;
                        progressBar.ReturnResult = true;
                        // ProductsRestoreComplete reads the map once the bar is full.
                        ProductsRestoreComplete(progressBar.ProgressArg);
                        break;
                    }

                // Start clears and rebinds the tree before any product record is reported.
                case MyAsyncCallbackModel.StateType.Start:
                    {
                        //清空表格和树
                        MainManager.MainTree.Clear();
                        //激活主节点触发连锁数据绑定
                        MainManager.MainTree.Loading(MainManager.TreeRootView);
                        //不需要刷新页面
                        progressBar.ReturnResult = false;
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 推广图片还原完成
        /// </summary>
        /// <param name="args"></param>
        private void ProductsRestoreComplete(ProgressArgs args)
        {
            #region 需更新的树

            //受影响的单元数据
            Dictionary<string, string> IncidentArg = args.Tag as Dictionary<string, string> ?? new Dictionary<string, string>();

            //跟新Tree
            if (args.Tag is Dictionary<string, string>)
                TreeViewManager.AsyncSetBatchItemFlag(MKey, IncidentArg);

            #endregion
            //重复
            BProducts.RepeatValidation(MKey, IncidentArg.Keys.ToList());

            //不支持手机浏览显示的
            BProducts.CountValidation(MKey, IncidentArg.Keys.ToList());
            //刷新
            MainManager.FreshDisplay(args);
            // BProducts validations run even with an empty key list, and tree flags are set only
            // when Tag is a Dictionary. RefreshData for products is the final step.
            RefreshData(DataType.Products);
        }
        #endregion

        #endregion
    }
}
