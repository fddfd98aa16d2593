namespace Pro.Model.Common
{
    /// <summary>
    /// Node of an export selection: the uuid of an account, plan or group and its parent node.
    /// </summary>
    public class ExportModel
    {
        public ExportModel(string uuid)
        {
            Uuid = uuid;
        }

        public ExportModel(string uuid, ExportModel parent)
        {
            Uuid = uuid;
            Parent = parent;
        }

        public string Uuid { get; set; }

        public ExportModel Parent { get; set; }

        /// <summary>The plans of an account, the groups of a plan (null for a whole branch).</summary>
        public System.Collections.Generic.List<ExportModel> Children { get; set; }
    }
}
