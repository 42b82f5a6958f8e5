using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace FentaVan.WPF.Controls
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the names its subclasses pass.
    /// </summary>
    public abstract class AbstractViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the property name; nothing happens without subscribers.
        /// </summary>
        protected void firePropertyChangedEvent(string propertyName)
        {
            firePropertyChangedEvent(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises PropertyChanged with cached args (subclasses keep one instance per property).
        /// </summary>
        protected void firePropertyChangedEvent(PropertyChangedEventArgs args)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, args);
        }

        /// <summary>
        /// Builds the args for the property the lambda reads, e.g. o => o.IsWorking gives "IsWorking".
        /// </summary>
        protected static PropertyChangedEventArgs CreatePropertyChangedArgs<T>(Expression<Func<T, object>> property)
        {
            Expression body = property.Body;
            // Value-type properties arrive boxed in a Convert node.
            if (body is UnaryExpression unary)
                body = unary.Operand;
            return new PropertyChangedEventArgs(((MemberExpression)body).Member.Name);
        }
    }
}
