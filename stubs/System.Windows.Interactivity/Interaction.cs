// Stand-in for System.Windows.Interactivity: behaviors attached to an element, kept in an attached collection.
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Interactivity
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>The element's behaviors; the collection is created on first use.</summary>
        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (obj.GetValue(BehaviorsProperty) is not BehaviorCollection behaviors)
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }

    /// <summary>Attaches each behavior added to the owner element and detaches each removed one.</summary>
    public sealed class BehaviorCollection : Collection<Behavior>
    {
        private readonly DependencyObject owner;

        internal BehaviorCollection(DependencyObject owner) => this.owner = owner;

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
        }

        protected override void SetItem(int index, Behavior item)
        {
            this[index].Detach();
            base.SetItem(index, item);
            item.Attach(owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var behavior in this)
                behavior.Detach();
            base.ClearItems();
        }
    }

    public abstract class Behavior : System.Windows.Media.Animation.Animatable
    {
        private readonly Type associatedType;

        internal Behavior(Type associatedType) => this.associatedType = associatedType;

        protected DependencyObject AssociatedObject { get; private set; }

        /// <summary>
        /// Unlike the real Behavior.Attach, which does nothing when given the object it is already
        /// attached to and throws when the behavior is attached elsewhere, this stub runs
        /// OnAttached again each time and moves the behavior to the new object without a check.
        /// </summary>
        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException($"{GetType().Name} cannot be attached to {dependencyObject.GetType().Name}.");
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }
}
