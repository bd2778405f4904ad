/*
 * Wires any named event of a view to an ICommand so a page can react to events through its view
 * model. When the behavior is attached it finds the event by name on the view's runtime type
 * through reflection, builds a handler of that event's exact delegate type around OnEventFired,
 * and subscribes it; detaching unsubscribes the same delegate. EventName must be set before the
 * behavior is attached, since the lookup happens only once, in OnAttachedTo.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace MemberMobileApp.Behaviors
{
    /// <summary>
    /// Runs Command when the named event of the element fires. The parameter is CommandParameter
    /// if set, else the event args passed through EventArgsConverter, else the event args.
    /// </summary>
    public class EventToCommandBehavior : BindableBehavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior), null);

        /// <summary>
        /// The delegate and event found at attach time, kept so OnDetachingFrom can remove exactly
        /// the handler it added.
        /// </summary>
        Delegate _handler;
        EventInfo _eventInfo;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public IValueConverter EventArgsConverter { get; set; }

        protected override void OnAttachedTo(View visualElement)
        {
            base.OnAttachedTo(visualElement);
            // GetRuntimeEvent searches the view's actual type, so events declared on subclasses
            // such as a ListView are found, not only those of View.
            _eventInfo = visualElement.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: no event {EventName} on {visualElement.GetType().Name}");
            var method = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEventFired));
            // CreateDelegate binds the private OnEventFired to this instance as the event's own
            // handler type. This works for events whose args derive from EventArgs, because the
            // method's parameters accept any such args.
            _handler = method.CreateDelegate(_eventInfo.EventHandlerType, this);
            _eventInfo.AddEventHandler(visualElement, _handler);
        }

        protected override void OnDetachingFrom(View view)
        {
            _eventInfo?.RemoveEventHandler(view, _handler);
            base.OnDetachingFrom(view);
        }

        void OnEventFired(object sender, EventArgs eventArgs)
        {
            if (Command == null)
                return;
            // A converter that returns null falls through to the raw event args, so an
            // ItemTappedEventArgsConverter given other args still passes something.
            var parameter = CommandParameter
                ?? EventArgsConverter?.Convert(eventArgs, typeof(object), null, null)
                ?? eventArgs;
            // When CanExecute is false the event is dropped silently.
            if (Command.CanExecute(parameter))
                Command.Execute(parameter);
        }
    }
}
