/*
 * Adds nothing but a public parameterless constructor to the members inherited from
 * MDBVersionBase.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Pro.BidShenma.Model.BidReport
{
    /// <summary>
    /// 对应表[DBVersion]
    /// </summary>
    public class MDBVersion:MDBVersionBase,INotifyPropertyChanged
    {

        public MDBVersion() { }

    }

}
