using System.ComponentModel;

namespace Zalvodor.Framework
{
    /// <summary>
    /// Base of the view models: tells bound views that properties changed.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An empty property name tells every binding on this object to read its value again.
        /// </summary>
        protected void NotifyAllPropertiesChange()
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }
}
