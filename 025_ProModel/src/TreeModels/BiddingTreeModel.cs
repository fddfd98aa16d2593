/*
 * Builds an editor-type tree node that keeps a database key, account settings, a state tag and
 * callbacks for loading children and setting flags, and can take children that are already loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pro.Model.Enum;
using static Pro.Model.Enum.TreeEnum;
using StateType = Pro.Model.Enum.TreeEnum.StateType;
using Pro.ProjectInterfaces;

namespace Pro.Model.TreeModels
{
    /// <summary>
    /// 标段节点
    /// </summary>
    public class BiddingTreeModel : TreeBaseModel
    {
      
        /// <summary>
        /// Left out, the optional arguments give the Default state, no local error and no prebuilt
        /// children.
        /// </summary>
        public BiddingTreeModel(DBKey key, TreeItemType itemType, TreeBaseModel parent, 
            Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun,
            Action<TreeBaseModel> setFlagFun, List<ISettingItem> accounts, StateType tag = StateType.Default,
            long localState = 0, ObservableCollection<TreeBaseModel> children = null) : base(parent)
        {
            MKey = key;
            ItemType = itemType;
            DataType = TreeDataType.Editor;
            Accounts = accounts;
            Parent = parent;
            ItemState = tag;
            LoadChildren = loadChildrenFun;
            SetFlag = setFlagFun;
            // Any nonzero local state marks the node as errored: 5 or -1 give Error, and only 0
            // gives None.
            ItemError = localState != 0 ? ErrorType.Error : ErrorType.None;

            //如果已经加载好就直接赋值
            if (children != null)
            {
                // Only a supplied collection is stored and marked loaded; with null, this
                // constructor sets neither Children nor HasLoaded.
                Children = children;
                HasLoaded = true;
            }

        }
      
    }
}
