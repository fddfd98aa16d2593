using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.Bidding
{
    /// <summary>
    /// A bidding folder (a named set of keywords).
    /// </summary>
    public class MFolder
    {
        public string Folderuuid { get; set; }
        public string Name { get; set; }
        public bool IsNewFolder { get; set; }
        public string Serverid { get; set; }
        public long Accountid { get; set; }
        public long Network { get; set; }
        public int Pause { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
    }

    /// <summary>
    /// A keyword put in a bidding folder.
    /// </summary>
    public class MFolderRelation
    {
        public string Folderuuid { get; set; }
        public long keywordid { get; set; }
    }

    /// <summary>
    /// A bidding folder as the folder tree shows it.
    /// </summary>
    public class MBiddingFolder
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }
}
