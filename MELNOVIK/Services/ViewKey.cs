namespace MELNOVIK.Services
{
    /// <summary>
    /// The screens NavigationService2 can show; each is configured with its page type.
    /// </summary>
    public enum ViewKey
    {
        Login,
        MyAccount,
        SettingsMenu,
        MeltedorAcctSettings
    }
}
