/*
 * Builds an export-type tree node from a database key, parent, item type, name and uuid, where the
 * child-loading callback is optional and a ready child collection can be given instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pro.Model.Enum;
using static Pro.Model.Enum.TreeEnum;

namespace Pro.Model.TreeModels
{
    public class ExportTreeModel : TreeBaseModel
    {
       

        public ExportTreeModel(DBKey key, TreeBaseModel parent,
            TreeItemType itemType, string name, string uuid,
            Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun = null,
            ObservableCollection<TreeBaseModel> children = null) : base(parent)
        {
            MKey = key;
            ItemType = itemType;
            DataType = TreeDataType.Export;
            Parent = parent;
            Name = name;
            Uuid = uuid;
            LoadChildren = loadChildrenFun;

            //如果已经加载好就直接赋值
            if (children != null)
            {
                // A supplied collection is marked loaded at once; with null, neither Children nor
                // HasLoaded is touched here.
                Children = children;
                HasLoaded = true;
            }
        }
      
    }
}
