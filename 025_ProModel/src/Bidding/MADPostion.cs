using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pro.Model.Bidding.Enum;

namespace Pro.Model.Bidding
{
    /// <summary>
    /// Where an ad was found on a search page: area, rank, its neighbours, and the price it was bid at.
    /// </summary>
    public class MADPostion
    {
        public EPostionType Postion { get; set; }
        public int Ranking { get; set; }
        public int RankingSEO { get; set; }
        public EPostionDisplayType PostionDisplay { get; set; }
        public string FileName { get; set; }
        public string PreAdUrl { get; set; }
        public string LastAdUrl { get; set; }
        public string BidUrl { get; set; }
        public string Keyword { get; set; }
        public EPostionType RivalsPostion { get; set; }
        public int RivalsRanking { get; set; }
        public string ServiceTaskId { get; set; }
        public double Price { get; set; }
    }
}
