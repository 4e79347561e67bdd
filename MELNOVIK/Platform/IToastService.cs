namespace MELNOVIK.Platform
{
    /// <summary>
    /// The platform's short, non-blocking notice.
    /// </summary>
    public interface IToastService
    {
        void Toast(string title, string message);
    }
}
