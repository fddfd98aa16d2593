using System;

namespace Pro.Model
{
    /// <summary>
    /// State handed to the callback of a long desktop job (batch edit, import, delete ...): where the
    /// job stands, how far it got and what it has just handled.
    /// </summary>
    public class MyAsyncCallbackModel
    {
        public StateType State { get; set; }

        /// <summary>
        /// The item just handled, or the job's result when it ends.
        /// </summary>
        public object Tag { get; set; }

        public Exception Exception { get; set; }

        public int Totality { get; set; }

        public int CurrentNumber { get; set; }

        public string Message { get; set; }

        public enum StateType
        {
            Succeed = 0,
            Failure,
            Run,
            ING,
            Complete,
            Cancel,
            Error
        }
    }
}

namespace Pro.Model.Common
{
    /// <summary>
    /// The IAsyncResult an AsyncCallback of a desktop job receives; AsyncState is the job's
    /// MyAsyncCallbackModel.
    /// </summary>
    public class MyAsyncResult : IAsyncResult
    {
        public MyAsyncResult(object state)
        {
            AsyncState = state;
        }

        public object AsyncState { get; private set; }

        public System.Threading.WaitHandle AsyncWaitHandle { get { return null; } }

        public bool CompletedSynchronously { get { return true; } }

        public bool IsCompleted { get { return true; } }
    }
}
