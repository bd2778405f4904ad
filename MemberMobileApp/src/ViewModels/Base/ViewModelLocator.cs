/*
 * Lets a view get its view model by convention. Setting the attached AutoWireViewModel property on
 * a page derives a view model type name from the view's type, resolves that type from the
 * dependency container and assigns it as BindingContext.
 */
using System;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms;

namespace MemberMobileApp.ViewModels.Base
{
    public class ViewModelLocator
    {
        public static readonly BindableProperty AutoWireViewModelProperty =
            BindableProperty.CreateAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), default(bool), propertyChanged: OnAutoWireViewModelChanged);

        public static bool GetAutoWireViewModel(BindableObject bindable)
        {
            return (bool)bindable.GetValue(AutoWireViewModelProperty);
        }

        public static void SetAutoWireViewModel(BindableObject bindable, bool value)
        {
            bindable.SetValue(AutoWireViewModelProperty, value);
        }

        /// <summary>
        /// Runs on any change of the attached value. Non-Element bindables and views with no
        /// matching view model type are left untouched.
        /// </summary>
        private static void OnAutoWireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {


            if (!(bindable is Element view))
            {
                return;
            }

            var viewType = view.GetType();
            // For example, a view of type App.Views.Account.AccountView maps to
            // App.ViewModels.Account.AccountViewModel, qualified with the view's assembly so
            // Type.GetType can find it.
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var viewModelTypeName = $"{viewName}Model, {viewType.GetTypeInfo().Assembly.FullName}";
            var viewModelType = Type.GetType(viewModelTypeName);
            if (viewModelType == null)
            {
                return;
            }

            // Calls the parameterless generic Resolve through reflection because the type is known
            // only at runtime; Resolve is static, so the target passed to Invoke is ignored.
            var viewModel = typeof(Helpers.DependencyInjection).GetRuntimeMethod("Resolve", new Type[] { }).MakeGenericMethod(viewModelType).Invoke(viewModelType, null);
            if (viewModel == null)
            {
                // If resolution returns null, it retries with an interface name; for example,
                // AccountView becomes IAccountViewModel in the same namespace.
                var interfaceName = $"I{viewType.Name}";
                viewName = viewType.FullName.Replace(".Views.", ".ViewModels.").Replace(viewType.Name, interfaceName);
                viewModelType = Type.GetType(string.Format(CultureInfo.InvariantCulture, "{0}Model, {1}", viewName,
                    viewType.GetTypeInfo().Assembly.FullName));
                viewModel = typeof(Helpers.DependencyInjection).GetRuntimeMethod("Resolve", new Type[] { }).MakeGenericMethod(viewModelType).Invoke(viewModelType, null);
            }
            view.BindingContext = viewModel;
        }
    }
}
