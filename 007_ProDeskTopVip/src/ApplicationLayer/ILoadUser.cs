namespace Pro.DeskTopVip.ApplicationLayer
{
    /// <summary>
    /// One step of loading an account (a state of LoadUserContext): it does its work and sets the
    /// context's next state.
    /// </summary>
    public interface ILoadUser
    {
        void Handle(LoadUserContext context);
    }
}
