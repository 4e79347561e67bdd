/*
 * Declares one method, registerAppEvent, taking no arguments and returning nothing.
 */
namespace MELNOVIK.Platform
{
    public interface IApplicationTrackingService
    {
        void registerAppEvent();
    }
}
