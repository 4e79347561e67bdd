namespace MELNOVIK.ViewModels
{
    /// <summary>
    /// Marks a page whose lifetime the app tracks.
    /// </summary>
    public interface IPageLifetime
    {
    }
}
