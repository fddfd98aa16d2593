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
    }
}
