// Stand-in for Microsoft.Xaml.Behaviors.Interaction and IAttachedObject (Microsoft.Xaml.Behaviors.Wpf): the Behaviors and
// Triggers collections XAML attaches to an element (the older UI's views); each item is attached to the element when added.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
    public interface IAttachedObject
    {
        void Attach(DependencyObject dependencyObject);
    }

    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                // Held as a property value, the collection gives its triggers the element's DataContext for their bindings.
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }

    public sealed class TriggerCollection : FreezableCollection<TriggerBase>
    {
        private readonly DependencyObject owner;

        internal TriggerCollection(DependencyObject owner)
        {
            this.owner = owner;
            ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += (sender, e) =>
            {
                // Removed triggers are not detached here, unlike the library, whose collection
                // detaches items on removal.
                foreach (TriggerBase trigger in e.NewItems ?? new TriggerBase[0])
                    trigger.Attach(this.owner);
            };
        }

        protected override Freezable CreateInstanceCore() => new TriggerCollection(owner);
    }

    /// <summary>
    /// This is a plain Collection, not Freezable-based as in the library's, so behaviours get no
    /// inherited DataContext. Items are attached only on insert and never detached.
    /// </summary>
    public sealed class BehaviorCollection : Collection<IAttachedObject>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, IAttachedObject item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
        }
    }
}
