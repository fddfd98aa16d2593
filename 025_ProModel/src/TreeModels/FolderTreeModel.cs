/*
 * Builds a folder-type tree node that carries a database key, name, uuid and server id, with a
 * callback for loading its children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pro.Model.Enum;
using static Pro.Model.Enum.TreeEnum;

namespace Pro.Model.TreeModels
{
    public class FolderTreeModel : TreeBaseModel
    {

        /// <summary>
        /// Unlike the export node, the child-loading callback is a required parameter with no
        /// default, even when children are supplied.
        /// </summary>
        public FolderTreeModel(DBKey key, TreeBaseModel parent,
            TreeItemType itemType, string name, string uuid, string serverid,
            Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun, ObservableCollection<TreeBaseModel> children = null) : base(parent)
        {
            MKey = key;
            ItemType = itemType;
            DataType = TreeDataType.Folder;
            Parent = parent;
            Name = name;
            Uuid = uuid;
            ServerId = serverid;
            LoadChildren = loadChildrenFun;

            //如果已经加载好就直接赋值
            if (children != null)
            {
                // A given collection is kept and flagged as loaded.
                Children = children;
                HasLoaded = true;
            }
        }
       
    }
}
