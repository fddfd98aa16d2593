using Pro.ServicesAPI.Model.Common;

namespace Pro.ServicesAPI.Model.Data
{
    /// <summary>
    /// The signed-in user as the service describes it: its id, the token of its session and its
    /// state.
    /// </summary>
    public class UserViewModel
    {
        public int Id { get; set; }

        public string Token { get; set; }

        public UserStatus Status { get; set; }
    }
}
