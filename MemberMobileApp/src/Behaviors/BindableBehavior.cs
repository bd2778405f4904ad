using System;
using Xamarin.Forms;

namespace MemberMobileApp.Behaviors
{
    /// <summary>
    /// A behavior that keeps the element it is attached to and takes over that element's
    /// BindingContext, so bindings set on the behavior resolve against the page's view model.
    /// </summary>
    public class BindableBehavior<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T visualElement)
        {
            base.OnAttachedTo(visualElement);
            AssociatedObject = visualElement;
            if (visualElement.BindingContext != null)
                BindingContext = visualElement.BindingContext;
            visualElement.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T view)
        {
            view.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(view);
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
