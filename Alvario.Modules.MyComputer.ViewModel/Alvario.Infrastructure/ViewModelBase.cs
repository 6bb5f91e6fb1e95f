/*
 * Base for view models: RaisePropertyChanged tells bound views that the named property changed,
 * and it does nothing when no one is subscribed.
 */
using System.ComponentModel;

namespace Alvario.Infrastructure
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
