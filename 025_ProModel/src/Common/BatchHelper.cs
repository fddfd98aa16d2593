using Pro.Model.Enum;

namespace Pro.Model.Common
{
    /// <summary>
    /// Outcome of one line of a batch paste or import: what happened to it and where it went.
    /// </summary>
    public class BatchHelper
    {
        public BatchType Type { get; set; }

        /// <summary>
        /// Zero-based line of the input.
        /// </summary>
        public int LineNum { get; set; }

        public string ErrorStr { get; set; }

        public string Planuuid { get; set; }

        public long Planid { get; set; }

        public string Groupuuid { get; set; }

        public long Groupid { get; set; }

        /// <summary>The uuid and id of the stored item the line updates (empty and 0 for a new one).</summary>
        public string Itemuuid { get; set; }

        public long Itemid { get; set; }

        public object Tag { get; set; }

        /// <summary>The row the line makes or changes (a VPlan, VGroup, VKeyWord ...), when it was parsed.</summary>
        public object Model { get; set; }
    }
}
