/*
 * EQueryState holds query outcome codes: the first members run from 0 to 6, and each later name
 * gets its own number, so equality checks treat every name as distinct.
 */
namespace Pro.BidSqlite
{
    public enum EQueryState
    {
        None = 0,
        Proessing = 1,
        Sucessed = 2,
        Cancled = 3,
        Failed = 4,
        CheckErro = 5,
        AcquireErro = 6,
        // The names below are the ones the bidding parts' callbacks report; each keeps its own value.
        Success = 7,
        Successed = 8,
        succeed = 9,
        OK = 10,
        Complete = 11,
        Completed = 12,
        CompleteSuccess = 13,
        eCompleted = 14,
        Finish = 15,
        FINISH = 16,
        kSuccess = 17,
        OP_Suc = 18,
        Exported = 19,
        Cancle = 20,
        Cancel = 21,
        Canled = 22,
        cancle = 23,
        eCalcle = 24,
        kCancle = 25,
        UserCancle = 26,
        Stop = 27,
        Abort = 28,
        Fail = 29,
        Failure = 30,
        Error = 31,
        error = 32,
        kFaild = 33,
        Exception = 34,
        Exceptions = 35,
        eException = 36,
        Parameter = 37,
        InputNull = 38,
        Empty = 39,
        EmptyData = 40,
        NonExec = 41,
        // Other names the parts use.
        成功,
        异常,
        取消
    }
}
