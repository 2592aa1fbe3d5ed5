// Stand-in for Microsoft.Xaml.Behaviors.TriggerBase and DefaultTriggerAttribute (Microsoft.Xaml.Behaviors.Wpf): the base of
// triggers (a Freezable, so that bindings in the triggers of an element reach its DataContext), and the attribute naming
// the trigger type used by default for a target type.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class TriggerBase : Freezable, IAttachedObject
    {
        public abstract void Attach(DependencyObject dependencyObject);
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class DefaultTriggerAttribute : Attribute
    {
        public DefaultTriggerAttribute(Type targetType, Type triggerType, object parameter)
        {
            if (!typeof(TriggerBase).IsAssignableFrom(triggerType))
                throw new ArgumentException("The trigger type must derive from TriggerBase.", nameof(triggerType));
            TargetType = targetType;
            TriggerType = triggerType;
            Parameters = new[] { parameter };
        }

        public Type TargetType { get; }
        public Type TriggerType { get; }
        public object[] Parameters { get; }
    }
}
