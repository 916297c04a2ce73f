/*
 * Base class that gives view-model types INotifyPropertyChanged. Callers raise PropertyChanged by
 * passing a lambda that names the property, and the event's add and remove accessors update a
 * single handler field without locks.
 */
namespace IGCheckboxTree
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    public class NotificationObject : INotifyPropertyChanged
    {
        #region event

        /// <summary>
        /// Holds every subscriber as one combined delegate, which is replaced as a whole and never
        /// changed in place.
        /// </summary>
        private PropertyChangedEventHandler _handler;

        #endregion

        #region method

        public void FirePropertyChanged<T>(
            Expression<Func<T>> action)
        {
            var propertyName = GetPropertyName(action);
            this.FirePropertyChanged(propertyName);
        }

        private static string GetPropertyName<T>(
            Expression<Func<T>> action)
        {
            // The lambda body must be a plain member access such as () => this.IsChecked; any
            // other shape makes this cast throw.
            var expression = (MemberExpression)action.Body;
            return expression.Member.Name;
        }

        private void FirePropertyChanged(string propertyName)
        {
            if (this._handler != null)
            {
                this._handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged for whatever name is passed, the same as the private string
        /// overload.
        /// </summary>
        public void FireAllPropertyChanged(
            string propertyName)
        {
            if (this._handler != null)
            {
                this._handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = this._handler;
                // Compare-and-swap loop: build the combined delegate from the handler last seen
                // and store it only if the field still holds that handler. If another thread
                // changed it, retry with the newer value so no subscription is lost.
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Combine(
                        oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
                        ref this._handler, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
            remove
            {
                PropertyChangedEventHandler oldHandler;
                PropertyChangedEventHandler currentHandler = this._handler;
                do
                {
                    oldHandler = currentHandler;
                    PropertyChangedEventHandler newHandler = (PropertyChangedEventHandler)Delegate.Remove(
                        oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
                        ref this._handler, newHandler, oldHandler);
                }
                while (currentHandler != oldHandler);
            }
        }

        #endregion
    }
}
