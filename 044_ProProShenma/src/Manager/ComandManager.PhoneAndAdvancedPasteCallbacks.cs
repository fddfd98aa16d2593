/*
 * Finishes paste operations for phones, advanced image-text links, advanced golden slots and
 * advanced CSS creatives, each through an asynchronous callback plus a completion method; sublinks
 * have only a completion method here. In the Doing state a callback moves progressBar forward and,
 * for every tagged item, records added, deleted and updated uuids in progressBar.ProgressArg. It
 * also keeps group-uuid-to-plan-uuid maps for the source and target sides in ProgressArg.Tag. That
 * shared ProgressArg fills up across all Doing calls and is read once, when the Complete state
 * hands it to the matching completion method. A completion method flags tree items, validates the
 * target groups (and the source groups on a cut), then refreshes the display; the Close state
 * instead reloads the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Common.Extensions;
using MelriRio;
using MelriRio.Progress;
using Pro.Error;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using static Pro.Model.Enum.ShenmaEnum;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.PromotePlatformShenma;
using Pro.RoutedProtocol;
using Pro.Services;
using Telerik.Windows.Controls;
using ProgressArgs = MelriRio.Progress.ProgressHandler.ProgressArgs;

namespace Pro.ProShenma.Manager
{
    public partial class ComandManager
    {
        #region Field

        /// <summary>
        /// 子链 粘贴初始化
        /// </summary>
        /// <param name="args"></param>
        private void SublinkPasteComplete(ProgressArgs args)
        {
            // Without a Tag nothing runs, not even the display refresh, so a paste that recorded
            // no group leaves the screen as it was.
            if (args.Tag != null)
            {
                // The freshly built helper only serves as the argument that ChangeType takes; only
                // the returned helper is used below, with Source and Target keyed by group uuid
                // and holding plan uuids.
                var helper = ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });

                var editor = helper.CopyEditorInfo;
                var source = helper.Source;
                var target = helper.Target;

                // Only a cut re-checks the source side, because a copy leaves the source groups as
                // they were; the flag comes from the editor stored with the Tag.
                if (editor.EditType == EditType.Cuting)
                {
                    // The null and empty guard skips all source work when no source group was
                    // recorded, so validation is never called with an empty key list.
                    if (source != null && source.Count > 0)
                    {
                        // The flagging call gets the whole group-to-plan map, while the two
                        // validations below get only the group uuids, e.g. {G1:P1, G2:P1} yields
                        // the list [G1, G2].
                        TreeViewManager.AsyncSetBatchItemFlag(editor.SourceKey, source);
                        BSublink.RepeatValidation(editor.SourceKey, source.Keys.ToList());
                        BSublink.CountValidation(editor.SourceKey, source.Keys.ToList());
                    }
                }

                // The target side runs whenever a Tag exists, for cut and copy alike, and it is
                // keyed by this manager's MKey rather than by the editor's SourceKey.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                BSublink.RepeatValidation(MKey, target.Keys.ToList());
                BSublink.CountValidation(MKey, target.Keys.ToList());

                // The full args go to the refresh, including the Added, Deleted and Updated key
                // lists gathered by the callback, after flagging and validation have been started.
                MainManager.FreshDisplay(args);
            }
        }

        #region 手机

        /// <summary>
        /// 手机 粘贴初始化
        /// </summary>
        private void PhonePasteCallback(IAsyncResult ar)
        {
            // AsyncState must be a MyAsyncCallbackModel; the as-cast gives null for anything else,
            // and the switch would then throw on message.State.
            var message = ar.AsyncState as MyAsyncCallbackModel;
            // Doing arrives once per pasted item, followed by Complete on success or Close
            // otherwise; any other state changes nothing.
            switch (message.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    // The bar moves to the item count reported by the message before any Tag
                    // handling, so an untagged message still advances progress.
                    progressBar.Value = message.CurrentNumber;
                    {
                        // A Doing message without a Tag only advances the bar and adds no keys or
                        // groups.
                        if (message.Tag != null)
                        {
                            // Each tagged message carries one pasted phone: Source is the original
                            // and Target the pasted copy, both read as VPhone.
                            var helper = ChangeType(message.Tag, new PasteHelper<VPhone>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VPhone(),
                                Target = new VPhone()
                            });

                            var editor = helper.CopyEditorInfo;
                            var source = helper.Source;
                            var target = helper.Target;

                            // Deleted and updated keys are gathered only on a cut; on a copy the
                            // original stays where it was and only the added key below is
                            // recorded.
                            if (editor.EditType == EditType.Cuting)
                            {
                                // Both checks must hold: the Tag marker read through an int cast
                                // equals -1, and the original belongs to the same key as this
                                // manager, so items cut from another key never touch this view's
                                // lists.
                                if ((int)source.Tag == -1 && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // The removal is recorded only when the original lies inside
                                    // the current tree selection. A project selection takes every
                                    // such item; a plan or group selection takes it only when its
                                    // plan or group uuid matches the filter, e.g. a phone of plan
                                    // P2 under selected plan P1 is skipped. Any other item type
                                    // records nothing.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                    {
                                        case TreeItemType.Project:
                                            progressBar.ProgressArg.DeletedKeys.Add(source.Phoneuuid);
                                            break;
                                        case TreeItemType.Plan:
                                            if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(source.Planuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.Phoneuuid);
                                            break;
                                        case TreeItemType.Group:
                                            if (ShenmaGlobal.FilterArgs.GroupUuid.Equals(source.Groupuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.Phoneuuid);
                                            break;
                                    }
                                }

                                // An original whose Tag is OnlineType.Update is listed as updated,
                                // again only within this manager's key.
                                if (source.Tag == OnlineType.Update && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    progressBar.ProgressArg.UpdatedKeys.Add(source.Phoneuuid);
                                }
                            }

                            // Every tagged item adds its pasted copy's uuid, whether the paste was
                            // a cut or a copy.
                            progressBar.ProgressArg.AddedKeys.Add(target.Phoneuuid);
                            // The helper is created only on the first tagged item, so the editor
                            // stored with it comes from that item; later messages' editors are not
                            // stored, and the Complete step reads EditType from this one.
                            if (progressBar.ProgressArg.Tag == null)
                                progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = editor,
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                };
                            {
                                // The helper is read back from ProgressArg.Tag so that the
                                // additions below land in the shared dictionaries that outlive
                                // this call.
                                var pasteHelper = ChangeType(progressBar.ProgressArg.Tag, new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = new CopyEditor(),
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                });
                                {
                                    string value;
                                    // Each group is added only once and its first plan uuid is
                                    // kept: pasting three phones from groups G1, G1 and G2 (all
                                    // plan P1) leaves Source as {G1:P1, G2:P1}. Groupuuid must not
                                    // be null, since a Dictionary lookup with a null key throws.
                                    if (!pasteHelper.Source.TryGetValue(source.Groupuuid, out value))
                                        pasteHelper.Source.Add(source.Groupuuid, source.Planuuid);
                                    // The target groups are collected the same way, so a paste of
                                    // many phones into one group G3 of plan P2 leaves Target as
                                    // the single entry {G3:P2}.
                                    if (!pasteHelper.Target.TryGetValue(target.Groupuuid, out value))
                                        pasteHelper.Target.Add(target.Groupuuid, target.Planuuid);
                                }
                            }
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    // On success the bar is forced to its maximum, whatever the last reported item
                    // count was.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    // ReturnResult is set before the completion method runs, and the method gets
                    // the ProgressArg accumulated over all Doing calls.
                    PhonePasteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Close:
                    // Close skips PhonePasteComplete, so the collected keys and groups are not
                    // applied; the tree is cleared and loaded again from the root view, and
                    // ReturnResult reports failure.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 手机 粘贴初始化
        /// </summary>
        /// <param name="args"></param>
        private void PhonePasteComplete(ProgressArgs args)
        {
            // Same steps as SublinkPasteComplete, but flagging and validation go through BPhone;
            // the Tag normally comes from PhonePasteCallback.
            if (args.Tag != null)
            {
                // The dictionaries here are the group-to-plan maps filled during the Doing state.
                var helper = ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });

                var editor = helper.CopyEditorInfo;
                var source = helper.Source;
                var target = helper.Target;

                // EditType is the one saved with the first tagged phone when the Tag was created.
                if (editor.EditType == EditType.Cuting)
                {
                    if (source != null && source.Count > 0)
                    {
                        // The source groups are flagged and validated under the editor's
                        // SourceKey, where the cut phones came from.
                        TreeViewManager.AsyncSetBatchItemFlag(editor.SourceKey, source);
                        BPhone.RepeatValidation(editor.SourceKey, source.Keys.ToList());
                        BPhone.CountValidation(editor.SourceKey, source.Keys.ToList());
                    }
                }

                // Target groups are always checked under MKey, even when every pasted phone landed
                // in a single group.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                BPhone.RepeatValidation(MKey, target.Keys.ToList());
                BPhone.CountValidation(MKey, target.Keys.ToList());

                // Runs after both sides are handled and only when a Tag exists.
                MainManager.FreshDisplay(args);
            }
        }

        #endregion

        #region 创意高级图文链接

        /// <summary>
        /// 创意高级图文链接 初始化
        /// </summary>
        private void AdvancedImgLinkPasteCallback(IAsyncResult ar)
        {
            // Follows the same state handling as PhonePasteCallback, for advanced image-text link
            // items.
            var message = ar.AsyncState as MyAsyncCallbackModel;
            switch (message.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    // The bar value comes from the message even when the message carries no Tag.
                    progressBar.Value = message.CurrentNumber;
                    {
                        if (message.Tag != null)
                        {
                            // Source and Target here are VAdvancedImgLink items, tracked by
                            // AdvancedImgLinkUuid in the key lists.
                            var helper = ChangeType(message.Tag, new PasteHelper<VAdvancedImgLink>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VAdvancedImgLink(),
                                Target = new VAdvancedImgLink()
                            });

                            var editor = helper.CopyEditorInfo;
                            var source = helper.Source;
                            var target = helper.Target;

                            // As for phones, only a cut records deleted or updated originals.
                            if (editor.EditType == EditType.Cuting)
                            {
                                // The -1 marker and the same-key test must both hold before any
                                // removal is recorded.
                                if ((int)source.Tag == -1 && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // The current tree selection decides the removal: any project
                                    // selection, or a plan or group selection whose uuid matches
                                    // the original's.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                    {
                                        case TreeItemType.Project:
                                            progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedImgLinkUuid);
                                            break;
                                        case TreeItemType.Plan:
                                            if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(source.Planuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedImgLinkUuid);
                                            break;
                                        case TreeItemType.Group:
                                            if (ShenmaGlobal.FilterArgs.GroupUuid.Equals(source.Groupuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedImgLinkUuid);
                                            break;
                                    }
                                }

                                // An updated original from this manager's key goes to UpdatedKeys
                                // instead of being judged by the selection.
                                if (source.Tag == OnlineType.Update && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    progressBar.ProgressArg.UpdatedKeys.Add(source.AdvancedImgLinkUuid);
                                }
                            }

                            // The pasted link's uuid is added for every tagged item, cut or copy.
                            progressBar.ProgressArg.AddedKeys.Add(target.AdvancedImgLinkUuid);
                            // Created once per paste; the editor of the first tagged link is the
                            // one kept.
                            if (progressBar.ProgressArg.Tag == null)
                                progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = editor,
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                };
                            {
                                var pasteHelper = ChangeType(progressBar.ProgressArg.Tag, new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = new CopyEditor(),
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                });
                                {
                                    string value;
                                    // The first plan seen for each source group wins; later links
                                    // of the same group leave the entry unchanged.
                                    if (!pasteHelper.Source.TryGetValue(source.Groupuuid, out value))
                                        pasteHelper.Source.Add(source.Groupuuid, source.Planuuid);
                                    // The target map records each destination group once, with its
                                    // plan.
                                    if (!pasteHelper.Target.TryGetValue(target.Groupuuid, out value))
                                        pasteHelper.Target.Add(target.Groupuuid, target.Planuuid);
                                }
                            }
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    // Success fills the bar and marks the result before the completion step reads
                    // the shared ProgressArg.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AdvancedImgLinkPasteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Close:
                    // On Close the whole tree is reloaded and the gathered keys are discarded.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 创意高级图文链接 粘贴初始化
        /// </summary>
        /// <param name="args"></param>
        private void AdvancedImgLinkPasteComplete(ProgressArgs args)
        {
            // Mirrors PhonePasteComplete with BAdvancedImgLink doing the repeat and count checks.
            if (args.Tag != null)
            {
                var helper = ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });

                var editor = helper.CopyEditorInfo;
                var source = helper.Source;
                var target = helper.Target;

                // Only a cut re-validates the groups the links were taken from.
                if (editor.EditType == EditType.Cuting)
                {
                    if (source != null && source.Count > 0)
                    {
                        // The SourceKey from the stored editor decides which key the source groups
                        // are checked under.
                        TreeViewManager.AsyncSetBatchItemFlag(editor.SourceKey, source);
                        BAdvancedImgLink.RepeatValidation(editor.SourceKey, source.Keys.ToList());
                        BAdvancedImgLink.CountValidation(editor.SourceKey, source.Keys.ToList());
                    }
                }

                // The destination groups are flagged and checked under MKey in every case that
                // reaches here.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                BAdvancedImgLink.RepeatValidation(MKey, target.Keys.ToList());
                BAdvancedImgLink.CountValidation(MKey, target.Keys.ToList());

                // Refreshes the display with the added, deleted and updated link uuids.
                MainManager.FreshDisplay(args);
            }
        }

        #endregion

        #region 创意高级黄金展位

        /// <summary>
        /// 创意高级黄金展位 初始化
        /// </summary>
        private void AdvancedGoldenPasteCallback(IAsyncResult ar)
        {
            // Same state handling as the other paste callbacks, for advanced golden slot items.
            var message = ar.AsyncState as MyAsyncCallbackModel;
            switch (message.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    progressBar.Value = message.CurrentNumber;
                    {
                        if (message.Tag != null)
                        {
                            // Each tagged message holds one original and one pasted
                            // VAdvancedGolden, identified by AdvancedGoldenUuid.
                            var helper = ChangeType(message.Tag, new PasteHelper<VAdvancedGolden>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VAdvancedGolden(),
                                Target = new VAdvancedGolden()
                            });

                            var editor = helper.CopyEditorInfo;
                            var source = helper.Source;
                            var target = helper.Target;

                            // Without a cut, the original keeps its place and no deleted or
                            // updated key is recorded.
                            if (editor.EditType == EditType.Cuting)
                            {
                                // The original must carry the -1 marker and come from this
                                // manager's key before removal is considered.
                                if ((int)source.Tag == -1 && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // A plan or group selection records the removal only when the
                                    // original's plan or group uuid equals the filter's.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                    {
                                        case TreeItemType.Project:
                                            progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedGoldenUuid);
                                            break;
                                        case TreeItemType.Plan:
                                            if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(source.Planuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedGoldenUuid);
                                            break;
                                        case TreeItemType.Group:
                                            if (ShenmaGlobal.FilterArgs.GroupUuid.Equals(source.Groupuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedGoldenUuid);
                                            break;
                                    }
                                }

                                // Updated originals are listed only when they share this manager's
                                // key.
                                if (source.Tag == OnlineType.Update && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    progressBar.ProgressArg.UpdatedKeys.Add(source.AdvancedGoldenUuid);
                                }
                            }

                            // The pasted item is always listed as added once its message has a
                            // Tag.
                            progressBar.ProgressArg.AddedKeys.Add(target.AdvancedGoldenUuid);
                            // The first tagged item sets up the shared helper and its editor;
                            // later items reuse it.
                            if (progressBar.ProgressArg.Tag == null)
                                progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = editor,
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                };
                            {
                                var pasteHelper = ChangeType(progressBar.ProgressArg.Tag, new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = new CopyEditor(),
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                });
                                {
                                    string value;
                                    // Group uuids become keys, and plan uuids their values,
                                    // keeping the first plan seen.
                                    if (!pasteHelper.Source.TryGetValue(source.Groupuuid, out value))
                                        pasteHelper.Source.Add(source.Groupuuid, source.Planuuid);
                                    // Destination groups are added once each, e.g. ten items into
                                    // G3 give one entry for G3.
                                    if (!pasteHelper.Target.TryGetValue(target.Groupuuid, out value))
                                        pasteHelper.Target.Add(target.Groupuuid, target.Planuuid);
                                }
                            }
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    // The bar is filled and the result set before AdvancedGoldenPasteComplete
                    // reads the collected state.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AdvancedGoldenPasteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Close:
                    // Close rebuilds the tree from the root and reports failure through
                    // ReturnResult.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 创意高级黄金展位 粘贴初始化
        /// </summary>
        /// <param name="args"></param>
        private void AdvancedGoldenPasteComplete(ProgressArgs args)
        {
            // Same flow as the other completion methods, validated through BAdvancedGolden.
            if (args.Tag != null)
            {
                var helper = ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });

                var editor = helper.CopyEditorInfo;
                var source = helper.Source;
                var target = helper.Target;

                // The cut flag decides whether the groups the items came from are checked again.
                if (editor.EditType == EditType.Cuting)
                {
                    if (source != null && source.Count > 0)
                    {
                        // The source groups are flagged and validated under the key they were cut
                        // from.
                        TreeViewManager.AsyncSetBatchItemFlag(editor.SourceKey, source);
                        BAdvancedGolden.RepeatValidation(editor.SourceKey, source.Keys.ToList());
                        BAdvancedGolden.CountValidation(editor.SourceKey, source.Keys.ToList());
                    }
                }

                // The destination groups are flagged and validated under MKey.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                BAdvancedGolden.RepeatValidation(MKey, target.Keys.ToList());
                BAdvancedGolden.CountValidation(MKey, target.Keys.ToList());

                // The refresh gets the complete ProgressArg gathered for this paste.
                MainManager.FreshDisplay(args);
            }
        }

        #endregion

        #region 创意高级创意CSS

        /// <summary>
        /// 创意高级创意CSS 初始化
        /// </summary>
        private void AdvancedCssPasteCallback(IAsyncResult ar)
        {
            // Same state handling as the other callbacks, for advanced CSS creative items.
            var message = ar.AsyncState as MyAsyncCallbackModel;
            switch (message.State)
            {
                case MyAsyncCallbackModel.StateType.Doing:
                    progressBar.Value = message.CurrentNumber;
                    {
                        if (message.Tag != null)
                        {
                            // The Tag is read as a pair of VAdvancedCss items, tracked by
                            // AdvancedCssUuid.
                            var helper = ChangeType(message.Tag, new PasteHelper<VAdvancedCss>
                            {
                                CopyEditorInfo = new CopyEditor(),
                                Source = new VAdvancedCss(),
                                Target = new VAdvancedCss()
                            });

                            var editor = helper.CopyEditorInfo;
                            var source = helper.Source;
                            var target = helper.Target;

                            // As above, deleted and updated keys are considered only when the
                            // editor reports a cut.
                            if (editor.EditType == EditType.Cuting)
                            {
                                // Removal needs both the -1 marker on the original and the same
                                // key as this manager.
                                if ((int)source.Tag == -1 && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    // The tree selection limits the removal to originals shown
                                    // under it; project selections include every such item.
                                    switch (ShenmaGlobal.FilterArgs.EditorTreeSelectedItem.ItemType)
                                    {
                                        case TreeItemType.Project:
                                            progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedCssUuid);
                                            break;
                                        case TreeItemType.Plan:
                                            if (ShenmaGlobal.FilterArgs.PlanUuid.Equals(source.Planuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedCssUuid);
                                            break;
                                        case TreeItemType.Group:
                                            if (ShenmaGlobal.FilterArgs.GroupUuid.Equals(source.Groupuuid))
                                                progressBar.ProgressArg.DeletedKeys.Add(source.AdvancedCssUuid);
                                            break;
                                    }
                                }

                                // An original tagged OnlineType.Update in this key is marked as
                                // updated.
                                if (source.Tag == OnlineType.Update && editor.SourceKey.Key.Equals(MKey.Key))
                                {
                                    progressBar.ProgressArg.UpdatedKeys.Add(source.AdvancedCssUuid);
                                }
                            }

                            // The copy's uuid is added for every tagged message.
                            progressBar.ProgressArg.AddedKeys.Add(target.AdvancedCssUuid);
                            // Only the first tagged item creates the helper, so its editor decides
                            // the cut handling at completion.
                            if (progressBar.ProgressArg.Tag == null)
                                progressBar.ProgressArg.Tag = new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = editor,
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                };
                            {
                                var pasteHelper = ChangeType(progressBar.ProgressArg.Tag, new PasteHelper<Dictionary<string, string>>
                                {
                                    CopyEditorInfo = new CopyEditor(),
                                    Source = new Dictionary<string, string>(),
                                    Target = new Dictionary<string, string>()
                                });
                                {
                                    string value;
                                    // A source group keeps the plan of the first item seen in it.
                                    if (!pasteHelper.Source.TryGetValue(source.Groupuuid, out value))
                                        pasteHelper.Source.Add(source.Groupuuid, source.Planuuid);
                                    // A target group is stored once with its plan, however many
                                    // items go into it.
                                    if (!pasteHelper.Target.TryGetValue(target.Groupuuid, out value))
                                        pasteHelper.Target.Add(target.Groupuuid, target.Planuuid);
                                }
                            }
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.Complete:
                    // The bar is filled and success set before AdvancedCssPasteComplete applies
                    // the collected groups.
                    progressBar.Value = progressBar.MaxValue;
                    progressBar.ReturnResult = true;
                    AdvancedCssPasteComplete(progressBar.ProgressArg);
                    break;
                case MyAsyncCallbackModel.StateType.Close:
                    // Close reloads the tree from its root view and sets ReturnResult to false.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);
                    progressBar.ReturnResult = false;
                    break;
            }
        }

        /// <summary>
        /// 创意高级创意CSS 粘贴初始化
        /// </summary>
        /// <param name="args"></param>
        private void AdvancedCssPasteComplete(ProgressArgs args)
        {
            // Mirrors the other completion methods, with BAdvancedCss doing the checks.
            if (args.Tag != null)
            {
                var helper = ChangeType(args.Tag, new PasteHelper<Dictionary<string, string>>
                {
                    CopyEditorInfo = new CopyEditor(),
                    Source = new Dictionary<string, string>(),
                    Target = new Dictionary<string, string>()
                });

                var editor = helper.CopyEditorInfo;
                var source = helper.Source;
                var target = helper.Target;

                // The cut flag from the stored editor decides whether the source groups are
                // handled.
                if (editor.EditType == EditType.Cuting)
                {
                    if (source != null && source.Count > 0)
                    {
                        // The source groups are flagged and validated under the SourceKey they
                        // were cut from.
                        TreeViewManager.AsyncSetBatchItemFlag(editor.SourceKey, source);
                        BAdvancedCss.RepeatValidation(editor.SourceKey, source.Keys.ToList());
                        BAdvancedCss.CountValidation(editor.SourceKey, source.Keys.ToList());
                    }
                }

                // The target groups are flagged and validated under MKey for both cut and copy.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, target);
                BAdvancedCss.RepeatValidation(MKey, target.Keys.ToList());
                BAdvancedCss.CountValidation(MKey, target.Keys.ToList());

                // This refresh is the final step and runs only when a Tag was recorded.
                MainManager.FreshDisplay(args);
            }
        }
        #endregion


        #endregion
    }
}
