namespace Pro.Services.Model
{
    // The bodies MyService sends to the user service (as JSON) and the user information it reads.

    /// <summary>Sign-in.</summary>
    internal class ReqLogon
    {
    }

    /// <summary>A verification code by SMS.</summary>
    internal class ReqSMS
    {
    }

    /// <summary>Registration of a new user.</summary>
    internal class ReqRegister
    {
    }

    /// <summary>A check of a verification code.</summary>
    internal class ReqValidate
    {
    }

    /// <summary>A change of the password.</summary>
    internal class ReqUpdatePassword
    {
    }

    /// <summary>A change of the user information.</summary>
    internal class ReqUInfo
    {
    }

    /// <summary>The user information.</summary>
    public class UInfo
    {
    }
}
