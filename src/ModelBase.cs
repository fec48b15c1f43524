/*
 * Base for models that raise PropertyChanged and a ShowMessageToUser event; each raise helper does
 * nothing when no handler is attached.
 */
using System;
using System.ComponentModel;

namespace PerspectiveAdjustment
{
    [Serializable]
    public class ModelBase : INotifyPropertyChanged
    {
        // Events -------------------------------------------------------

        public event EventHandler<ShowMessageToUserEventArgs> ShowMessageToUser;
       
        // Methods ------------------------------------------------------

        protected void OnShowMessageToUser(string msg)
        {
            if (ShowMessageToUser != null)
            {
                ShowMessageToUser(this, new ShowMessageToUserEventArgs(msg));
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// The field-targeted attribute keeps subscribers, such as bound views, out of the
        /// serialization of Serializable models.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
