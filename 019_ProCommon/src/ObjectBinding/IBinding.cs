/*
 * Internal two-sided binding with a tag, running changes either direction and suspending
 * subscriptions until disposed.
 */
namespace Pro.Common.ObjectBinding;

internal interface IBinding<LeftType, RightType> : IDisposable
    where LeftType : class
    where RightType : class
{
    string Tag { get; }

    IDisposable SuspendSubscriptions();

    void ExecuteLeftChanged();

    void ExecuteRightChanged();
}
