/*
 * Builds a search-type tree node that holds a list of search items and a search type number, and
 * sets no database key, with optional child loading or prebuilt children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pro.Model.Enum;
using static Pro.Model.Enum.TreeEnum;
using Pro.Model.Common;

namespace Pro.Model.TreeModels
{
    public class SearchTreeModel : TreeBaseModel
    {

        public SearchTreeModel(TreeBaseModel parent,
            TreeItemType itemType, string name, string uuid, List<MSearchItem> data,
            int searchType = 0, Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun=null,
            ObservableCollection<TreeBaseModel> children = null) : base(parent)
        {
            // The search type is stored as given and is 0 when left out.
            SearchType = searchType;
            ItemType = itemType;
            DataType = TreeDataType.Search;
            Parent = parent;
            Name = name;
            Uuid = uuid;
            ItemData = data;
            LoadChildren = loadChildrenFun;

            //如果已经加载好就直接赋值
            if (children != null)
            {
                // Passing children marks the node as loaded when it is built.
                Children = children;
                HasLoaded = true;
            }
        }
      
    }
}
