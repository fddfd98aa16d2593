/*
 * Loads binding data indexes behind an indeterminate progress dialog, then moves the tree
 * selection to a given account, plan or group. The selection constructor leaves the type list
 * null, so every data type is loaded. The other constructor stores filters, sort orders and a set
 * of types, and turns selection off. LoadIndex creates and shows the dialog and hands it WorkFun
 * and ComplateFunFun, which both read the fields the constructor set.
 */
using Pro.Bll.Shenma;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Model;
using Pro.Model.Enum;
using System;
using System.Collections.Generic;

namespace Pro.ProShenma.Manager
{
    public class LoadIndexHelper
    {
        /// <summary>
        /// wheres and sorts stay null here, so the full load runs unfiltered. Pass -1 or empty
        /// uuids to skip a selection step.
        /// </summary>
        public LoadIndexHelper(DBKey akey, long aaccountid, string aplanuuid, string agroupuuid)
        {
            key = akey;
            accountid = aaccountid;
            planuuid = aplanuuid;
            groupuuid = agroupuuid;
        }

        /// <summary>
        /// accountid -1 and empty uuids make ComplateFunFun select nothing. An empty params list
        /// falls back to loading every type.
        /// </summary>
        public LoadIndexHelper(DBKey akey, List<SqlWhere> awheres, List<SqlSort> asorts, params DataType[] atypes)
        {
            key = akey;
            types = atypes;
            wheres = awheres;
            sorts = asorts;
            accountid = -1;
            planuuid = "";
            groupuuid = "";
        }
        /// <summary>
        /// Replaced on each LoadIndex call.
        /// </summary>
        private MelriRio.Progress.ProgressHandler.MyProgressBar progressBar;
        private DataType[] types;
        List<SqlWhere> wheres;
        List<SqlSort> sorts;
        DBKey key;
        /// <summary>
        /// -1 means there is no account to select.
        /// </summary>
        long accountid = -1;
        string planuuid = "";
        string groupuuid = "";

        public void ComplateFunFun(ProgressArgs args)
        {
            // The account is selected only when it differs from the filter's current AccountId
            // string. With accountid 12 and a filter of "12", SelectAccount is skipped.
            if (accountid != -1)
            {
                string act = Pro.Bll.ShenmaGlobal.FilterArgs.AccountId;
                if (accountid.ToString() != act)
                {
                    TreeViewManager.SelectAccount(accountid);
                }
            }
            // A group uuid without a plan uuid selects nothing. For (12, "p1", ""), account 12 is
            // selected if needed, and then plan p1.
            if (!String.IsNullOrEmpty(groupuuid) && !String.IsNullOrEmpty(planuuid))
            {
                TreeViewManager.SelectGroup(planuuid, groupuuid);
            }
            else if (!String.IsNullOrEmpty(planuuid))
            {
                TreeViewManager.SelectPlan(planuuid);
            }
        }
        public void LoadIndex()
        { 
            // IsIndeterminate is set before ShowDialog, so no numeric progress is shown.
            ThreadContext.InvokeOnCheck(() =>
            {
                progressBar = new MelriRio.Progress.ProgressHandler.MyProgressBar("数据加载中...",0,0,WorkFun, ComplateFunFun , -1,100);
                progressBar.IsIndeterminate = true;
                progressBar.ShowDialog(null);
            }, MainManager.Main);
        }

        public void WorkFun(object[] args)
        {
            // A null or empty list means a full load: the account index first, then every other
            // type in a fixed order.
            if (types == null || types.Length == 0)
            {
                // The account index ignores wheres and sorts. The account editor is refreshed
                // before any asynchronous load starts.
                BAccount.GetBindingDataIndex(key, null, null);
                MainManager.Main.AccountCenter.Edit_Account.RefreshData();

                BPlan.AsyncGetBindingDataIndex(key, wheres, sorts);
                BGroup.AsyncGetBindingDataIndex(key, wheres, sorts);
                BKeyWord.AsyncGetBindingDataIndex(key, wheres, sorts);
                BIdea.AsyncGetBindingDataIndex(key, wheres,sorts);
                BSublink.AsyncGetBindingDataIndex(key, wheres, sorts);
                BPhone.AsyncGetBindingDataIndex(key, wheres, sorts);
                BAPP.AsyncGetBindingDataIndex(key, wheres, sorts);
                BAdvancedAPP.AsyncGetBindingDataIndex(key, wheres, sorts);
                BAdvancedCss.AsyncGetBindingDataIndex(key, wheres, sorts);
                BAdvancedImgLink.AsyncGetBindingDataIndex(key, wheres, sorts);
                BAdvancedGolden.AsyncGetBindingDataIndex(key, wheres, sorts);
                BProducts.AsyncGetBindingDataIndex(key, wheres, sorts);
               
            }
            else
            {
                // Types are handled in array order. A type listed twice is loaded twice, and a
                // type with no case here is skipped.
                foreach (DataType type in types)
                {
                    switch (type)
                    {
                        case DataType.Account:
                            Pro.Bll.Shenma.BAccount.GetBindingDataIndex(key, null, null);
                            MainManager.Main.AccountCenter.Edit_Account.RefreshData();
                            break;
                        case DataType.Plan:
                            Pro.Bll.Shenma.BPlan.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.Group:
                            Pro.Bll.Shenma.BGroup.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.KeyWord:
                            Pro.Bll.Shenma.BKeyWord.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.PCCreative:
                            Pro.Bll.Shenma.BIdea.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.SublinkDate:
                            Pro.Bll.Shenma.BSublink.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.Phone:
                            Pro.Bll.Shenma.BPhone.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.APPCreative:
                            Pro.Bll.Shenma.BAPP.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.AppCreativeText:
                            Pro.Bll.Shenma.BAdvancedAPP.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.RichMediaText:
                            Pro.Bll.Shenma.BAdvancedCss.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.PictureText:
                            Pro.Bll.Shenma.BAdvancedImgLink.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.PackageCreative:
                            Pro.Bll.Shenma.BAdvancedGolden.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                        case DataType.ProductSynchro:
                            Pro.Bll.Shenma.BProducts.AsyncGetBindingDataIndex(key, wheres, sorts);
                            break;
                    }
                }
            }
        }

    }
}
