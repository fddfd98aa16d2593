/*
 * Declares a model type that adds nothing to MDBVersionBase beyond a parameterless constructor
 * chaining to the base.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidReport
{
    public class MDBVersion : MDBVersionBase,INotifyPropertyChanged 
    {
        #region  构造函数
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MDBVersion()
            : base()
        {
        }
        #endregion
    }
}
