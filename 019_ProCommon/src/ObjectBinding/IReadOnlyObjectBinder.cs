/*
 * Binds a left and a right object and seeds either side from the other; the generic form exposes
 * both sides, covariantly typed.
 */
namespace Pro.Common.ObjectBinding;

public interface IReadOnlyObjectBinder : IDisposable
{
    void InitializeLeftFromRight();

    void InitializeRightFromLeft();
}

public interface IReadOnlyObjectBinder<out LeftType, out RightType> : IReadOnlyObjectBinder
    where LeftType : class
    where RightType : class
    
{
    LeftType Left { get; }

    RightType Right { get; }
}
