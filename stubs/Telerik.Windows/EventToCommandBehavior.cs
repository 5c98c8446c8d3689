// Stand-in for Telerik's EventToCommandBehavior (Telerik.Windows.Controls): runs a command when a named event of the element is raised.
using System;
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public static class EventToCommandBehavior
    {
        private static readonly DependencyProperty EventBindingsProperty = DependencyProperty.RegisterAttached(
            "ShadowEventBindings", typeof(EventBindingCollection), typeof(EventToCommandBehavior), new PropertyMetadata(null));

        /// <summary>The element's event bindings; the collection is created on first use, and each binding added to it is hooked to its event.</summary>
        public static EventBindingCollection GetEventBindings(DependencyObject obj)
        {
            if (obj.GetValue(EventBindingsProperty) is not EventBindingCollection bindings)
            {
                bindings = new EventBindingCollection();
                ((System.Collections.Specialized.INotifyCollectionChanged)bindings).CollectionChanged += (s, e) =>
                {
                    foreach (EventBinding binding in e.NewItems ?? Array.Empty<EventBinding>())
                        binding.Hook(obj);
                };
                obj.SetValue(EventBindingsProperty, bindings);
            }
            return bindings;
        }
    }

    public class EventBindingCollection : FreezableCollection<EventBinding>
    {
        protected override Freezable CreateInstanceCore() => new EventBindingCollection();
    }

    /// <summary>Runs Command without a parameter, or with the event's arguments when PassEventArgsToCommand is set.</summary>
    public class EventBinding : Freezable
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(EventBinding));
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(nameof(EventName), typeof(string), typeof(EventBinding));
        public static readonly DependencyProperty PassEventArgsToCommandProperty = DependencyProperty.Register(nameof(PassEventArgsToCommand), typeof(bool), typeof(EventBinding));

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }

        public bool PassEventArgsToCommand { get => (bool)GetValue(PassEventArgsToCommandProperty); set => SetValue(PassEventArgsToCommandProperty, value); }

        internal void Hook(object element)
        {
            var info = element.GetType().GetEvent(EventName ?? string.Empty);
            info?.AddEventHandler(element, Delegate.CreateDelegate(info.EventHandlerType, this,
                GetType().GetMethod(nameof(OnEvent), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)));
        }

        private void OnEvent(object sender, EventArgs e)
        {
            var parameter = PassEventArgsToCommand ? e : null;
            if (Command?.CanExecute(parameter) == true)
                Command.Execute(parameter);
        }

        protected override Freezable CreateInstanceCore() => new EventBinding();
    }
}
