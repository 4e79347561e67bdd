using Xamarin.Forms;

namespace MELNOVIK.Controls
{
    /// <summary>
    /// The button type that the client styles target.
    /// </summary>
    public class ButtonEx : Button
    {
    }
}
