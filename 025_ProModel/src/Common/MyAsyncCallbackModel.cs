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

        /// <summary>
        /// The number of the message the job reports with this state, and its value.
        /// </summary>
        public int MessageID { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Where a job stands. The screens name each state in several ways; the names of one state
        /// share its value: Start (the job begins), ING (one item done), Complete (the job ended
        /// well), Error (the job stopped), Cancel (the user stopped it).
        /// </summary>
        public enum StateType
        {
            NORMAL = 0,
            Start = 1,
            ING = 2,
            Complete = 3,
            Error = 4,
            Cancel = 5,
            Repeat = 7,
            Stop = 8,
            Close = 9,

            begin = Start, BeginGetData = Start, BeginUpdate = Start,
            Run = ING, Continue = ING, Doing = ING, completed = ING, Succeed = ING, SucceedSave = ING, CurrentChange = ING, Running = ING, Working = ING, Process = ING, Processing = ING, Updating = ING,
            Success = Complete, Completed = Complete, COMPLETE = Complete, complete = Complete, Completion = Complete,
            Done = Complete, Finsh = Complete, Complate = Complete, UpdateOver = Complete, Suscess = Complete,
            Failure = Error, ERROR = Error, Fail = Error, Failed = Error, Exit = Error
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
