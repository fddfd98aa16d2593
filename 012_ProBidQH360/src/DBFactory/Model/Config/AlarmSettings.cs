/*
 * Holds seven independent on/off alarm switches. A new instance starts with every switch off, and
 * SetAllSelected turns them all on in one call. Each switch is a private field exposed through a
 * property with plain getters and setters, and every accessor, the constructor and SetAllSelected
 * carry MethodImplOptions.NoInlining, so the JIT never inlines them.
 */
namespace Pro.BidQH360.DBFactory.Model.Config
{
    /// <summary>
    /// 预警设置
    /// </summary>
    public class AlarmSettings
    {
        /// <summary>
        /// 密码错误
        /// </summary>
        private bool passwordError;

        /// <summary>
        /// The accessors read and write the field directly, with no validation or change
        /// notification, so setting the property has the same effect as the direct field writes in
        /// SetAllSelected.
        /// </summary>
        public bool PasswordError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return passwordError; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { passwordError = value; }
        }

        /// <summary>
        /// token错误
        /// </summary>
        private bool tokenError;

        /// <summary>
        /// Independent of the other flags; nothing here couples one switch to another.
        /// </summary>
        public bool TokenError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return tokenError; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { tokenError = value; }
        }


        /// <summary>
        /// 预算不足
        /// </summary>
        private bool budgetInsufficient;

        /// <summary>
        /// Off after construction and on after SetAllSelected, like every other flag.
        /// </summary>
        public bool BudgetInsufficient
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return budgetInsufficient; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { budgetInsufficient = value; }
        }


        /// <summary>
        /// 余额不足
        /// </summary>
        private bool balanceInsufficient;

        /// <summary>
        /// Can be set true or false at any time through the setter.
        /// </summary>
        public bool BalanceInsufficient
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return balanceInsufficient; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { balanceInsufficient = value; }
        }

        /// <summary>
        /// 万计划预算不足
        /// </summary>
        private bool planBudgetInsufficient;

        /// <summary>
        /// Stored separately from BudgetInsufficient, so each can be enabled without the other.
        /// </summary>
        public bool PlanBudgetInsufficient
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return planBudgetInsufficient; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { planBudgetInsufficient = value; }
        }

        /// <summary>
        /// 已超出定额消费线
        /// </summary>
        private bool quotaInsufficient;

        /// <summary>
        /// Starts false, like every other flag.
        /// </summary>
        public bool QuotaInsufficient
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return quotaInsufficient; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { quotaInsufficient = value; }
        }

        /// <summary>
        /// 升幅已超出预警价格线
        /// </summary>
        private bool aboveAlarmPrice;

        /// <summary>
        /// Like the other six, it is also written directly by the constructor and by
        /// SetAllSelected.
        /// </summary>
        public bool AboveAlarmPrice
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return aboveAlarmPrice; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { aboveAlarmPrice = value; }
        }
        /// <summary>
        /// Sets all seven fields to true. No matching method turns them all off again, so only a
        /// new instance or seven separate setter calls restore the all-off state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetAllSelected()
        {
            passwordError = true;
            tokenError = true;
            budgetInsufficient = true;
            balanceInsufficient = true;
            planBudgetInsufficient = true;
            quotaInsufficient = true;
            aboveAlarmPrice = true;
        }
        /// <summary>
        /// The explicit false assignments match the default value of bool, so a new instance has
        /// every alarm off; this is the exact opposite of SetAllSelected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AlarmSettings()
        {
            passwordError = false;
            tokenError = false;
            budgetInsufficient = false;
            balanceInsufficient = false;
            planBudgetInsufficient = false;
            quotaInsufficient = false;
            aboveAlarmPrice = false;
        }
    }
}
