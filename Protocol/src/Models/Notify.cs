/*
 * Base class for objects that notify bindings of changes. Subclasses call RaisePropertyChanged
 * with a property's name after setting that property.
 */
using System.ComponentModel;

namespace Protocol.Models
{
    /// <summary>
    /// 属性变更通知基类
    /// </summary>
    public class Notify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性已变更
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means the null check and the call use the same handler
            // list, even if one is removed on another thread.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
