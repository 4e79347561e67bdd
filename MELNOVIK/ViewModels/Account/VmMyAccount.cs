namespace MELNOVIK.ViewModels.Account
{
    /// <summary>
    /// Base of a client's My Account screen.
    /// </summary>
    public abstract class VmMyAccount : VmStgBase
    {
    }
}
