namespace MELNOVIK.ViewModels.Settings
{
    /// <summary>
    /// Base of a client's Settings screen.
    /// </summary>
    public abstract class VmSettingsMenu : VmStgBase
    {
    }
}
