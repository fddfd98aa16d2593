using Pro.Model.Enum;

namespace Pro.Model
{
    /// <summary>
    /// The clipboard of the account editor: what was copied or cut, from which database, and the
    /// plan or group it is to be pasted into.
    /// </summary>
    public class CopyEditor
    {
        public CopyEditor()
        {
            SourceData = new SelectedData();
        }

        public EditType EditType { get; set; }
        public DataType ItemType { get; set; }
        public DBKey SourceKey { get; set; }
        public SelectedData SourceData { get; set; }
        public string TargetPlanUuid { get; set; }
        public long TargetPlanId { get; set; }
        public string TargetGroupUuid { get; set; }
        public long TargetGroupId { get; set; }

        public void Clear()
        {
            EditType = EditType.None;
            ItemType = DataType.None;
            SourceKey = null;
            SourceData = new SelectedData();
            TargetPlanUuid = TargetGroupUuid = null;
            TargetPlanId = TargetGroupId = 0;
        }
    }
}

namespace Pro.Model.Enum
{
    /// <summary>
    /// Clipboard action of the account editor.
    /// </summary>
    public enum EditType
    {
        None, Copy, Cut, Move, COPY = Copy, PASTE, Cuting = Cut,
            移动 = Move
        }
}
