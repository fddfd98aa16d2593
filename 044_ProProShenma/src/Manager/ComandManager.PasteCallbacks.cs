/*
 * Handles the progress callbacks of paste operations and, once a batch ends, refreshes the tree
 * and the lists. The idea, keyword, plan and sublink callbacks each receive a MyAsyncCallbackModel
 * whose State is begin, completed or complete. On begin they clear the main tree and show it
 * loading. On each completed item they advance progressBar and record uuids in
 * progressBar.ProgressArg. On complete they fill the bar and pass that ProgressArg to the matching
 * complete method. Between items, the accumulated state lives in ProgressArg: its AddedKeys,
 * DeletedKeys and UpdatedKeys collections, and its Tag, a PasteHelper created on the first
 * completed item and extended by each later one. The complete methods read that Tag back to update
 * tree flags, rerun duplicate checks and reload the displays, so begin must come before the items
 * and complete must come last.
 */
using Pro.Bll;
using MelriRio.Progress;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Pro.ProShenma.Manager
{
    public partial class ComandManager
    {
        /// <summary>
        /// Finishes a group paste from the accumulated ProgressArgs, whose Tag is read as a
        /// PasteHelper holding lists of ids and, optionally, a Tag dictionary of groups to remove
        /// from the source tree. After those removals it refreshes flags and duplicate state on the
        /// source (for EditType.移动 only) and on MKey. It then reloads the MKey display for 单元 and
        /// each lower data type. If args.Tag is null, nothing is refreshed at all.
        /// </summary>
        private void GroupPasteComplete(ProgressArgs args) {
            if (args.Tag != null) {
                PasteHelper<List<string>> model = ChangeType<PasteHelper<List<string>>>(args.Tag,
                    new PasteHelper<List<string>>() {
                        CopyEditorInfo = new CopyEditor(),
                        Source = new List<string>(),
                        Target = new List<string>() });
                var copyEditor = model.CopyEditorInfo;
                // Source and Target may list the same id more than once, so both are de-duplicated
                // before use; for example [g1, g1, g2] becomes [g1, g2].
                List<string> sourceList = (from a in model.Source
                                           select a)
                    .Distinct().ToList();
                List<string> targetList = (from a in model.Target
                                           select a)
                    .Distinct().ToList();
                // Each entry of the optional Tag dictionary removes one group from the source
                // tree; the entry's value is passed before its key, with false as the last
                // argument.
                if (model.Tag != null) {
                    var dict = model.Tag as Dictionary<string, string>;
                    foreach (var item in dict) {
                        TreeViewManager.RemoveGroup(copyEditor.SourceKey, item.Value, item.Key, false);
                    }
                }
                // Only a move touches the source tree, so only then are the source nodes
                // re-flagged and re-checked for duplicates; with any other EditType only the MKey
                // side below is refreshed.
                if (copyEditor.EditType == EditType.移动) {
                    //刷新源树节点
                    TreeViewManager.AsyncSetBatchItemFlag(copyEditor.SourceKey, sourceList);
                    //重置重复源树节点
                    Bll.Shenma.BGroup.RepeatValidation(copyEditor.SourceKey
                        , sourceList);
                }
                //刷新目标树节点
                TreeViewManager.AsyncSetBatchItemFlag(MKey, targetList);
                //重置重复状态目标树节点
                Bll.Shenma.BGroup.RepeatValidation(MKey, targetList);


                //刷新列表
                MainManager.FreshDisplay(MKey
                    , DataType.单元
                    , Bll.ShenmaGlobal.FilterArgs, true);
                //刷新下级菜单
                MainManager.FreshDisplay(MKey
                    , DataType.创意
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.关键词
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.扩展创意
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.否词
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.否定网站
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.兴趣点
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.单元否定网站
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.单元否定兴趣点
                    , Bll.ShenmaGlobal.FilterArgs, true);
            }


        }



        /// <summary>
        /// Per-step callback of an idea paste. On completed, it records the idea's uuids in the
        /// ProgressArgs key collections and gathers the group-to-plan pairs of the source and
        /// target ideas into ProgressArg.Tag. On complete, it calls IdeaPasteComplete. On begin, it
        /// clears the tree and holds ReturnResult at false until the batch ends. Any other State is
        /// ignored.
        /// </summary>
        private void IdeaPasteCallback(IAsyncResult ar) {
            // AsyncState carries the MyAsyncCallbackModel for this step; its State picks the
            // branch below.
            var result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State) {
                case MyAsyncCallbackModel.StateType.completed:
                    // The bar follows the CurrentNumber reported for this step.
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null) {
                        // The step's Tag carries one pair: the idea taken from the source as
                        // Source, the idea written to the target as Target, and the CopyEditor
                        // describing the operation.
                        PasteHelper<VIdea> model = ChangeType<PasteHelper<VIdea>>(result.Tag,
                            new PasteHelper<VIdea>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VIdea(),
                                Target = new VIdea() });
                        var copyEditor = model.CopyEditorInfo;
                        VIdea sourceData = model.Source;
                        VIdea targetData = model.Target;
                        // Deleted and updated keys are only recorded for EditType.移动, and only
                        // when the source key equals MKey, the key whose display is refreshed at
                        // the end.
                        if (copyEditor.EditType == EditType.移动) {
                            // A source whose Tag has the underlying value -1 goes to DeletedKeys
                            // depending on the item selected in the editor tree: under 账户 always,
                            // under 计划 only if its plan uuid equals the filter's PlanUuid, under
                            // 单元 only if its group uuid equals GroupUuid, and never for any other
                            // type. Example: with plan P1 selected, a moved idea from plan P2 is
                            // not added.
                            if ((int)sourceData.Tag == -1
                    && copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType) {
                                    case TreeItemType.账户:
                                        progressBar.ProgressArg.DeletedKeys.Add(sourceData.Ideauuid);
                                        break;
                                    case TreeItemType.计划:
                                        if (ShenmaGlobal.FilterArgs.PlanUuid
                                            .Equals(sourceData.Planuuid)) {
                                            progressBar.ProgressArg.DeletedKeys.Add(sourceData.Ideauuid);
                                        }
                                        break;
                                    case TreeItemType.单元:
                                       if (ShenmaGlobal.FilterArgs.GroupUuid
                                            .Equals(sourceData.Groupuuid)) {
                                            progressBar.ProgressArg.DeletedKeys.Add(sourceData.Ideauuid);
                                        }
                                        break;
                                    default:
                                      
                                        break;
                                }

                            }
                            // A source tagged OnlineType.已修改 is listed in UpdatedKeys instead,
                            // under the same source-key condition but without regard to the
                            // selected tree item.
                            if (sourceData.Tag == Pro.Model.Enum.ShenmaEnum.OnlineType.已修改
                                && copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                progressBar.ProgressArg.UpdatedKeys.Add(sourceData.Ideauuid);
                            }
                        }
                        // Every pasted idea's target uuid goes into AddedKeys, whatever the
                        // EditType.
                        progressBar.ProgressArg.AddedKeys.Add(targetData.Ideauuid);

                        // The first completed item creates the shared tag, taking its CopyEditor
                        // from that item. Later items reuse it, so IdeaPasteComplete sees only the
                        // first item's CopyEditor.
                        if (progressBar.ProgressArg.Tag == null) {
                            progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>() {
                                CopyEditorInfo = copyEditor,
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>() };
                        }
                        // The entries added below reach IdeaPasteComplete only through
                        // ProgressArg.Tag, so they depend on tagModel's dictionaries being the
                        // ones stored there.
                        var tagModel = ChangeType<PasteHelper<Dictionary<string, string>>>(progressBar.ProgressArg.Tag,
                            new PasteHelper<Dictionary<string, string>>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>() });
                        string tempString;

                        // Both dictionaries map a group uuid to its plan uuid, with one entry per
                        // group; TryGetValue guards Add, which would throw on a repeated key.
                        // Example: ideas from groups G1, G1 and G2 in plan P1 leave Source as {G1:
                        // P1, G2: P1}.
                        if (!tagModel.Source.TryGetValue(sourceData.Groupuuid, out tempString)) {
                            tagModel.Source.Add(sourceData.Groupuuid, sourceData.Planuuid);
                        }
                        if (!tagModel.Target.TryGetValue(targetData.Groupuuid, out tempString)) {
                            tagModel.Target.Add(targetData.Groupuuid, targetData.Planuuid);
                        }
                    }
                    break;
                // End of batch: the bar is filled and ReturnResult is set to true before
                // IdeaPasteComplete runs on the accumulated ProgressArg.
                case MyAsyncCallbackModel.StateType.complete:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    IdeaPasteComplete(progressBar.ProgressArg);
                    break;
                // Start of batch: the main tree is cleared and put into its loading state under
                // TreeRootView, and ReturnResult stays false until complete.
                case MyAsyncCallbackModel.StateType.begin:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Applies the end-of-batch updates of an idea paste. The group-to-plan dictionaries in
        /// args.Tag drive a flag refresh on tree nodes and a duplicate revalidation by group uuid.
        /// The source side is refreshed only when moving and when some source groups were recorded;
        /// the MKey side is always refreshed. The whole args, with its Added, Deleted and Updated
        /// key collections, then goes to FreshDisplay.
        /// </summary>
        private void IdeaPasteComplete(ProgressArgs args) {
            if (args.Tag != null) {
                PasteHelper<Dictionary<string, string>> model = ChangeType<PasteHelper<Dictionary<string, string>>>(args.Tag,
                    new PasteHelper<Dictionary<string, string>>() {
                        CopyEditorInfo = new CopyEditor(),
                        Source = new Dictionary<string, string>(),
                        Target = new Dictionary<string, string>() });
                var copyEditor = model.CopyEditorInfo;
                Dictionary<string, string> sourceDict = model.Source;
                Dictionary<string, string> targetDict = model.Target;
                // A null or empty sourceDict skips the source refresh, so a move with no recorded
                // source groups refreshes only the target.
                if (copyEditor.EditType == EditType.移动
                    && sourceDict != null
                    && sourceDict.Count > 0) {
                    //刷新源树节点
                    TreeViewManager.AsyncSetBatchItemFlag(copyEditor.SourceKey, sourceDict);
                    //重置重复源树节点
                    Bll.Shenma.BIdea.RepeatValidation(copyEditor.SourceKey, sourceDict.Keys.ToList());
                }
                //刷新目标树节点
                TreeViewManager.AsyncSetBatchItemFlag(MKey, targetDict);
                //重置重复状态目标树节点
                Bll.Shenma.BIdea.RepeatValidation(MKey, targetDict.Keys.ToList());
                //刷新列表
                MainManager.FreshDisplay(args);
            }
        }



        /// <summary>
        /// Per-step callback of a keyword paste. It follows the same states and bookkeeping as
        /// IdeaPasteCallback, but works with VKeyWord rows keyed by KeyWorduuid and ends in
        /// KeyWordPasteComplete.
        /// </summary>
        private void KeyWordPasteCallback(IAsyncResult ar) {
            var result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State) {
                case MyAsyncCallbackModel.StateType.completed:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null) {
                        PasteHelper<VKeyWord> model = ChangeType<PasteHelper<VKeyWord>>(result.Tag,
                            new PasteHelper<VKeyWord>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VKeyWord(),
                                Target = new VKeyWord() });
                        var copyEditor = model.CopyEditorInfo;
                        VKeyWord sourceData = model.Source;
                        VKeyWord targetData = model.Target;
                        // For a move whose source key equals MKey, a source whose Tag has the
                        // underlying value -1 may go to DeletedKeys, and one tagged 已修改 goes to
                        // UpdatedKeys.
                        if (copyEditor.EditType == EditType.移动) {
                            if ((int)sourceData.Tag == -1
                            && copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                // With 单元 selected and GroupUuid G1, a moved keyword from group G2
                                // stays out of DeletedKeys, while under 账户 it would be added.
                                switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType) {
                                    case TreeItemType.账户:
                                        progressBar.ProgressArg.DeletedKeys.Add(sourceData.KeyWorduuid);
                                        break;
                                    case TreeItemType.计划:
                                        if (ShenmaGlobal.FilterArgs.PlanUuid
                                            .Equals(sourceData.Planuuid)) {
                                            progressBar.ProgressArg.DeletedKeys.Add(sourceData.KeyWorduuid);
                                        }
                                        break;
                                    case TreeItemType.单元:
                                        if (ShenmaGlobal.FilterArgs.GroupUuid
                                             .Equals(sourceData.Groupuuid)) {
                                            progressBar.ProgressArg.DeletedKeys.Add(sourceData.KeyWorduuid);
                                        }
                                        break;
                                    default:

                                        break;
                                }

                            }
                            if (sourceData.Tag == Pro.Model.Enum.ShenmaEnum.OnlineType.已修改
                                && copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                progressBar.ProgressArg.UpdatedKeys.Add(sourceData.KeyWorduuid);
                            }
                        }

                        // The target keyword uuid is always added, so a copy also shows up in
                        // AddedKeys.
                        progressBar.ProgressArg.AddedKeys.Add(targetData.KeyWorduuid);

                        // The tag is created once, on the first completed item, with that item's
                        // CopyEditor; it has the dictionary shape that KeyWordPasteComplete reads.
                        if (progressBar.ProgressArg.Tag == null) {
                            progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>() {
                                CopyEditorInfo = copyEditor,
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>() };
                        }
                        var tagModel = ChangeType<PasteHelper<Dictionary<string, string>>>(progressBar.ProgressArg.Tag,
                            new PasteHelper<Dictionary<string, string>>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>() });
                        string tempString;

                        // One entry per group uuid, valued with its plan uuid; repeats are skipped
                        // rather than passed to Add, which would throw.
                        if (!tagModel.Source.TryGetValue(sourceData.Groupuuid, out tempString)) {
                            tagModel.Source.Add(sourceData.Groupuuid, sourceData.Planuuid);
                        }
                        if (!tagModel.Target.TryGetValue(targetData.Groupuuid, out tempString)) {
                            tagModel.Target.Add(targetData.Groupuuid, targetData.Planuuid);
                        }
                    }
                    break;
                // Fills the bar and sets ReturnResult before handing the collected ProgressArg to
                // KeyWordPasteComplete.
                case MyAsyncCallbackModel.StateType.complete:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    KeyWordPasteComplete(progressBar.ProgressArg);
                    break;
                // Clears the tree and shows loading until the batch completes.
                case MyAsyncCallbackModel.StateType.begin:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Finishes a keyword paste the same way IdeaPasteComplete does, but revalidates duplicates
        /// through BKeyWord. It uses the group uuids collected in the tag's dictionaries, then
        /// passes args to FreshDisplay.
        /// </summary>
        private void KeyWordPasteComplete(ProgressArgs args) {
            if (args.Tag != null) {
                PasteHelper<Dictionary<string, string>> model = ChangeType<PasteHelper<Dictionary<string, string>>>(args.Tag,
                    new PasteHelper<Dictionary<string, string>>() {
                        CopyEditorInfo = new CopyEditor(),
                        Source = new Dictionary<string, string>(),
                        Target = new Dictionary<string, string>() });
                var copyEditor = model.CopyEditorInfo;
                Dictionary<string, string> sourceDict = model.Source;
                Dictionary<string, string> targetDict = model.Target;
                // The source side is refreshed only for a move that recorded at least one source
                // group.
                if (copyEditor.EditType == EditType.移动
                    && sourceDict != null
                    && sourceDict.Count > 0) {
                    //刷新源树节点
                    TreeViewManager.AsyncSetBatchItemFlag(copyEditor.SourceKey, sourceDict);
                    //重置重复源树节点
                    Bll.Shenma.BKeyWord.RepeatValidation(copyEditor.SourceKey, sourceDict.Keys.ToList());
                }
                //刷新目标树节点
                TreeViewManager.AsyncSetBatchItemFlag(MKey, targetDict);
                //重置重复状态目标树节点
                Bll.Shenma.BKeyWord.RepeatValidation(MKey, targetDict.Keys.ToList());
                //刷新列表
                MainManager.FreshDisplay(args);
            }
        }

        /// <summary>
        /// Per-step callback of a plan paste. Unlike the other callbacks, it collects lists of plan
        /// uuids, and it adds each target plan to MKey's tree as the item arrives. For a moved
        /// source, it either removes the plan from the source tree at once or defers the removal to
        /// PlanPasteComplete.
        /// </summary>
        private void PlanPasteCallback(IAsyncResult ar) {
            var result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State) {
                case MyAsyncCallbackModel.StateType.completed:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null) {
                        PasteHelper<VPlan> model = ChangeType<PasteHelper<VPlan>>(result.Tag,
                            new PasteHelper<VPlan>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VPlan(),
                                Target = new VPlan() });
                        var copyEditor = model.CopyEditorInfo;
                        VPlan sourceData = model.Source;
                        VPlan targetData = model.Target;

                        // The shared tag here is a PasteHelper of plan uuid lists, created by the
                        // first item with that item's CopyEditor. The lists may collect repeats,
                        // which PlanPasteComplete removes with Distinct.
                        if (progressBar.ProgressArg.Tag == null) {
                            progressBar.ProgressArg.Tag = new PasteHelper<List<string>>() {
                                CopyEditorInfo = copyEditor,
                                Source = new List<string>(),
                                Target = new List<string>() };
                        }

                        var tagModel = ChangeType<PasteHelper<List<string>>>(progressBar.ProgressArg.Tag,
                            new PasteHelper<List<string>>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new List<string>(),
                                Target = new List<string>() });
                        // Uuids are appended even when already present; the de-duplication happens
                        // only at the end.
                        tagModel.Source.Add(sourceData.Planuuid);
                        tagModel.Target.Add(targetData.Planuuid);
                        // The target plan goes into MKey's tree now, with BPlan.GetPlanChildren
                        // and BPlan.SetPlanFlag passed as delegates.
                        TreeViewManager.AddPlan(MKey, targetData,
                            Bll.Shenma.BPlan.GetPlanChildren,
                            Bll.Shenma.BPlan.SetPlanFlag);
                        if (copyEditor.EditType == EditType.移动) {
                            // For a moved source whose Tag has the underlying value -1: when the
                            // source key equals MKey, the removal is deferred by storing the plan
                            // uuid in tagModel.Tag; otherwise the plan is removed from the source
                            // tree immediately.
                            if ((int)sourceData.Tag == -1) {
                                if (copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                    // Only 账户 adds the source plan to DeletedKeys; 计划 and 单元 add
                                    // nothing, and other types match no case.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType) {
                                        case TreeItemType.账户:
                                            progressBar.ProgressArg.DeletedKeys.Add(sourceData.Planuuid);
                                            break;
                                        case TreeItemType.计划:

                                            break;
                                        case TreeItemType.单元:
                                            break;
                                    }

                                    // The deferral dictionary is created lazily, on the first plan
                                    // that needs it.
                                    if (tagModel.Tag == null) {
                                        tagModel.Tag = new Dictionary<string, string>();
                                    }
                                    var tagDict = tagModel.Tag as Dictionary<string, string>;
                                    string aString;
                                    // Keys are the plan uuids with empty values, kept unique
                                    // because Add would throw on a duplicate. PlanPasteComplete
                                    // later calls RemovePlan for each key.
                                    if (!tagDict.TryGetValue(sourceData.Planuuid, out aString)) {
                                        tagDict.Add(sourceData.Planuuid, "");
                                    }

                                }
                                else {
                                    TreeViewManager.RemovePlan(copyEditor.SourceKey, sourceData);
                                }
                            }
                            // A source tagged 已修改 is listed in UpdatedKeys only when the source
                            // key equals MKey, but DeletePlan on the source tree runs in either
                            // case.
                            if (sourceData.Tag == Pro.Model.Enum.ShenmaEnum.OnlineType.已修改) {
                                if (copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                    progressBar.ProgressArg.UpdatedKeys.Add(sourceData.Planuuid);
                                }
                                TreeViewManager.DeletePlan(copyEditor.SourceKey, sourceData);
                            }
                        }
                        // The target plan uuid goes to AddedKeys only when 账户 is selected; under
                        // 计划, 单元 or any other type it is not added.
                        switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType) {
                            case TreeItemType.账户:
                                progressBar.ProgressArg.AddedKeys.Add(targetData.Planuuid);
                                break;
                            case TreeItemType.计划:
                            case TreeItemType.单元:
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                // Fills the bar and sets ReturnResult to true, then runs PlanPasteComplete on the
                // accumulated ProgressArg.
                case MyAsyncCallbackModel.StateType.complete:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    PlanPasteComplete(progressBar.ProgressArg);
                    break;
                // Clears the main tree and shows loading; ReturnResult stays false until complete.
                case MyAsyncCallbackModel.StateType.begin:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Finishes a plan paste. It de-duplicates the uuid lists and removes the deferred source
        /// plans. It refreshes flags and duplicate state on the source when a move crossed keys,
        /// and on MKey always. It then reloads the MKey display from 计划 down through every lower
        /// data type. If args.Tag is null, nothing happens.
        /// </summary>
        private void PlanPasteComplete(ProgressArgs args) {
            if (args.Tag != null) {
                PasteHelper<List<string>> model = ChangeType<PasteHelper<List<string>>>(args.Tag,
                    new PasteHelper<List<string>>() {
                        CopyEditorInfo = new CopyEditor(),
                        Source = new List<string>(),
                        Target = new List<string>() });
                var copyEditor = model.CopyEditorInfo;
                // Callbacks may append a plan uuid more than once, so [p1, p1, p2] becomes [p1,
                // p2] here.
                List<string> sourceList = (from a in model.Source
                                           select a)
                    .Distinct().ToList();
                List<string> targetList = (from a in model.Target
                                           select a)
                    .Distinct().ToList();
                // Plans moved within MKey were only recorded during the batch; they are removed
                // from the source tree here, after all target plans were added.
                if (model.Tag != null) {
                    var dict = model.Tag as Dictionary<string, string>;
                    foreach (var item in dict) {
                        TreeViewManager.RemovePlan(copyEditor.SourceKey, item.Key);
                    }
                }

                // The source is refreshed only for a move whose source key differs from MKey; when
                // they are equal, only the MKey refresh below runs. BPlan.RepeatValidation takes
                // just the key, not the list.
                if (!copyEditor.SourceKey.Key.Equals(MKey.Key)
                    && copyEditor.EditType == EditType.移动) {
                    //刷新源树节点
                    TreeViewManager.AsyncSetBatchItemFlag(copyEditor.SourceKey, sourceList);
                    //重置重复源树节点
                    Bll.Shenma.BPlan.RepeatValidation(copyEditor.SourceKey);
                }
                //刷新目标树节点
                TreeViewManager.AsyncSetBatchItemFlag(MKey, targetList);
                //重置重复状态目标树节点
                Bll.Shenma.BPlan.RepeatValidation(MKey);

                //刷新列表
                MainManager.FreshDisplay(MKey
                    , DataType.计划
                    , Bll.ShenmaGlobal.FilterArgs, true);
                //刷新下级菜单
                MainManager.FreshDisplay(MKey
                    , DataType.单元
                    , Bll.ShenmaGlobal.FilterArgs, true);
                // The display reload continues through every lower data type, in the same order as
                // GroupPasteComplete, which starts one level lower at 单元.
                MainManager.FreshDisplay(MKey
                    , DataType.创意
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.关键词
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.扩展创意
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.否词
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.否定网站
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.兴趣点
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.单元否定网站
                    , Bll.ShenmaGlobal.FilterArgs, true);
                MainManager.FreshDisplay(MKey
                    , DataType.单元否定兴趣点
                    , Bll.ShenmaGlobal.FilterArgs, true);
            }


        }


        /// <summary>
        /// Per-step callback of a sublink paste. It mirrors IdeaPasteCallback with VSublink rows
        /// keyed by Sublinkuuid, and on complete it calls SublinkPasteComplete with the accumulated
        /// ProgressArg.
        /// </summary>
        private void SublinkPasteCallback(IAsyncResult ar) {
            var result = ar.AsyncState as MyAsyncCallbackModel;
            switch (result.State) {
                case MyAsyncCallbackModel.StateType.completed:
                    progressBar.Value = result.CurrentNumber;
                    if (result.Tag != null) {
                        PasteHelper<VSublink> model = ChangeType<PasteHelper<VSublink>>(result.Tag,
                            new PasteHelper<VSublink>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VSublink(),
                                Target = new VSublink() });
                        var copyEditor = model.CopyEditorInfo;
                        VSublink sourceData = model.Source;
                        VSublink targetData = model.Target;

                        // As in the idea and keyword callbacks, deleted and updated keys are
                        // recorded only for EditType.移动 with the source key equal to MKey.
                        if (copyEditor.EditType == EditType.移动) {
                            if ((int)sourceData.Tag == -1
                && copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                // The selected editor tree item narrows the deletions: 账户 takes
                                // all of them, 计划 only those in the filter's PlanUuid, 单元 only
                                // those in its GroupUuid, and any other type none.
                                switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType) {
                                    case TreeItemType.账户:
                                        progressBar.ProgressArg.DeletedKeys.Add(sourceData.Sublinkuuid);
                                        break;
                                    case TreeItemType.计划:
                                        if (ShenmaGlobal.FilterArgs.PlanUuid
                                            .Equals(sourceData.Planuuid)) {
                                            progressBar.ProgressArg.DeletedKeys.Add(sourceData.Sublinkuuid);
                                        }
                                        break;
                                    case TreeItemType.单元:
                                        if (ShenmaGlobal.FilterArgs.GroupUuid
                                             .Equals(sourceData.Groupuuid)) {
                                            progressBar.ProgressArg.DeletedKeys.Add(sourceData.Sublinkuuid);
                                        }
                                        break;
                                    default:

                                        break;
                                }

                            }
                            // Sources tagged 已修改 are listed as updated, independent of the
                            // selected tree item.
                            if (sourceData.Tag == Pro.Model.Enum.ShenmaEnum.OnlineType.已修改
                                && copyEditor.SourceKey.Key.Equals(MKey.Key)) {
                                progressBar.ProgressArg.UpdatedKeys.Add(sourceData.Sublinkuuid);
                            }
                        }

                        // The target sublink uuid is added on every completed step, for copies and
                        // moves alike.
                        progressBar.ProgressArg.AddedKeys.Add(targetData.Sublinkuuid);

                        // Created on the first completed step only, so its CopyEditor is that
                        // step's CopyEditor.
                        if (progressBar.ProgressArg.Tag == null) {
                            progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>() {
                                CopyEditorInfo = copyEditor,
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>() };
                        }
                        var tagModel = ChangeType<PasteHelper<Dictionary<string, string>>>(progressBar.ProgressArg.Tag,
                            new PasteHelper<Dictionary<string, string>>() {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new Dictionary<string, string>(),
                                Target = new Dictionary<string, string>() });
                        string tempString;

                        // Collects each group uuid once with its plan uuid, on both sides; for
                        // example, two sublinks in G1 and one in G2, all in plan P1, give {G1: P1,
                        // G2: P1}.
                        if (!tagModel.Source.TryGetValue(sourceData.Groupuuid, out tempString)) {
                            tagModel.Source.Add(sourceData.Groupuuid, sourceData.Planuuid);
                        }
                        if (!tagModel.Target.TryGetValue(targetData.Groupuuid, out tempString)) {
                            tagModel.Target.Add(targetData.Groupuuid, targetData.Planuuid);
                        }
                    }
                    break;
                // Fills the bar and sets ReturnResult to true before SublinkPasteComplete runs.
                case MyAsyncCallbackModel.StateType.complete:
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    SublinkPasteComplete(progressBar.ProgressArg);
                    break;
                // Clears the main tree and shows loading for the whole batch.
                case MyAsyncCallbackModel.StateType.begin:
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
                default:
                    break;
            }
        }
    }
}
