/*
 * Lets view models raise PropertyChanged from a lambda such as () => Title, so the event name
 * comes from the referenced member and not from a typed string.
 */
using Xamarin.Forms;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace MemberMobileApp.ViewModels.Base
{
    public abstract class ExtendedBindableObject : BindableObject
    {
        #region Methods
        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = GetMemberInfo(property).Name;
            OnPropertyChanged(name);
        }

        private MemberInfo GetMemberInfo(Expression expression)
        {
            var lambdaExpression = (LambdaExpression)expression;

            MemberExpression memberExpression;
            // A body wrapped in a conversion node is unwrapped to reach the member; a body that is
            // not a member access makes the casts throw.
            if (lambdaExpression.Body is UnaryExpression unaryExpression)
            {
                memberExpression = (MemberExpression)unaryExpression.Operand;
            }
            else
                memberExpression = (MemberExpression)lambdaExpression.Body;
            return memberExpression.Member;
        } 
        #endregion
    }
}
