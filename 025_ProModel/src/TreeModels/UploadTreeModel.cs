/*
 * Tree node for upload data: the constructor records the key, kind, name and identifier, sets the
 * data type to Upload and stores the callback that builds child nodes from a parent node.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using eeNhRy3EgbKv8ukm1k;
using System.Collections.Concurrent;
using static Pro.Model.Enum.TreeEnum;

namespace Pro.Model.TreeModels
{
    public class UploadTreeModel : TreeBaseModel
    {

        #region 加载模型
        /// <summary>
        /// 加载模型
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="itemType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UploadTreeModel(DBKey key, TreeBaseModel parent, TreeItemType itemType, string name, string uuid, Func<TreeBaseModel, List<TreeBaseModel>> loadChildrenFun, ObservableCollection<TreeBaseModel> children = null)
            : base(parent)
        {
            dplFNhDLZnZJwGfwAj.VO3cAK3zFpZpm();
            this.MKey = key;
            this.ItemType = itemType;
            this.DataType = TreeDataType.Upload;
            this.Parent = parent;
            this.Name = name;
            this.Uuid = uuid;
            this.LoadChildren = loadChildrenFun;

            // When a ready child collection is passed, it is used as is and HasLoaded is set. With
            // null, both stay as the base class left them.
            if (children != null)
            {
                Children = children;
                this.HasLoaded = true;
            }
        }



        #endregion  
    }

}
