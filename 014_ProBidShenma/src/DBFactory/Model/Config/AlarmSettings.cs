/*
 * Holds seven independent on/off flags for alarm conditions, each exposed through a plain property
 * with no validation or change notification. A new instance starts with every flag off, and
 * SetAllSelected turns every flag on in one call. No method turns them all off again, so resetting
 * means assigning each property or creating a new instance.
 */
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.DBFactory.Model.Config
{
    public class AlarmSettings
    {
        /// <summary>
        /// This backing field is written directly by SetAllSelected and by the constructor, not
        /// only through its property.
        /// </summary>
        private bool passwordError;

        public bool PasswordError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.passwordError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.passwordError = value;
            }
        }

        /// <summary>
        /// As with every flag here, the setter only stores the value; nothing in this class reads
        /// or acts on it.
        /// </summary>
        private bool tokenError;

        public bool TokenError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.tokenError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.tokenError = value;
            }
        }

        private bool budgetInsufficient;

        public bool BudgetInsufficient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.budgetInsufficient;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.budgetInsufficient = value;
            }
        }

        private bool balanceInsufficient;

        public bool BalanceInsufficient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.balanceInsufficient;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.balanceInsufficient = value;
            }
        }

        private bool planBudgetInsufficient;

        public bool PlanBudgetInsufficient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.planBudgetInsufficient;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.planBudgetInsufficient = value;
            }
        }

        private bool quotaInsufficient;

        public bool QuotaInsufficient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.quotaInsufficient;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.quotaInsufficient = value;
            }
        }

        private bool aboveAlarmPrice;

        /// <summary>
        /// This is the last of the seven flags; it follows the same plain store-and-return pattern
        /// as the others.
        /// </summary>
        public bool AboveAlarmPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.aboveAlarmPrice;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.aboveAlarmPrice = value;
            }
        }

        /// <summary>
        /// Sets the seven backing fields directly rather than through the properties. Any new flag
        /// must be listed both here and in the constructor, or this method and the constructor will
        /// skip it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAllSelected()
        {
            this.passwordError = true;
            this.tokenError = true;
            this.budgetInsufficient = true;
            this.balanceInsufficient = true;
            this.planBudgetInsufficient = true;
            this.quotaInsufficient = true;
            this.aboveAlarmPrice = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlarmSettings()
        {
            // Explicitly sets all seven flags to false, which matches the default for bool fields,
            // so a fresh instance has no alarm selected.
            this.passwordError = false;
            this.tokenError = false;
            this.budgetInsufficient = false;
            this.balanceInsufficient = false;
            this.planBudgetInsufficient = false;
            this.quotaInsufficient = false;
            this.aboveAlarmPrice = false;
        }
    }
}
