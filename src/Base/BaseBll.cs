/*
 * Base for the Bll classes, giving them a PropertyChanged event that subclasses raise by property
 * name.
 */
using System.ComponentModel;

namespace BrilaLin.Base
{
    public class BaseBll : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
