using System;

namespace Pro.BidQH360.Enum.Download
{
    public enum EnumState
    {
        /// <summary>
        /// Active is 3, after the end states, so values are not ordered by progress.
        /// </summary>
        Ready=0,//为开始
        Failure=1,//失败
        Success=2,//成功
        Active=3,//进行中
        Cancel=4//取消
    }
}
