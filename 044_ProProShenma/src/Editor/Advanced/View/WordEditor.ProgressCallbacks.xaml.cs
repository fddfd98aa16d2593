/*
 * Runs batch word edits over phone, APP, sublink, keyword, idea and group records, and reports
 * progress and results back to this editor window. Each WorkFun replaces the shared
 * progressBar.ProgressArg and hands MKey, the helper and MSelectedData to the matching business
 * call. It also passes one of two callbacks, chosen by helper.NeedCopy. The callbacks move the
 * progress bar. For each processed item they record its key in AddedKeys or UpdatedKeys and
 * collect a dictionary of affected parent keys in ProgressArg.Tag. The CompleteFun methods read
 * that dictionary to set tree flags, run validations and refresh views, then pass the total item
 * count to ResultFun, which asks the user whether to close.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Pro.ProjectInterfaces;
using Pro.Model;
using Pro.Bll.Shenma;
using Pro.Model.Common;
using System.Windows;
using MelriRio;
using Pro.Model.Shenma;
using MelriRio.Progress.ProgressHandler;
using Pro.ProShenma.Manager;
using Pro.Model.Enum;
namespace Pro.ProShenma.Editor.Advanced.View
{
    using Control = MelriRio;
    /// <summary>
    /// 它屘痗GO囨傷
    /// </summary>
    public partial class WordEditor : FixedWindow
    {
        #region 湔腴饜傷ㄛ揭燴砐饜傷諾
        //棒譙湔腴饜傷敦諳揖硐⻌ㄛ殿隙敦諳硐⻌杅郖⻌周燴笢堻恅掛峈恅掛 
        /// <summary>
        /// 賤棒銎痌
        /// </summary>
        /// <param name="count"></param>
        private void ResultFun(int count)
        {
            // The dialog work is queued through ThreadContext.BeginInvoke together with this
            // window, so ResultFun returns at once and the message boxes are shown later inside
            // the delegate, not on the caller's stack.
            ThreadContext.BeginInvoke(() =>
            {
                string message;
                // A count of zero means no item matched. The user only gets a notice saying
                // nothing matched and asking them to check the conditions and search range, and
                // the window stays open.
                if (count == 0)
                {
                    message = "未找到与条件匹配的项目，请确认条件及搜索范围是否正确。";
                    MessageDialog.Show(message, "提示", MessageBoxButton.OK);
                    return;
                }
                // Otherwise the count is shown with a question whether to exit editing. For
                // example, 5 added plus 2 updated keys from a CompleteFun give a count of 7 in
                // this message.
                message = string.Format("共修改{0}个符合条件的项目,是否退出编辑？", count);
                if (MessageBoxResult.Yes == MessageDialog.Show(message, "提示", MessageBoxButton.YesNo))
                { 
                    // Only a Yes answer sets ReturnResult to true before closing, so the caller
                    // can tell a confirmed exit apart. A No answer leaves the editor open with
                    // ReturnResult untouched.
                    ReturnResult = true;
                    this.Close();
                }
            }, this);
        }
        #endregion
        #region 痄鯆
        /// <summary>
        /// 痄鯆汜詢最唗
        /// </summary>
        /// <param name="tag"></param>
        private void PhoneWorkFun(Object[] tag)
        {
            // tag[0] must be a WordEditorHelper<EPhone>. Any other type makes the as-cast null,
            // and the NeedCopy read below then throws.
            WordEditorHelper<EPhone> helper = tag[0] as WordEditorHelper<EPhone>;
            // A new ProgressArgs is created for every run, so keys and the Tag dictionary from an
            // earlier run are not carried into this one. DataType is set to Phone before Clear is
            // called on the new instance.
            this.progressBar.ProgressArg = new ProgressArgs();//遣忒progressBar
            this.progressBar.ProgressArg.DataType=DataType.Phone;
            this.progressBar.ProgressArg.Clear();
            // NeedCopy chooses the callback. The NeedCopy variant records each processed phone
            // under AddedKeys, the other under UpdatedKeys, and both build the same group-to-plan
            // dictionary.
            if (helper.NeedCopy)
            {
                // The business call gets the document key, the helper carrying the edit settings
                // and the current selection, and reports each phase back through the callback
                // passed last.
                BPhone.PhoneWordEdit(MKey, helper, MSelectedData, PhoneCallbackNeedCopy);
            }
            else
            {
                BPhone.PhoneWordEdit(MKey, helper, MSelectedData, PhoneCallback);
            }
        }

        /// <summary>
        /// 痄鯆煦催饜傷
        /// </summary>
        /// <param name="status"></param>
        private void PhoneCompleteFun(Control.Progress.ProgressHandler.ProgressArgs args)
        {            
            // args.Tag is read as a group-uuid to plan-uuid dictionary, the shape the phone
            // callbacks build. When no item carried a Tag it stays null and every refresh step
            // below is skipped, but ResultFun still runs, so a zero total still reaches the user.
            Dictionary<string, string> flag = args.Tag as Dictionary<string, string>;
            if(flag !=null && flag.Count > 0)
            {
                // Tree flags are set for the touched groups first, then both validations run over
                // the same group keys, and only after that are the main display and the command
                // view refreshed.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, flag);
                // The keys are group uuids, one per group however many phones in it were edited.
                // The count validation below gets the same list.
                BPhone.RepeatValidation(MKey, flag.Keys.ToList());    //硐⻌笢堻腔恅掛
                BPhone.CountValidation(MKey, flag.Keys.ToList()); //硐⻌汜詢杅堻腔恅掛
                // The whole args object, including AddedKeys and UpdatedKeys, is passed on so the
                // main display can refresh what this run touched.
                MainManager.FreshDisplay(args);//喇吁
                //⻌蚚忒雄僅敦諳
                ComandManager comandM = new ComandManager(_mKey, DataType.Phone);
                // A ComandManager is built for this key and phone data just to refresh that data
                // after the edit.
                comandM.RefreshData(DataType.Phone);
            }
            //賤棒銎痌傷扆腔扢离
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
            
        }

        /// <summary>
        /// 痄鯆腳弇
        /// </summary>
        /// <param name="ar"></param>
        void PhoneCallback(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // ar.AsyncState is expected to be a MyAsyncCallbackModel. Its State tells which phase
            // of the edit is being reported, and states not listed here are ignored.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    // On completion the bar is pinned to its maximum whatever CurrentNumber was
                    // last reported, so it always ends full.
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    // CurrentNumber is the running position of the edit. For example, after 30 of
                    // 120 selected phones the bar shows 30.
                    progressBar.Value = model.CurrentNumber;
                    // Tag is null for progress-only reports. When set, it is the VPhone just
                    // edited in place.
                    if (model.Tag != null)
                    {
                        VPhone item = model.Tag as VPhone;
                        // The phone uuid goes to UpdatedKeys. PhoneCompleteFun adds this count to
                        // AddedKeys.Count for the total shown by ResultFun.
                        this.progressBar.ProgressArg.UpdatedKeys.Add(item.Phoneuuid);  
                        // The dictionary is created lazily on the first edited item, so it stays
                        // null when nothing was processed. PhoneCompleteFun treats null as nothing
                        // to refresh.
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // Dictionary.Add throws on a duplicate key, so each group is recorded
                        // once, with the plan uuid of the first phone seen in it. For example,
                        // phones A and B in group G1 give one entry, G1 mapped to A's plan.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // BeginGetData clears the main tree and puts its root view into loading state
                    // before fresh data arrives.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView);            
                    break;
            }


        } 

        /// <summary>
        /// 痄鯆腳弇
        /// </summary>
        /// <param name="ar"></param>
        void PhoneCallbackNeedCopy(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Same phases as PhoneCallback. The only difference is that processed phones are
            // recorded in AddedKeys instead of UpdatedKeys.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    // The bar is forced to its maximum when the run reports completion.
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    // The bar follows the running item position from the model.
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        VPhone item = model.Tag as VPhone;
                        // Keys land in AddedKeys here, which ResultFun's total counts the same way
                        // as updated keys.
                        this.progressBar.ProgressArg.AddedKeys.Add(item.Phoneuuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // The guard keeps one entry per group and prevents the duplicate-key
                        // exception from Dictionary.Add.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The tree is emptied and shown as loading while data is fetched again.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 
        #endregion
        #region 酀宒
        /// <summary>
        /// Follows the same reset-then-dispatch steps as PhoneWorkFun. tag[0] must be a
        /// WordEditorHelper&lt;EAPP&gt;, or the NeedCopy read throws.
        /// </summary>
        private void APPWorkFun(object[] tag)
        {
            //婓湔腴宎趙硌鍔this.progressBar
            WordEditorHelper<EAPP> helper = tag[0] as WordEditorHelper<EAPP>;
            this.progressBar.ProgressArg = new ProgressArgs();//遣忒progressBar
            // APP runs are tagged DataType.Creative, the same value APPCompleteFun passes to
            // ComandManager for its refresh.
            this.progressBar.ProgressArg.DataType=DataType.Creative;
            this.progressBar.ProgressArg.Clear();
            // NeedCopy decides whether processed APP keys end up in AddedKeys or UpdatedKeys.
            if (helper.NeedCopy)
            {
                BAPP.APPWordEdit(MKey, helper, MSelectedData, APPCallbackNeedCopy);
            }
            else
            {
                BAPP.APPWordEdit(MKey, helper, MSelectedData, APPCallback);
            }
        }
        /// <summary>
        /// 酀宒煦催饜傷
        /// </summary>
        /// <param name="status"></param>
        private void APPCompleteFun(Control.Progress.ProgressHandler.ProgressArgs args)
        {            
            // The group-to-plan dictionary built by the APP callbacks. When it is null or empty,
            // only ResultFun runs.
            Dictionary<string, string> flag = args.Tag as Dictionary<string, string>;
            if(flag !=null && flag.Count > 0)
            {
                // Same order as for phones: tree flags, then repeat and count validation over the
                // group keys, then the display and command refresh.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, flag);
                BAPP.RepeatValidation(MKey, flag.Keys.ToList());    //硐⻌笢堻腔恅掛
                BAPP.CountValidation(MKey, flag.Keys.ToList()); //硐⻌酀宒杅堻腔恅掛
                MainManager.FreshDisplay(args);//喇吁
                //⻌蚚忒雄僅敦諳
                ComandManager comandM = new ComandManager(_mKey, DataType.Creative);
                // The command view is refreshed as Creative data, matching the DataType set in
                // APPWorkFun.
                comandM.RefreshData(DataType.Creative);
            }
            //賤棒銎痌傷扆腔扢离
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
            
        }

        /// <summary>
        /// 酀宒腳弇
        /// </summary>
        /// <param name="ar"></param>
        void APPCallback(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Dispatches on the reported phase, just as PhoneCallback does.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    // Completion pins the bar to full.
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        // A non-null Tag is a VAPP. Its APPuuid is counted as updated.
                        VAPP item = model.Tag as VAPP;
                        this.progressBar.ProgressArg.UpdatedKeys.Add(item.APPuuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // Only the first APP seen in a group decides that group's plan entry.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The tree reload starts from the root view on BeginGetData.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 

        /// <summary>
        /// 酀宒腳弇
        /// </summary>
        /// <param name="ar"></param>
        void APPCallbackNeedCopy(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Variant used when NeedCopy is set. The APP uuids go to AddedKeys.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    // The progress bar follows CurrentNumber.
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        VAPP item = model.Tag as VAPP;
                        // AddedKeys collects the APP uuids for the total shown by ResultFun.
                        this.progressBar.ProgressArg.AddedKeys.Add(item.APPuuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // Groups already present are skipped, which keeps Dictionary.Add from
                        // throwing.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The main tree is cleared and set to loading.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 
        #endregion
        #region 諳諷譯
        /// <summary>
        /// Same reset-then-dispatch pattern for sublinks. tag[0] must be a
        /// WordEditorHelper&lt;ESublink&gt;.
        /// </summary>
        private void SublinkWorkFun(object[] tag)
        {
            //婓湔腴宎趙硌鍔this.progressBar
            WordEditorHelper<ESublink> helper = tag[0] as WordEditorHelper<ESublink>;
            this.progressBar.ProgressArg = new ProgressArgs();//遣忒progressBar
            // The progress arg is tagged Sublink, the same type SublinkCompleteFun refreshes.
            this.progressBar.ProgressArg.DataType=DataType.Sublink;
            this.progressBar.ProgressArg.Clear();
            // NeedCopy routes results to AddedKeys, otherwise to UpdatedKeys.
            if (helper.NeedCopy)
            {
                BSublink.SublinkWordEdit(MKey, helper, MSelectedData, SublinkCallbackNeedCopy);
            }
            else
            {
                BSublink.SublinkWordEdit(MKey, helper, MSelectedData, SublinkCallback);
            }
        }
        /// <summary>
        /// 諳諷譯煦催饜傷
        /// </summary>
        /// <param name="status"></param>
        private void SublinkCompleteFun(Control.Progress.ProgressHandler.ProgressArgs args)
        {            
            // The dictionary keys are group uuids gathered by the sublink callbacks. It is null
            // when no item carried a Tag.
            Dictionary<string, string> flag = args.Tag as Dictionary<string, string>;
            if(flag !=null && flag.Count > 0)
            {
                // Sublinks get the same full treatment as phones and APP: tree flags, repeat and
                // count validation, then refresh.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, flag);
                BSublink.RepeatValidation(MKey, flag.Keys.ToList());    //硐⻌笢堻腔恅掛
                BSublink.CountValidation(MKey, flag.Keys.ToList()); //硐⻌諳諷譯杅堻腔恅掛
                MainManager.FreshDisplay(args);//喇吁
                //⻌蚚忒雄僅敦諳
                ComandManager comandM = new ComandManager(_mKey, DataType.Sublink);
                // The command view reloads sublink data for this key.
                comandM.RefreshData(DataType.Sublink);
            }
            //賤棒銎痌傷扆腔扢离
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
            
        }
        /// <summary>
        /// 諳諷譯腳弇
        /// </summary>
        /// <param name="ar"></param>
        void SublinkCallback(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Dispatches on the reported phase, just as the other callbacks do.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    // The bar is pinned to full on completion.
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        // A non-null Tag is a VSublink. Its Sublinkuuid is recorded as updated.
                        VSublink item = model.Tag as VSublink;
                        this.progressBar.ProgressArg.UpdatedKeys.Add(item.Sublinkuuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // One dictionary entry per group. Later sublinks of the same group are
                        // ignored.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The tree reload happens on BeginGetData.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 

        /// <summary>
        /// 諳諷譯腳弇
        /// </summary>
        /// <param name="ar"></param>
        void SublinkCallbackNeedCopy(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Variant used when NeedCopy is set. It records sublink uuids in AddedKeys.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    // The bar tracks the running position.
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        VSublink item = model.Tag as VSublink;
                        // The added sublink uuid counts toward ResultFun's total.
                        this.progressBar.ProgressArg.AddedKeys.Add(item.Sublinkuuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // The guard prevents duplicate group keys.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The main tree is cleared and shown as loading.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 
        #endregion
        #region 觼迠雄
        /// <summary>
        /// 觼迠雄汜詢最唗
        /// </summary>
        /// <param name="tag"></param>
        private void KeyWordWorkFun(object[] tag)
        {
            //婓湔腴宎趙硌鍔this.progressBar
            WordEditorHelper<EKeyWord> helper = tag[0] as WordEditorHelper<EKeyWord>;
            // A fresh progress state is tagged KeyWord before the keyword edit starts. tag[0] must
            // be a WordEditorHelper<EKeyWord>.
            this.progressBar.ProgressArg = new ProgressArgs();//遣忒progressBar
            this.progressBar.ProgressArg.DataType=DataType.KeyWord;
            this.progressBar.ProgressArg.Clear();
            // NeedCopy chooses between the AddedKeys and UpdatedKeys callbacks.
            if (helper.NeedCopy)
            {
                BKeyWord.KeyWordWordEdit(MKey, helper, MSelectedData, KeyWordCallbackNeedCopy);
            }
            else
            {
                BKeyWord.KeyWordWordEdit(MKey, helper, MSelectedData, KeyWordCallback);
            }
        }

        /// <summary>
        /// 觼迠雄煦催饜傷
        /// </summary>
        /// <param name="status"></param>
        private void KeyWordCompleteFun(Control.Progress.ProgressHandler.ProgressArgs args)
        {            
            // The group-to-plan dictionary built by the keyword callbacks.
            Dictionary<string, string> flag = args.Tag as Dictionary<string, string>;
            if(flag !=null && flag.Count > 0)
            {
                // Keywords get tree flags and repeat validation only. Unlike phones, APP and
                // sublinks, no count validation runs for this type.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, flag);              
                BKeyWord.RepeatValidation(MKey, flag.Keys.ToList());    //硐⻌笢堻腔恅掛
                MainManager.FreshDisplay(args);//喇吁
                //⻌蚚忒雄僅敦諳
                ComandManager comandM = new ComandManager(_mKey,  DataType.KeyWord);
                // The command view reloads keyword data for this key.
                comandM.RefreshData(DataType.KeyWord);
            }
            //賤棒銎痌傷扆腔扢离
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
            
        }

        /// <summary>
        /// 觼迠雄腳弇
        /// </summary>
        /// <param name="ar"></param>
        void KeyWordCallback(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Dispatches on the reported phase, just as the other callbacks do.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    // The bar is pinned to full on completion.
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        // A non-null Tag is a VKeyWord. Its KeyWorduuid is recorded as updated.
                        VKeyWord item = model.Tag as VKeyWord;
                        this.progressBar.ProgressArg.UpdatedKeys.Add(item.KeyWorduuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // Each group is recorded once, with the plan of the first keyword seen in
                        // it.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The tree is cleared and set to loading before data is fetched again.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 

        /// <summary>
        /// 觼迠雄腳弇
        /// </summary>
        /// <param name="ar"></param>
        void KeyWordCallbackNeedCopy(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Variant used when NeedCopy is set. Keyword uuids go to AddedKeys.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    // The progress bar follows CurrentNumber.
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        VKeyWord item = model.Tag as VKeyWord;
                        // The added keyword uuid is counted by ResultFun the same way as an
                        // updated one.
                        this.progressBar.ProgressArg.AddedKeys.Add(item.KeyWorduuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // The guard keeps group keys unique for Dictionary.Add.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The main tree reload starts from the root view.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 
        #endregion

        #region 奀鯤
        /// <summary>
        /// 奀鯤汜詢最唗
        /// </summary>
        /// <param name="tag"></param>
        private void IdeaWorkFun(object[] tag)
        {
            //婓湔腴宎趙硌鍔this.progressBar
            WordEditorHelper<EIdea> helper = tag[0] as WordEditorHelper<EIdea>;
            // Idea runs reset the progress state and tag it Idea. tag[0] must be a
            // WordEditorHelper<EIdea>.
            this.progressBar.ProgressArg = new ProgressArgs();//遣忒progressBar
            this.progressBar.ProgressArg.DataType=DataType.Idea;
            this.progressBar.ProgressArg.Clear();
            // NeedCopy routes processed idea uuids to AddedKeys, otherwise to UpdatedKeys.
            if (helper.NeedCopy)
            {
                BIdea.IdeaWordEdit(MKey, helper, MSelectedData, IdeaCallbackNeedCopy);
            }
            else
            {
                BIdea.IdeaWordEdit(MKey, helper, MSelectedData, IdeaCallback);
            }
        }
        /// <summary>
        /// 奀鯤煦催饜傷
        /// </summary>
        /// <param name="status"></param>
        private void IdeaCompleteFun(Control.Progress.ProgressHandler.ProgressArgs args)
        {            
            // The group-to-plan dictionary from the idea callbacks.
            Dictionary<string, string> flag = args.Tag as Dictionary<string, string>;
            if(flag !=null && flag.Count > 0)
            {
                // Like keywords, ideas get tree flags and repeat validation but no count
                // validation.
                TreeViewManager.AsyncSetBatchItemFlag(MKey, flag);
                BIdea.RepeatValidation(MKey, flag.Keys.ToList());    //硐⻌笢堻腔恅掛
                MainManager.FreshDisplay(args);//喇吁
                //⻌蚚忒雄僅敦諳
                ComandManager comandM = new ComandManager(_mKey, DataType.Idea);
                // The command view reloads idea data for this key.
                comandM.RefreshData(DataType.Idea);
            }
            //賤棒銎痌傷扆腔扢离
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
            
        }

        /// <summary>
        /// 奀鯤腳弇
        /// </summary>
        /// <param name="ar"></param>
        void IdeaCallback(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Dispatches on the reported phase, just as the other callbacks do.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    // Completion pins the bar to its maximum.
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        // A non-null Tag is a VIdea. Its Ideauuid is recorded as updated.
                        VIdea item = model.Tag as VIdea;
                        this.progressBar.ProgressArg.UpdatedKeys.Add(item.Ideauuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // One entry per group, holding the plan of the first idea seen in it.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The tree is cleared and shown as loading.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 

        /// <summary>
        /// 奀鯤腳弇
        /// </summary>
        /// <param name="ar"></param>
        void IdeaCallbackNeedCopy(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Variant used when NeedCopy is set. Idea uuids go to AddedKeys.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    // The bar tracks the running position.
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        VIdea item = model.Tag as VIdea;
                        // The added idea uuid counts toward ResultFun's total.
                        this.progressBar.ProgressArg.AddedKeys.Add(item.Ideauuid);  
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//groupuuid-planuuid
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // The guard prevents a duplicate-key exception on Add.
                        if (!flag.TryGetValue(item.Groupuuid, out planUUID))
                        {
                            flag.Add(item.Groupuuid, item.Planuuid);
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The main tree reload happens on BeginGetData.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 
        #endregion
       #region 窒
       /// <summary>
       /// 窒汜詢最唗
       /// </summary>
       /// <param name="tag"></param>
        private void GroupWorkFun(object[] tag)
        {
            //婓湔腴宎趙硌鍔this.progressBar
            WordEditorHelper<EGroup> helper = tag[0] as WordEditorHelper<EGroup>;
            // Group runs reset the progress state and tag it Group. tag[0] must be a
            // WordEditorHelper<EGroup>.
            this.progressBar.ProgressArg = new ProgressArgs();//遣忒progressBar
            this.progressBar.ProgressArg.DataType=DataType.Group;
            this.progressBar.ProgressArg.Clear();
            // NeedCopy selects which group callback receives the progress reports.
            if (helper.NeedCopy)
            {
                BGroup.GroupWordEdit(MKey, helper, MSelectedData, GroupCallbackNeedCopy);
            }
            else
            {
                BGroup.GroupWordEdit(MKey, helper, MSelectedData, GroupCallback);
            }
        }
        /// <summary>
        /// 窒煦催饜傷
        /// </summary>
        /// <param name="status"></param>
        private void GroupCompleteFun(Control.Progress.ProgressHandler.ProgressArgs args)
        {            
            // For groups, the Tag dictionary is keyed by plan uuid, not group uuid, as built in
            // GroupCallback.
            Dictionary<string, string> flag = args.Tag as Dictionary<string, string>;
            if(flag !=null && flag.Count > 0)
            {
                // No batch tree flag call happens for groups. The tree is updated per item by
                // ModifyGroup in GroupCallback, and repeat validation here receives plan uuids.
                BGroup.RepeatValidation(MKey, flag.Keys.ToList());    //硐⻌笢堻腔恅掛
                MainManager.FreshDisplay(args);//喇吁
                //⻌蚚忒雄僅敦諳
                ComandManager comandM = new ComandManager(_mKey, DataType.Group);
                // The command view reloads group data for this key.
                comandM.RefreshData(DataType.Group);
            }
            //賤棒銎痌傷扆腔扢离
            ResultFun(args.AddedKeys.Count + args.UpdatedKeys.Count);
            
        }

        /// <summary>
        /// 窒腳弇
        /// </summary>
        /// <param name="ar"></param>
        void GroupCallback(IAsyncResult ar)
        {
            //阨勤腔腳弇喇靡備
            MyAsyncCallbackModel model = ar.AsyncState as MyAsyncCallbackModel;
            // Same phases as the other callbacks. The Doing branch also updates the tree as each
            // group arrives.
            switch (model.State)
            {
                //呾￤饜瓞
                case MyAsyncCallbackModel.StateType.Completed:
                    // The bar is pinned to full on completion.
                    progressBar.Value = progressBar.MaxValue;   //場宎趙峈湔腴
                    break;
                //璃賤棒
                case MyAsyncCallbackModel.StateType.Doing:
                    progressBar.Value = model.CurrentNumber;
                    if (model.Tag != null)
                    {
                        // A non-null Tag is a VGroup. Its own Groupuuid is recorded as updated.
                        VGroup item = model.Tag as VGroup;
                        this.progressBar.ProgressArg.UpdatedKeys.Add(item.Groupuuid);
                        // The tree node for this group is modified right away, during progress,
                        // instead of in GroupCompleteFun.
                        TreeViewManager.ModifyGroup(MKey, item ,false);
                        if (this.progressBar.ProgressArg.Tag == null)
                        {
                            // The dictionary maps plan uuid to an empty string, because
                            // GroupCompleteFun reads only its keys.
                            this.progressBar.ProgressArg.Tag = new Dictionary<string, string>();//planuuid-""
                        }
                        Dictionary<string, string> flag = this.progressBar.ProgressArg.Tag as Dictionary<string, string>;
                        string planUUID;
                        // Each plan is recorded once, however many of its groups were edited. For
                        // example, groups G1 and G2 in plan P1 give the single key P1.
                        if (!flag.TryGetValue(item.Planuuid, out planUUID))
                        {
                            flag.Add(item.Planuuid, "");
                        }
                    }
                    break;
                case MyAsyncCallbackModel.StateType.BeginGetData:
                    // The tree is cleared and set to loading before data is fetched again.
                    MainManager.MainTree.Clear();
                    MainManager.MainTree.Loading(MainManager.TreeRootView); 
                    break;
            }


        } 
       #endregion

    }
}
