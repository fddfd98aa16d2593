/*
 * Reloads the child nodes of one tree node. The constructor clears the node's children, and
 * LoadChildern then shows a modal, indeterminate progress dialog. That dialog runs WorkFun to
 * fetch and flag the children and then runs ComplateFunFun to attach them and mark the node
 * loaded. The work and completion steps share the lists field.
 */
using Pro.Bll;
using MelriRio;
using MelriRio.Progress.ProgressHandler;
using Pro.Log;
using Pro.Model;
using Pro.Model.TreeModels;
using System.Collections.Generic;

namespace Pro.ProShenma.Manager
{
    public class TreeLoadChildernHelper
    {
        private TreeBaseModel _parent;
        List<TreeBaseModel> lists = new List<TreeBaseModel>();
        private List<TreeBaseModel> Childrenlists;
        private MyProgressBar progressBar;

        /// <summary>
        /// 有标志初始化特定类型树节点下的子节点；
        /// </summary>
        /// <param name="parent"></param>
        public TreeLoadChildernHelper(TreeBaseModel parent)
        {
            // Clearing goes through ThreadContext.InvokeOnCheck with MainManager.MainTree, the
            // same path ComplateFunFun uses to add the children.
            ThreadContext.InvokeOnCheck(() =>
            {
                this._parent = parent;
                this._parent.Children.Clear();
            }, MainManager.MainTree);
        }
        public void ComplateFunFun(ProgressArgs args)
        {
            ThreadContext.InvokeOnCheck(() =>
            {
                lists.ForEach((c) => { this._parent.Children.Add(c); });
                // HasLoaded is set only after every fetched child has been added.
                _parent.HasLoaded = true;
            }, MainManager.MainTree);
        }

        public void LoadChildern()
        {
            progressBar = new MyProgressBar("树节点加载中...", 0, 0,
            WorkFun, ComplateFunFun,
            -1, 0);
            progressBar.IsIndeterminate = true;
            progressBar.ShowDialog();
        }

        public void WorkFun(object[] args)
        {
            // lists is replaced with the fetched children, and each child has SetFlagFun called on
            // it before the completion step adds it to the tree.
            lists = this._parent.LoadChildrenFun(_parent);
            lists.ForEach((c) => { c.SetFlagFun(c); });
        }
    }
}
