/*
 * Plain holders for queued work: FIFOTaskItem pairs a delegate with its arguments, while
 * LIFOTaskItem keeps only arguments; both carry a cancel flag that starts false.
 */
namespace Pro.BidQH360.Common
{
    /// <summary>
    /// 先进先出(队列)的任务项
    /// </summary>
    public class FIFOTaskItem
    {
        public bool TaskCancel = false;
        public object[] TaskParam = null;
        /// <summary>
        /// Because of params, TaskFun can be called with TaskParam passed as the array or with its
        /// arguments listed separately.
        /// </summary>
        public delegate void FIFOTaskFunDelegate(params object[] TaskParam);
        public FIFOTaskItem.FIFOTaskFunDelegate TaskFun = null;
        public FIFOTaskItem(FIFOTaskFunDelegate aTaskFun, params object[] aTaskParam)
        {
            TaskCancel = false;
            TaskFun = aTaskFun;
            TaskParam = aTaskParam;
        }
    }
    /// <summary>
    /// 后进先出的任务项
    /// </summary>
    public class LIFOTaskItem{
        public bool TaskCancel = false;
        public object[] TaskParam = null;
        public LIFOTaskItem(object[] aTaskParam)
        {
            TaskCancel = false;
            TaskParam = aTaskParam;
        }
    }
}
