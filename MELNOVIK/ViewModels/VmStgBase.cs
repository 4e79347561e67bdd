using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace MELNOVIK.ViewModels
{
    /// <summary>
    /// View model base with a busy state: busy while any text added by AddBusy is not yet removed.
    /// </summary>
    public abstract class VmStgBase : ViewModelBase
    {
        private readonly List<string> _busyTexts = new List<string>();

        public bool IsBusy => _busyTexts.Count > 0;

        protected void AddBusy(string text)
        {
            _busyTexts.Add(text);
            RaisePropertyChanged(nameof(IsBusy));
        }

        protected void RemoveBusy(string text)
        {
            if (_busyTexts.Remove(text))
            {
                RaisePropertyChanged(nameof(IsBusy));
            }
        }
    }
}
