/*
 * State chosen when the account lookup reports failures.
 */
namespace Pro.DeskTopVip.ApplicationLayer
{
    internal class LoadUserErrorState : ILoadUser
    {
        public void Handle(LoadUserContext context)
        {
            
        }
    }
}
