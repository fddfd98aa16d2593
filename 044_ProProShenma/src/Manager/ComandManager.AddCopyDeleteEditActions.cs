/*
 * Carries out add, batch, delete, edit, download and saved-search actions for the item type held
 * in ItemType. Add, AddAuto and Batch open a modal dialog owned by the main window and return the
 * dialog's ReturnResult. Delete and Edit pass the selected rows to Pro.Bll.Shenma routines that
 * run asynchronously and report back through DeleteCallback or EditCallback. Every dialog and
 * business call works on the data key cast from MKey, and the shared progressBar.ProgressArg is
 * retyped and cleared before each delete or edit starts. DownloadData and EditAdSearch also
 * refresh the main window's trees, combo boxes and display once their dialogs succeed.
 */
namespace Pro.ProShenma.Manager
{
    using Pro.ProShenma.CommonClass;
    using Pro.ProShenma.Editor.Adder.View;
    using Pro.ProShenma.Editor.Batch.View;
    using Pro.ProShenma.SynOnline.Download;
    using System;
    using System.Windows;
    public partial class ComandManager
    {
        /// <summary>
        /// Opens the add dialog that matches ItemType and returns true only when that dialog sets
        /// ReturnResult; an ItemType with no case shows nothing and returns false. tags[0] is an id
        /// and tags[1] a group id, both read with as string. A missing position becomes
        /// string.Empty, but a present value that is not a string becomes null. Example: Add("p1")
        /// for a Keyword passes id "p1" and groupId string.Empty to KeywordAddDefault.
        /// </summary>
        private bool Add(params object[] tags)
        {
            string id = ((tags != null) && (tags.Length > 0)) ? (tags[0] as string) : string.Empty;
            string groupId = ((tags != null) && (tags.Length > 1)) ? (tags[1] as string) : string.Empty;
            // Plan gets only the data key. Group adds the id. Every other case passes the key, the
            // id and the group id.
            switch (this.ItemType)
            {
                case Pro.Model.Enum.DataType.Plan:
                {
                    PlanAdd wnd = new PlanAdd((Pro.Model.DBKey) this.MKey);
                    // The main window owns the dialog, and ShowDialog blocks until the dialog
                    // closes, so ReturnResult is read only after the user is done with it.
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.Group:
                {
                    GroupAdd wnd = new GroupAdd((Pro.Model.DBKey) this.MKey, id);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.Keyword:
                {
                    // The Keyword, Idea, Sublink, Phone and advanced cases below repeat the Plan
                    // pattern unchanged, differing only in which dialog class they build.
                    Pro.ProShenma.Editor.Adder.KeywordAddDefault wnd = new Pro.ProShenma.Editor.Adder.KeywordAddDefault((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.Idea:
                {
                    Pro.ProShenma.Editor.Adder.IdeaAddDefault wnd = new Pro.ProShenma.Editor.Adder.IdeaAddDefault((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.Sublink:
                {
                    Pro.ProShenma.Editor.Adder.SublinkAddDefault wnd = new Pro.ProShenma.Editor.Adder.SublinkAddDefault((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.Phone:
                {
                    Pro.ProShenma.Editor.Adder.PhoneAddDefault wnd = new Pro.ProShenma.Editor.Adder.PhoneAddDefault((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.AdvancedAPP:
                {
                    Pro.ProShenma.Editor.Adder.AdvancedAPPAdd wnd = new Pro.ProShenma.Editor.Adder.AdvancedAPPAdd((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.AdvancedCss:
                {
                    Pro.ProShenma.Editor.Adder.AdvancedCssAdd wnd = new Pro.ProShenma.Editor.Adder.AdvancedCssAdd((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.APP:
                {
                    Pro.ProShenma.Editor.Adder.AppAdd wnd = new Pro.ProShenma.Editor.Adder.AppAdd((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.AdvancedGolden:
                {
                    Pro.ProShenma.Editor.Adder.AdvancedGoldenAdd wnd = new Pro.ProShenma.Editor.Adder.AdvancedGoldenAdd((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.AdvancedImgLink:
                {
                    Pro.ProShenma.Editor.Adder.AdvancedImgLinkAdd wnd = new Pro.ProShenma.Editor.Adder.AdvancedImgLinkAdd((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.Products:
                {
                    Pro.ProShenma.Editor.Adder.AdvancedProductsAdd wnd = new Pro.ProShenma.Editor.Adder.AdvancedProductsAdd((Pro.Model.DBKey) this.MKey, id, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
            }
            // Reached only when ItemType matches no case, so unsupported types report that nothing
            // was added.
            return false;
        }

        /// <summary>
        /// Follows the Add pattern but covers only AdvancedAPP and APP, which open the AddNew
        /// variants of their dialogs. Here tags[0] is read as a plan id. Any other ItemType returns
        /// false without showing a window.
        /// </summary>
        private bool AddAuto(params object[] tags)
        {
            string planId = ((tags != null) && (tags.Length > 0)) ? (tags[0] as string) : string.Empty;
            string groupId = ((tags != null) && (tags.Length > 1)) ? (tags[1] as string) : string.Empty;
            switch (this.ItemType)
            {
                case Pro.Model.Enum.DataType.AdvancedAPP:
                {
                    // The same three values go to the AddNew dialog: the data key from MKey, the
                    // plan id and the group id. Either id is string.Empty when its tag position is
                    // absent.
                    Pro.ProShenma.Editor.Adder.AdvancedAPPAddNew wnd = new Pro.ProShenma.Editor.Adder.AdvancedAPPAddNew((Pro.Model.DBKey) this.MKey, planId, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
                case Pro.Model.Enum.DataType.APP:
                {
                    Pro.ProShenma.Editor.Adder.AppAddNew wnd = new Pro.ProShenma.Editor.Adder.AppAddNew((Pro.Model.DBKey) this.MKey, planId, groupId);
                    wnd.Owner = Application.Current.MainWindow;
                    wnd.ShowDialog();
                    if (!wnd.ReturnResult)
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens a single BatchWindow for every item type and passes ItemType along, so one window
        /// serves all types. tags[0] is a batch type, tags[1] a column name and tags[2] a value,
        /// each string.Empty when absent. Example: Batch("x") passes type "x" with an empty column
        /// name and an empty value. The result is the window's ReturnResult after it closes.
        /// </summary>
        private bool Batch(params object[] tags)
        {
            string type = ((tags != null) && (tags.Length > 0)) ? (tags[0] as string) : string.Empty;
            string columnNameDirect = ((tags != null) && (tags.Length > 1)) ? (tags[1] as string) : string.Empty;
            string valueDirect = ((tags != null) && (tags.Length > 2)) ? (tags[2] as string) : string.Empty;
            BatchWindow wnd = new BatchWindow((Pro.Model.DBKey) this.MKey, this.ItemType, type, columnNameDirect, valueDirect);
            wnd.Owner = Application.Current.MainWindow;
            wnd.ShowDialog();
            return wnd.ReturnResult;
        }

        private bool Copy(params object[] tags)
        {
            return true;
        }

        private bool Cut(params object[] tags)
        {
            return true;
        }

        /// <summary>
        /// Starts an asynchronous delete of the selected rows and returns at once. Success or
        /// failure arrives later in DeleteCallback, which is why this method returns nothing.
        /// Nothing happens when tags[0] is absent, is not a SelectedData, or holds no rows, and an
        /// ItemType without a case is ignored as well.
        /// </summary>
        private void Delete(params object[] tags)
        {
            Pro.Model.SelectedData mdata = ((tags != null) && (tags.Length > 0)) ? (tags[0] as Pro.Model.SelectedData) : null;
            if ((mdata != null) && (mdata.Count > 0))
            {
                // Every case follows the same order: tag the shared progress argument with the
                // data type, clear it, then start the delete. Progress for this delete therefore
                // starts empty and carries the right type.
                switch (this.ItemType)
                {
                    case Pro.Model.Enum.DataType.Plan:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.Plan;
                        this.progressBar.ProgressArg.Clear();
                        // The business routine receives the data key from MKey, the selection, and
                        // DeleteCallback as the AsyncCallback it calls when the work completes.
                        Pro.Bll.Shenma.BPlan.PlanDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.Group:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.Group;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BGroup.GroupDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.Keyword:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.Keyword;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BKeyWord.KeywordDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.Idea:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.Idea;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BIdea.IdeaDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.Sublink:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.Sublink;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BSublink.SublinkDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.Phone:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.Phone;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BPhone.PhoneDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.AdvancedAPP:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.AdvancedAPP;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BAdvancedAPP.AdvancedAPPDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.AdvancedCss:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.AdvancedCss;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BAdvancedCss.AdvancedCssDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.AdvancedGolden:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.AdvancedGolden;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BAdvancedGolden.AdvancedGoldenDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.AdvancedImgLink:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.AdvancedImgLink;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BAdvancedImgLink.AdvancedImgLinkDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.APP:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.APP;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BAPP.APPDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                    case Pro.Model.Enum.DataType.Products:
                    {
                        this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.Products;
                        this.progressBar.ProgressArg.Clear();
                        Pro.Bll.Shenma.BProducts.ProductsDelete((Pro.Model.DBKey) this.MKey, mdata, new AsyncCallback(this.DeleteCallback));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs the account download flow for the ISettingItem in tags[0]. It returns true only
        /// when the progress window ends in the Downloading state and the follow-up refreshes have
        /// been issued. It returns false when the item is missing, the access-token check fails,
        /// the selector is cancelled, or the final state is anything else.
        /// </summary>
        private bool DownloadData(params object[] tags)
        {
            Pro.ProjectInterfaces.ISettingItem item = ((tags != null) && (tags.Length > 0)) ? (tags[0] as Pro.ProjectInterfaces.ISettingItem) : null;
            if (item != null)
            {
                // The token check runs before any window opens, so an item that fails it never
                // reaches the download selector.
                if (!this.CheckAccessTokenComand(item, true))
                {
                    return false;
                }
                DownloadSelector selector = new DownloadSelector(item);
                selector.Owner = Application.Current.MainWindow;
                // ShowDialog returns a nullable bool. GetValueOrDefault turns null into false, so
                // only an explicit confirmation continues.
                bool? dialogResult = selector.ShowDialog();
                if (dialogResult.GetValueOrDefault())
                {
                    // The progress window is configured from the selector's choices before it is
                    // shown: the chosen plan ids as an array, whether to download everything,
                    // whether to delete other data, and whether to fetch quality data.
                    DownloadProgress progressWnd = new DownloadProgress(item);
                    progressWnd.Owner = Application.Current.MainWindow;
                    progressWnd.PlanIds = selector.PlanIds.ToArray();
                    progressWnd.IsDownAll = selector.IsDownLoadAll;
                    progressWnd.IsDeleteOther = selector.IsDeleteOther;
                    progressWnd.IsDownQuality = selector.IsQuality;
                    progressWnd.ShowDialog();
                    // DownState is read after the progress window closes. Downloading at that
                    // point is the only state this code treats as success; it shows the completion
                    // dialog here and triggers the account refresh below.
                    if (progressWnd.DownState == Pro.Model.Enum.ShenmaEnum.AccountDownState.Downloading)
                    {
                        DownloadComplete complete = new DownloadComplete();
                        complete.Owner = Application.Current.MainWindow;
                        complete.ShowDialog();
                    }
                    // The tracking click is sent for every final state once the selector was
                    // confirmed, with the DownState name as its last argument, so unsuccessful
                    // runs are recorded too.
                    Pro.Analytics.TrackingManager.Click2(Pro.Analytics.TrackingModuleCode.Shenma_PlanOperationCode, 20L, "下载完成", Jwsem.Tracking.EDepth.Panel, progressWnd.DownState.ToString());
                    if (progressWnd.DownState == Pro.Model.Enum.ShenmaEnum.AccountDownState.Downloading)
                    {
                        // Stores the current time as the account's operate time. The two routed
                        // events then ask the main window to reload the report plan combo box and
                        // the bonus account for this item.
                        Pro.PromotePlatformShenma.ShenmaLogon.SetOperateTime(item.AccountID, DateTime.Now);
                        MainManager.Main.Routed_Event(new Pro.RoutedProtocol.Routed { Navigation = Pro.RoutedProtocol.NavigationType.Shenma, Operation = Pro.RoutedProtocol.OperationType.InitComboboxReportPlan, Value = item });
                        MainManager.Main.Routed_Event(new Pro.RoutedProtocol.Routed { Navigation = Pro.RoutedProtocol.NavigationType.Shenma, Operation = Pro.RoutedProtocol.OperationType.RefreshBonusAccount, Value = item });
                        // Only an item still marked New moves to UpdateBonus; items in any other
                        // status keep theirs.
                        if (item.Datastatus == Pro.ProjectInterfaces.DataStatus.New)
                        {
                            item.Datastatus = Pro.ProjectInterfaces.DataStatus.UpdateBonus;
                        }
                        MainManager.Main.InitReportDateComboBoxSource(null);
                        // The refresh key is built from the account id with the AccountAccount
                        // type rather than taken from MKey, so the account's own view is redrawn.
                        MainManager.FreshDisplay(new Pro.Model.DBKey { Key = item.AccountID.ToString(), Type = Pro.Model.DBType.AccountAccount });
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Starts an asynchronous bulk edit of the selected rows and reports through EditCallback
        /// instead of a return value. It needs at least three non-null tags: tags[0] a SelectedData
        /// with one or more rows, tags[1] the edited model for ItemType, and tags[2] an array of
        /// the matching E type. Otherwise nothing happens. The cases use the Platform-prefixed data
        /// types, so an ItemType such as plain Plan, which Delete handles, does nothing here.
        /// </summary>
        private void Edit(params object[] tags)
        {
            if (((tags != null) && (tags.Length >= 3)) && ((((tags[0] != null) && (tags[1] != null)) && (tags[2] != null))))
            {
                // The null and length tests repeat the check above. The as cast still gives null
                // when tags[0] is not a SelectedData, and the next line catches that.
                Pro.Model.SelectedData mdata = ((tags != null) && (tags.Length > 0)) ? (tags[0] as Pro.Model.SelectedData) : null;
                if ((mdata != null) && (mdata.Count > 0))
                {
                    switch (this.ItemType)
                    {
                        case Pro.Model.Enum.DataType.PlatformAccountAccount:
                        {
                            // A new VAccount is filled by Copy from the caller's model, and that
                            // instance goes to the business call instead of the object in tags[1].
                            // The E array is passed as the last argument; a value of the wrong
                            // type there becomes null through as.
                            Pro.Model.Shenma.VAccount model = tags[1] as Pro.Model.Shenma.VAccount;
                            Pro.Model.Shenma.VAccount nmodel = new Pro.Model.Shenma.VAccount();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EAccount[] exmodel = tags[2] as Pro.Model.Shenma.EAccount[];
                            // As in Delete, the progress argument is retyped and cleared before
                            // the asynchronous call starts.
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformAccountAccount;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BAccount.AccountEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            // This break and the return in the other cases end the method the same
                            // way, since no code follows the switch.
                            break;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaPlan:
                        {
                            Pro.Model.Shenma.VPlan model = tags[1] as Pro.Model.Shenma.VPlan;
                            Pro.Model.Shenma.VPlan nmodel = new Pro.Model.Shenma.VPlan();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EPlan[] exmodel = tags[2] as Pro.Model.Shenma.EPlan[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaPlan;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BPlan.PlanEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaGroup:
                        {
                            Pro.Model.Shenma.VGroup model = tags[1] as Pro.Model.Shenma.VGroup;
                            Pro.Model.Shenma.VGroup nmodel = new Pro.Model.Shenma.VGroup();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EGroup[] exmodel = tags[2] as Pro.Model.Shenma.EGroup[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaGroup;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BGroup.GroupEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaKeyword:
                        {
                            Pro.Model.Shenma.VKeyWord model = tags[1] as Pro.Model.Shenma.VKeyWord;
                            Pro.Model.Shenma.VKeyWord nmodel = new Pro.Model.Shenma.VKeyWord();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EKeyWord[] exmodel = tags[2] as Pro.Model.Shenma.EKeyWord[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaKeyword;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BKeyWord.KeywordEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaIdea:
                        {
                            Pro.Model.Shenma.VIdea model = tags[1] as Pro.Model.Shenma.VIdea;
                            Pro.Model.Shenma.VIdea nmodel = new Pro.Model.Shenma.VIdea();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EIdea[] exmodel = tags[2] as Pro.Model.Shenma.EIdea[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaIdea;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BIdea.IdeaEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaSublink:
                        {
                            Pro.Model.Shenma.VSublink model = tags[1] as Pro.Model.Shenma.VSublink;
                            Pro.Model.Shenma.VSublink nmodel = new Pro.Model.Shenma.VSublink();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.ESublink[] exmodel = tags[2] as Pro.Model.Shenma.ESublink[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaSublink;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BSublink.SublinkEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaPhone:
                        {
                            Pro.Model.Shenma.VPhone model = tags[1] as Pro.Model.Shenma.VPhone;
                            Pro.Model.Shenma.VPhone nmodel = new Pro.Model.Shenma.VPhone();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EPhone[] exmodel = tags[2] as Pro.Model.Shenma.EPhone[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaPhone;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BPhone.PhoneEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaAdvancedAPP:
                        {
                            // The advanced cases name their locals item, ntem and exitem, but take
                            // the same copy-then-edit steps as the model cases.
                            Pro.Model.Shenma.VAdvancedAPP item = tags[1] as Pro.Model.Shenma.VAdvancedAPP;
                            Pro.Model.Shenma.VAdvancedAPP ntem = new Pro.Model.Shenma.VAdvancedAPP();
                            ntem.Copy(item);
                            Pro.Model.Shenma.EAdvancedAPP[] exitem = tags[2] as Pro.Model.Shenma.EAdvancedAPP[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaAdvancedAPP;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BAdvancedAPP.AdvancedAPPEditor((Pro.Model.DBKey) this.MKey, ntem, mdata, new AsyncCallback(this.EditCallback), exitem);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaAdvancedCss:
                        {
                            Pro.Model.Shenma.VAdvancedCss item = tags[1] as Pro.Model.Shenma.VAdvancedCss;
                            Pro.Model.Shenma.VAdvancedCss ntem = new Pro.Model.Shenma.VAdvancedCss();
                            ntem.Copy(item);
                            Pro.Model.Shenma.EAdvancedCss[] exitem = tags[2] as Pro.Model.Shenma.EAdvancedCss[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaAdvancedCss;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BAdvancedCss.AdvancedCssEditor((Pro.Model.DBKey) this.MKey, ntem, mdata, new AsyncCallback(this.EditCallback), exitem);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaAdvancedGolden:
                        {
                            Pro.Model.Shenma.VAdvancedGolden item = tags[1] as Pro.Model.Shenma.VAdvancedGolden;
                            Pro.Model.Shenma.VAdvancedGolden ntem = new Pro.Model.Shenma.VAdvancedGolden();
                            ntem.Copy(item);
                            Pro.Model.Shenma.EAdvancedGolden[] exitem = tags[2] as Pro.Model.Shenma.EAdvancedGolden[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaAdvancedGolden;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BAdvancedGolden.AdvancedGoldenEditor((Pro.Model.DBKey) this.MKey, ntem, mdata, new AsyncCallback(this.EditCallback), exitem);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaAdvancedImgLink:
                        {
                            Pro.Model.Shenma.VAdvancedImgLink item = tags[1] as Pro.Model.Shenma.VAdvancedImgLink;
                            Pro.Model.Shenma.VAdvancedImgLink ntem = new Pro.Model.Shenma.VAdvancedImgLink();
                            ntem.Copy(item);
                            Pro.Model.Shenma.EAdvancedImgLink[] exitem = tags[2] as Pro.Model.Shenma.EAdvancedImgLink[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaAdvancedImgLink;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BAdvancedImgLink.AdvancedImgLinkEditor((Pro.Model.DBKey) this.MKey, ntem, mdata, new AsyncCallback(this.EditCallback), exitem);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaAPP:
                        {
                            Pro.Model.Shenma.VAPP model = tags[1] as Pro.Model.Shenma.VAPP;
                            Pro.Model.Shenma.VAPP nmodel = new Pro.Model.Shenma.VAPP();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EAPP[] exmodel = tags[2] as Pro.Model.Shenma.EAPP[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaAPP;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BAPP.APPEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                        case Pro.Model.Enum.DataType.PlatformShenmaProducts:
                        {
                            Pro.Model.Shenma.VProducts model = tags[1] as Pro.Model.Shenma.VProducts;
                            Pro.Model.Shenma.VProducts nmodel = new Pro.Model.Shenma.VProducts();
                            nmodel.Copy(model);
                            Pro.Model.Shenma.EProducts[] exmodel = tags[2] as Pro.Model.Shenma.EProducts[];
                            this.progressBar.ProgressArg.DataType = Pro.Model.Enum.DataType.PlatformShenmaProducts;
                            this.progressBar.ProgressArg.Clear();
                            Pro.Bll.Shenma.BProducts.ProductsEditor((Pro.Model.DBKey) this.MKey, nmodel, mdata, new AsyncCallback(this.EditCallback), exmodel);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the search-condition window for the saved search whose uuid is tags[0], or
        /// string.Empty when absent. If the window sets ReturnResu, the result is shown in the
        /// search tree and the main display is refreshed with the current filter. Returns true on
        /// that path and false when the window closes without a result.
        /// </summary>
        private bool EditAdSearch(params object[] tags)
        {
            string uuid = ((tags != null) && (tags.Length > 0)) ? (tags[0] as string) : string.Empty;
            Pro.ProShenma.Search.SearchConditionWindow mWindow = new Pro.ProShenma.Search.SearchConditionWindow(uuid);
            mWindow.Owner = Application.Current.MainWindow;
            mWindow.ShowDialog();
            if (mWindow.ReturnResu)
            {
                // The window hands back its search through Tag as an MAdSearch. An empty Uuid
                // selects the template node itself; a non-empty one selects the saved child with
                // that uuid.
                MAdSearch tag = mWindow.Tag as MAdSearch;
                string tagId = tag.Uuid;
                // The tree is touched only when its root exists and has loaded. The filter and
                // display refresh below run in either case.
                if ((MainManager.SearchTree.RootNode != null) && MainManager.SearchTree.RootNode.HasLoaded)
                {
                    foreach (Pro.Model.TreeModels.TreeBaseModel searchParentModel in MainManager.SearchTree.RootNode.Children)
                    {
                        // Only the 高级搜索模板 node holds saved searches; the first one found is
                        // used and the loop then stops.
                        if (searchParentModel.ItemType != Pro.Model.TreeModels.TreeItemType.ADSearchTemplate)
                        {
                            continue;
                        }
                        // With no uuid, the template node is selected and receives the search
                        // items directly as its ItemData.
                        if (string.IsNullOrEmpty(tagId))
                        {
                            TreeViewManager.LoadChildern(searchParentModel);
                            searchParentModel.IsSelected = true;
                            searchParentModel.ItemData = tag.SearchsItems;
                            break;
                        }
                        // Children are loaded before the template is expanded and scanned, so the
                        // matching saved search exists as a child to select. If no child's Uuid
                        // matches, nothing is selected.
                        TreeViewManager.LoadChildern(searchParentModel);
                        searchParentModel.IsExpanded = true;
                        foreach (Pro.Model.TreeModels.TreeBaseModel childModel in searchParentModel.Children)
                        {
                            if (childModel.Uuid.Equals(tagId))
                            {
                                childModel.IsSelected = true;
                                break;
                            }
                        }
                        break;
                    }
                }
                // SetFilterTemplate is called with the current key before FreshDisplay reads
                // ShenmaGlobal.FilterArgs, and the refresh happens whether or not a tree node was
                // selected.
                MainManager.SetFilterTemplate(Pro.Bll.ShenmaGlobal.CurrentDBKey);
                MainManager.FreshDisplay(Pro.Bll.ShenmaGlobal.CurrentDBKey, MainManager.CurrentDataType, Pro.Bll.ShenmaGlobal.FilterArgs, false);
                return true;
            }
            return false;
        }
    }
}
