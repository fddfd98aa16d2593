/*
 * Groups folders, keyword rules and rule backup details into one backup unit; the constructor
 * creates all three lists empty, so callers can add without null checks.
 */
using Pro.BidQH360.Model.BidData;
using System.Collections.Generic;

namespace Pro.BidQH360.Client.BidKeyword.Editor
{
	public class FolderBackupItem
	{
		public List<MBidFolder> ThisFolder { get; set; }
		public List<MBidKeywordRules> FolderBackupItems { get; set; }
		public List<MKRulesBackupDetail> RulesBackupItems { get; set; }

		public FolderBackupItem()
		{
			ThisFolder=new List<MBidFolder>();
			FolderBackupItems = new List<MBidKeywordRules>();
			RulesBackupItems = new List<MKRulesBackupDetail>();

		}
	}
}
