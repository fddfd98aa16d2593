/*
 * Adds nothing to MDBVersionBase; its empty constructor is its only member, so all behaviour is
 * inherited.
 */
namespace Pro.BidQH360.Model.BidReport
{
    /// <summary>
    /// 继承自：Pro.BidQH360.Model.BidReport.MDBVersionBase 类
    /// 作用：可以直接在这个继承类中修改代码，比如增加删除一些属性和方法
    /// </summary>
    public class MDBVersion : MDBVersionBase, System.ComponentModel.INotifyPropertyChanged
    {
        public MDBVersion()
        {
        }
    }
}
