using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Data
{
    /// <summary>
    /// Base of the objects that report their property changes (before and after the change).
    /// </summary>
    public class NotifyPropertyChangedObjectBase : INotifyPropertyChanged, INotifyPropertyChanging
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Sets the field and raises the change notifications when the value differs; returns whether it changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            RaisePropertyChanging(propertyName);
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual void RaisePropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged((property.Body as MemberExpression)?.Member.Name);
        }

        /// <summary>
        /// Tells the bindings that every property may have changed.
        /// </summary>
        public void RefreshAllProperties() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));

        /// <summary>
        /// Detaches every handler of the change events.
        /// </summary>
        public virtual void UnsubscribeAllEvents()
        {
            PropertyChanged = null;
            PropertyChanging = null;
        }
    }
}
