/*
 * Task record log entry built on MTaskRecordLogBase, adding a Copy that clones an entry property
 * by property and a parameterless constructor chaining to the base.
 */
using System.ComponentModel;
using System.Windows;

namespace Pro.BidSogou.Model.BidTaskRecord
{
	public class MTaskRecordLog : MTaskRecordLogBase, INotifyPropertyChanged
	{
		/// <summary>
		/// Assigns the fifteen listed properties from this entry to a fresh one through their
		/// setters; anything not listed keeps the new instance's defaults.
		/// </summary>
		public MTaskRecordLog Copy()
		{
			MTaskRecordLog entity = new MTaskRecordLog();
			
		 entity.Loguuid=Loguuid;
		 entity.Taskuuid=Taskuuid;
		 entity.Biddinguuid=Biddinguuid;
		 entity.AccountId=AccountId;
		 entity.KeywordId=KeywordId;
		 entity.CurrentPrice=CurrentPrice;
		 entity.CurrentPostion=CurrentPostion;
		 entity.CurrentRank=CurrentRank;
		 entity.HistoryPrice=HistoryPrice;
		 entity.HistoryPostion=HistoryPostion;
		 entity.HistoryRank=HistoryRank;
		 entity.DValue=DValue;
		 entity.StatusKeyword=StatusKeyword;
		 entity.ServiceTaskId=ServiceTaskId;
		 entity.CreateTime=CreateTime;
		
			return entity;
		}
		
		public MTaskRecordLog() : base() { }
	}	
}
