/*
 * Base for bindable classes: subclasses call OnPropertyChanged with a property name to raise
 * PropertyChanged.
 */
using System.ComponentModel;

namespace IT
{
    internal abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
