namespace MELNOVIK.ServiceModel.Account
{
    /// <summary>
    /// Sent with MessageType.LoggedIn.
    /// </summary>
    public class LoginResp
    {
    }
}
