/*
 * Concrete type over MKeywordAnalysisPostionBase that only adds a parameterless constructor
 * calling the base one.
 */
using System.ComponentModel;
using System.Windows;

namespace Pro.BidSogou.Model.BidTaskRecord
{	
	public class MKeywordAnalysisPostion : MKeywordAnalysisPostionBase, INotifyPropertyChanged
	{
		public MKeywordAnalysisPostion() : base() { }		
	}
}
