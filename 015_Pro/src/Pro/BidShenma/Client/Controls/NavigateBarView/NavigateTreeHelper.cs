/*
 * Exposes one shared tree view helper through static members, so any screen can drive the
 * navigation tree without holding a reference to it. Every property and method forwards to the
 * same TreeViewHelper held in a static field, so all callers read and change one tree state.
 * BringInto, Clear and UpdateData catch any exception from the helper and write it to the controls
 * error log. The other calls let exceptions reach the caller.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Pro.BidShenma.Client.Controls.GridTreeView;
using Pro.Bidding.SQLite;
using System.Runtime.CompilerServices;
using Jw.Common;
using Pro.BidShenma.Client.Common;

namespace Pro.BidShenma.Client.Controls.NavigateBarView
{
    public class NavigateTreeHelper
    {
        /// <summary>
        /// This one instance backs every member, including the instance methods. The field is
        /// public and not readonly, so assigning a new helper redirects all later calls and drops
        /// the callbacks and key set on the old one.
        /// </summary>
        public static TreeViewHelper treeViewHelper = new TreeViewHelper();

        /// <summary>
        /// Nothing is stored here: the getter and setter read and write the callback on the shared
        /// helper. Setting it replaces whatever callback the helper held before.
        /// </summary>
        public static Action<DBKey> CallbackTreeLoadingComplete
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return treeViewHelper.CallbackTreeLoadingComplete;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                treeViewHelper.CallbackTreeLoadingComplete = value;
            }
        }

        public static Action<long> CallbackTreeSelectChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return treeViewHelper.CallbackTreeSelectChanged;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                treeViewHelper.CallbackTreeSelectChanged = value;
            }
        }

        /// <summary>
        /// Reads and writes the key on the shared helper, so a value set from one screen is seen by
        /// every other caller.
        /// </summary>
        public static DBKey TreeKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return treeViewHelper.TreeKey;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                treeViewHelper.TreeKey = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BringInto(long index)
        {
            // A failure from the helper is logged and then swallowed, so the caller cannot tell
            // whether the node was brought into view.
            try
            {
                treeViewHelper.BringInto(index);
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Clear()
        {
            try
            {
                treeViewHelper.Clear();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error(ex);
            }
        }


        /// <summary>
        /// There is no try/catch here, unlike in BringInto, Clear and UpdateData, so exceptions
        /// from the helper reach the caller. Called with no item types, it passes an empty array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitControl(CustomTreeView aTree, ScrollBar aBar, TreeViewSelectType aSelectType, params TreeViewItemType[] aViewItemTypes)
        {
            treeViewHelper.InitControl(aTree, aBar, aSelectType, aViewItemTypes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Loading(TreeViewTaskModle model)
        {
            treeViewHelper.Loading(model);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SelectItem(long index)
        {
            treeViewHelper.SelectItem(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateData()
        {
            try
            {
                treeViewHelper.UpdateData();
            }
            catch (Exception ex)
            {
                BidShenmaClientLog.Controls.Print.Error(ex);
            }

        }

        #region 添加节点（添加子节点）

        /// <summary>
        /// Although this is an instance method, it acts on the static shared helper. Calling it on
        /// any NavigateTreeHelper object therefore changes the same tree as the static members.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddNode(long parentIndex, TreeViewIndexData data)
        {
            treeViewHelper.AddNode(parentIndex, data);
        }

        #endregion

        #region 删除节点

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveNode(long index)
        {
            treeViewHelper.RemoveNode(index);
        }

        #endregion

        #region 改变节点名称

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateName(long index, string name)
        {
            treeViewHelper.UpdateName(index, name);
        }

        #endregion




        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TreeViewNode GetNodeFromIndex(long index)
        {
            return treeViewHelper.GetNodeFromIndex(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long GetSelectIndex()
        {
            return treeViewHelper.GetSelectIndex();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TreeViewNode GetSelectNode()
        {
            return treeViewHelper.GetSelectNode();
        }

    }
}
