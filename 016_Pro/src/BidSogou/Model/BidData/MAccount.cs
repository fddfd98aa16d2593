/*
 * Account entity that adds only a public parameterless constructor to MAccountBase. Its data and
 * the PropertyChanged event required by INotifyPropertyChanged must come from the base class.
 */
using System.ComponentModel;
using Pro.Common;

//****************************************************************************************************
//                   继承数据实体基类的数据实体 
//****************************************************************************************************

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 数据实体类 MAccount。继承 MAccountBase 基类。具备基本的验证。
    /// </summary>
    public class MAccount : MAccountBase, INotifyPropertyChanged
    {
        #region Constructors
        public MAccount()
        {
        }
        #endregion
    }
}
