/*
 * Result contracts: IResult exposes a state and failures, IResultFilter a typed Result with get
 * and set.
 */
namespace Pro.BidShenma.Client.Controls
{
    #region 接口定义
    public interface IResult
    {
        ResultState State { get; set; }
        ResultFail[] Fails { get; }
    }
    public interface IResultFilter<T>
    {
        Result<T> Result { get; }
        Result<T> GetValue();
        void SetValue(T data);
    }
    #endregion

    /// <summary>
    /// 获取结果的枚举
    /// </summary>
    public enum ResultState
    {
        /// <summary>
        /// Success is 0, so an unset state reads as success.
        /// </summary>
        Success,
        Fail,
        PartialFail,
        Cancel,
    }
}
