/*
 * Names of app-wide messages; Messaging sends each member's name as the MessagingCenter message.
 */
namespace MELNOVIK.Services
{
    public enum MessageType
    {
        LoggedIn,
        LoggedOut,
        AppSuspended,
        PostResumeSessionValid
    }
}
