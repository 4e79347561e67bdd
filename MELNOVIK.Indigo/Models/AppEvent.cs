namespace MELNOVIK.Indigo.Models
{
    /// <summary>
    /// The app's event for Indigo; one shared instance, posted as JSON.
    /// </summary>
    public class AppEvent
    {
        public static AppEvent Instance { get; } = new AppEvent();

        public string FrontEnd { get; set; }
    }
}
