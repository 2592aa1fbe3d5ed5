// Stand-in for Microsoft.Xaml.Behaviors.TriggerBase (Microsoft.Xaml.Behaviors.Wpf): the base of triggers (a Freezable,
// so that bindings in the triggers of an element reach its DataContext).
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class TriggerBase : Freezable, IAttachedObject
    {
        /// <summary>
        /// Attach only; the library's TriggerBase also has Detach and Actions.
        /// </summary>
        public abstract void Attach(DependencyObject dependencyObject);
    }
}
