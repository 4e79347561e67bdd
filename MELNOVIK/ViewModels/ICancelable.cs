/*
 * One method, Cancel, which ModalPage calls on its BindingContext when back is pressed.
 */
namespace MELNOVIK.ViewModels
{
    public interface ICancelable
    {
        void Cancel();
    }
}
