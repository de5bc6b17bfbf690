namespace MVVMHelpers
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    /// <summary>
    /// Base for the view models: raises PropertyChanged for a property named by an expression, such
    /// as RaisePropertyChanged(() => Input).
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var handler = PropertyChanged;
            if (handler == null)
                return;

            var member = (MemberExpression)propertyExpression.Body;
            handler(this, new PropertyChangedEventArgs(member.Member.Name));
        }
    }
}
