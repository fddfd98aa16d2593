/*
 * Concrete type over MKeywordPriceRankBase, adding only a parameterless constructor chained to
 * base.
 */
using System.ComponentModel;
using System.Windows;

namespace Pro.BidSogou.Model.BidTaskRecord
{	
	public class MKeywordPriceRank : MKeywordPriceRankBase, INotifyPropertyChanged
	{
		public MKeywordPriceRank() : base() { }		
	}
}
