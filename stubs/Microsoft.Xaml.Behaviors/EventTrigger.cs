// Stand-in for Microsoft.Xaml.Behaviors.EventTrigger and InvokeCommandAction (Microsoft.Xaml.Behaviors.Wpf): a trigger that,
// when its element raises the event named EventName, executes the commands of its actions (the older UI's views use them to run
// their view models' Loaded, Closing and selection/text-changed commands).
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Microsoft.Xaml.Behaviors
{
    [ContentProperty("Actions")]
    public class EventTrigger : TriggerBase
    {
        private static readonly DependencyProperty ActionsProperty =
            DependencyProperty.Register("Actions", typeof(FreezableCollection<InvokeCommandAction>), typeof(EventTrigger));

        public EventTrigger()
        {
            SetValue(ActionsProperty, new FreezableCollection<InvokeCommandAction>());
        }

        /// <summary>
        /// In this stub EventName is a plain property with no default, so it cannot be bound and
        /// must be set. In the library it is a dependency property defaulting to Loaded.
        /// </summary>
        public string EventName { get; set; }

        public FreezableCollection<InvokeCommandAction> Actions => (FreezableCollection<InvokeCommandAction>)GetValue(ActionsProperty);

        /// <summary>
        /// This always hooks the element itself and never detaches, unlike the library's trigger,
        /// which can listen on a SourceObject or SourceName.
        /// </summary>
        public override void Attach(DependencyObject dependencyObject)
        {
            EventInfo eventInfo = dependencyObject.GetType().GetEvent(EventName)
                ?? throw new ArgumentException("The element has no event named " + EventName + ".");
            MethodInfo handler = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            eventInfo.AddEventHandler(dependencyObject, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, handler));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            foreach (InvokeCommandAction action in Actions)
                action.Invoke();
        }

        protected override Freezable CreateInstanceCore() => new EventTrigger();
    }

    public class InvokeCommandAction : Freezable
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(InvokeCommandAction));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        internal void Invoke()
        {
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }

        protected override Freezable CreateInstanceCore() => new InvokeCommandAction();
    }
}
