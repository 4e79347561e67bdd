/*
 * Requires implementers to expose two relay commands: RgCommand and DgeCommand.
 */
using GalaSoft.MvvmLight.Command;

namespace MELTEDOR.ViewModels
{
    public interface IVmRgFooter
    {
        RelayCommand RgCommand { get; }
        RelayCommand DgeCommand { get; }
    }
}
