/*
 * Tests the undo manager with a small model made of three classes. Slab reports its property and
 * collection changes, Label reports only property changes, and Project is the memento owner that
 * saves and restores the slab. Each test instance creates its own DefaultUndoManager and stores it
 * in the static provider that the UndoManager attributes on Slab and Label name. The constructor
 * stores the manager before it builds the Project and its Slab, enables undo on the slab, and then
 * makes the project the manager's owner. The tests then change the model and check the undo and
 * redo stacks, the restored values and the stack events.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using Xunit;

namespace Program.Tests.GuiFramework
{
    public static class TestUndoManagerProvider
    {
        /// <summary>
        /// Static and shared. Every test constructor overwrites it with its own manager, so a test
        /// only works with the manager its own instance created.
        /// </summary>
        public static IUndoManager Manager;

        public static IUndoManager Provide() => Manager;
    }

    /// <summary>
    /// Reports each thickness change both before and after the field is written. It observes
    /// Openings from the constructor so that additions and removals are reported too. The tests
    /// expect these reports to become steps that undo through Project's saved states.
    /// </summary>
    [UndoManager(typeof(TestUndoManagerProvider), nameof(TestUndoManagerProvider.Provide))]
    public class Slab : MementoUndoableEx
    {
        private double thickness;

        public Slab()
        {
            Openings = new CustomObservableCollection<string>();
            ObserveCollection(Openings);
        }

        public CustomObservableCollection<string> Openings { get; }

        public double Thickness
        {
            get => thickness;
            set
            {
                // Reported while the old thickness is still stored, so the state captured for undo
                // holds the earlier value.
                RaiseUndoablePropertyChanging(thickness, value);
                // Kept so the after-change report can carry both the previous and the new value.
                var old = thickness;
                thickness = value;
                RaiseUndoablePropertyChanged(old, value);
            }
        }
    }

    /// <summary>
    /// Reports only after the change, passing the old and the new text.
    /// PropertyActionSetsOldValueBack expects undo to write S1 back and redo to write S2 again.
    /// </summary>
    [UndoManager(typeof(TestUndoManagerProvider), nameof(TestUndoManagerProvider.Provide))]
    public class Label : UndoableBaseEx
    {
        private string text;

        public string Text
        {
            get => text;
            set
            {
                var old = text;
                text = value;
                RaiseUndoablePropertyChanged(old, value);
            }
        }
    }

    /// <summary>The memento owner, as the main window is in the program: it saves and restores the whole model.</summary>
    public sealed class Project : IMementoOwner
    {
        /// <summary>
        /// Snapshot of the slab. Openings is copied into a new list on save, so later edits to the
        /// live collection leave a stored state unchanged.
        /// </summary>
        private sealed class State : IMemento
        {
            public double Thickness;
            public List<string> Openings;
        }

        public Slab Slab { get; } = new Slab();

        public IMemento SaveState() => new State { Thickness = Slab.Thickness, Openings = new List<string>(Slab.Openings) };

        public void RestoreState(IMemento memento, UndoManagerFlags flags)
        {
            // The cast expects a State made by this class's SaveState. Any other IMemento throws
            // InvalidCastException.
            var state = (State)memento;
            Slab.Thickness = state.Thickness;
            // Clear followed by AddRange replaces the openings wholesale. Restoring a snapshot
            // taken before the first add therefore leaves the list empty.
            Slab.Openings.Clear();
            Slab.Openings.AddRange(state.Openings);
        }
    }

    public class UndoRedoTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test starts with an empty
        /// manager.
        /// </summary>
        private readonly DefaultUndoManager manager = new DefaultUndoManager();
        private readonly Project project;

        public UndoRedoTests()
        {
            TestUndoManagerProvider.Manager = manager;
            project = new Project();
            // Recording is switched on explicitly here, as the Label test also does for its own
            // object.
            project.Slab.UndoEnabled = true;
            manager.Owner = project;
        }

        [Fact]
        public void PropertyChangeIsUndoneAndRedoneThroughMementos()
        {
            // Two sets make two steps. Undo restores 0.4 and leaves one step, and redo brings back
            // 0.6, refills the stack to two and leaves nothing to redo.
            project.Slab.Thickness = 0.4;
            project.Slab.Thickness = 0.6;

            Assert.Equal(2, manager.UndoActions.Count);
            manager.Undo();
            Assert.Equal(0.4, project.Slab.Thickness);
            Assert.Equal(1, manager.UndoActions.Count);
            manager.Redo();
            Assert.Equal(0.6, project.Slab.Thickness);
            Assert.Equal(2, manager.UndoActions.Count);
            Assert.False(manager.CanRedo);
        }

        [Fact]
        public void CollectionChangeIsRecordedBeforeItHappens()
        {
            // The step must hold the state from before the add, since undoing it is expected to
            // leave the list empty.
            project.Slab.Openings.Add("A");
            manager.Undo();
            Assert.Empty(project.Slab.Openings);
        }

        [Fact]
        public void CompositeActionIsOneStep()
        {
            // Run groups both changes into one step. Undoing that step returns thickness to its
            // default of 0 and empties the openings.
            manager.Run(() =>
            {
                project.Slab.Thickness = 0.5;
                project.Slab.Openings.Add("B");
            });

            Assert.Single(manager.UndoActions);
            manager.Undo();
            Assert.Equal(0, project.Slab.Thickness);
            Assert.Empty(project.Slab.Openings);
        }

        [Fact]
        public void CancelledOrDiscardedCompositeLeavesNoStep()
        {
            // ImmediateUndo inside an open composite rolls the thickness back to 0 before the
            // composite completes. In the second block the composite's action is discarded, so
            // completing it leaves the stack empty.
            manager.BeginCompositeMementoAction();
            project.Slab.Thickness = 0.7;
            manager.Undo(UndoManagerFlags.ImmediateUndo);
            manager.CompleteCompositeMementoAction();
            Assert.Equal(0, project.Slab.Thickness);

            manager.BeginCompositeMementoAction();
            manager.DiscardLastCompositeUndoAction();
            manager.CompleteCompositeMementoAction();
            Assert.Empty(manager.UndoActions);
        }

        [Fact]
        public void UndoWithoutRedoAndNewChangeClearRedo()
        {
            // Undo(false) undoes without keeping a redo step. A plain Undo does keep one, and the
            // next change clears it.
            project.Slab.Thickness = 0.3;
            manager.Undo(false);
            Assert.False(manager.CanRedo);

            project.Slab.Thickness = 0.3;
            manager.Undo();
            Assert.True(manager.CanRedo);
            project.Slab.Thickness = 0.9;
            Assert.False(manager.CanRedo);
        }

        [Fact]
        public void DisabledManagerRecordsNothing()
        {
            // Disable returns a disposable scope. Changes made inside it are not recorded, and
            // after disposal the manager reports itself enabled again.
            using (manager.Disable())
            {
                project.Slab.Thickness = 0.2;
            }

            Assert.Empty(manager.UndoActions);
            Assert.True(manager.IsEnabled);
        }

        [Fact]
        public void PropertyActionSetsOldValueBack()
        {
            var label = new Label { UndoEnabled = true };
            label.Text = "S1";
            label.Text = "S2";
            manager.Undo();
            Assert.Equal("S1", label.Text);
            manager.Redo();
            Assert.Equal("S2", label.Text);
        }

        [Fact]
        public void StackChangesAreReportedWithSequences()
        {
            // The expected order is Add, a second event whose action has a higher Sequence, Remove
            // for the undo, and Clear.
            var events = new List<ActionsStackChangedEventArgs>();
            manager.UndoStackChanged += (s, e) => events.Add(e);
            project.Slab.Thickness = 1;
            project.Slab.Thickness = 2;
            manager.Undo();
            manager.Clear();

            Assert.Equal(ActionsStackChangedEventArgs.ActionType.Add, events[0].Type);
            Assert.True(events[1].Action.Sequence > events[0].Action.Sequence);
            Assert.Equal(ActionsStackChangedEventArgs.ActionType.Remove, events[2].Type);
            Assert.Equal(ActionsStackChangedEventArgs.ActionType.Clear, events[3].Type);
        }
    }
}
