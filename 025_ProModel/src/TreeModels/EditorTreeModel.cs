using System;
using System.Collections.Generic;
using Pro.Model.Enum;

namespace Pro.Model.TreeModels
{
    /// <summary>
    /// Node of the editor's account tree (account, plan, group).
    /// </summary>
    public class EditorTreeModel : TreeBaseModel
    {
        public EditorTreeModel(TreeBaseModel parent) : base(parent)
        {
        }

        /// <summary>
        /// A node of a database's item: its kind, name, uuid and platform id, how its children are
        /// loaded and its flags set, its local state and error (a non-zero local state).
        /// </summary>
        public EditorTreeModel(DBKey key, TreeBaseModel parent, TreeItemType type, string name, string uuid, string id,
            Func<TreeBaseModel, List<TreeBaseModel>> loadChildren, Action<TreeBaseModel> setFlag, TreeEnum.StateType state, long localState, object tag = null)
            : base(parent)
        {
            MKey = key;
            ItemType = type;
            Name = name;
            Uuid = uuid;
            ServerId = id;
            long value;
            Id = long.TryParse(id, out value) ? value : 0;
            LoadChildren = loadChildren;
            SetFlag = setFlag;
            ItemState = state;
            ItemError = localState == 0 ? TreeEnum.ErrorType.None : TreeEnum.ErrorType.Error;
            Tag = tag;
        }

        public object Tag { get; set; }
    }
}
