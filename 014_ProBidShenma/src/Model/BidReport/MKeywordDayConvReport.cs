/*
 * Adds only a public parameterless constructor to the members it inherits from
 * MKeywordDayConvReportBase.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    /// <summary>
    /// 对应表[KeywordDayConvReport] 
    /// </summary>
    public class MKeywordDayConvReport: MKeywordDayConvReportBase, INotifyPropertyChanged
    {

        public MKeywordDayConvReport() { }

    }

}
