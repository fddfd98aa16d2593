/*
 * Plan entity with a bindable check state for editing default regions. Its identity comes down to
 * PlanId's text, which ToString, GetHashCode and Equals all derive from.
 */
using Pro.BidQH360.Model.BidData;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace Pro.BidQH360.Client
{
    /// <summary>
    /// 地域实体，继承MPlan：只添加IsCheck属性
    /// </summary>
    public class MDefaultRegionEditView : MPlan, INotifyPropertyChanged
    {
        /// <summary>
        /// Being nullable lets it hold a third state besides checked and unchecked; it starts
        /// unchecked.
        /// </summary>
        private bool? _is_check = false;

        /// <summary>
        /// 选中 true 勾选上
        /// </summary>
        public bool? IsCheck
        {
            get
            {
                return _is_check;
            }
            set
            {
                this._is_check = value;
                // The notification is raised on every set, even when the value is unchanged.
                this.NotifyPropertyChanged("IsCheck");
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return PlanId.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            // An exact type match is required, so an instance of a subclass never compares equal.
            if (obj == null || typeof(MDefaultRegionEditView) != obj.GetType())
                return false;

            // Equality is decided by matching hash codes of the PlanId strings; for example, two
            // instances with PlanId 42 both hash "42" and are equal.
            return GetHashCode() == obj.GetHashCode();
        }
    }

}
