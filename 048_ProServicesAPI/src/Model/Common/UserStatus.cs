using System.Xml.Serialization;
namespace Pro.ServicesAPI.Model.Common
{
    /// <summary>
    /// Starts at 1, so an unset field (0) matches no named status.
    /// </summary>
    public enum UserStatus
    {
        Ok = 1,
        Pause = 2,
        Delete = 3,
        // The other spellings callers use for the same values.
        OK = Ok,
        Normal = Ok,
        DELETE = Delete
    }
}
