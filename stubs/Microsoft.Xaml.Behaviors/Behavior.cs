// Stand-in for Microsoft.Xaml.Behaviors.Behavior<T> (Microsoft.Xaml.Behaviors.Wpf): a behaviour attached to one element,
// which it reaches through AssociatedObject once OnAttached runs.
using System;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class Behavior<T> : DependencyObject, IAttachedObject where T : DependencyObject
    {
        protected T AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (AssociatedObject != null)
                throw new InvalidOperationException("The behavior is already attached to an element.");
            AssociatedObject = dependencyObject as T ?? throw new InvalidOperationException("The behavior can only be attached to a " + typeof(T).Name + ".");
            OnAttached();
        }

        protected virtual void OnAttached()
        {
        }
    }
}
