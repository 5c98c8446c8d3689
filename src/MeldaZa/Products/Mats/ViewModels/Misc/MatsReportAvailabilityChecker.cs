/*
 * Polls once a second on a dispatcher whether the project still matches the snapshot taken by
 * MarkCurrent. A match needs the same loaded file path and the same undo and redo stack sizes.
 * While enabled, each tick raises ReportAvailabilityChecked with the result, and on a mismatch it
 * raises ReportSourceBecameInvalid first. Clones form a tree: a clone counts as enabled only while
 * its parent does, and MarkCurrent re-marks every clone. Disable returns a scope that turns
 * checking off until disposed, and DisableForNext postpones checks.
 */
using System;
using System.Collections.Generic;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.Utils;
using MeldaZa.Products.Mats.Storage.API;
using System.Windows.Threading;
using System.Windows;

namespace MeldaZa.Products.Mats.ViewModels.Misc
{
    internal sealed class MatsReportAvailabilityChecker : IReportAvailabilityChecker
    {
        private readonly IUndoManager undoManager;
        private readonly IProjectChangesTracker projectChangesTracker;
        private readonly System.Windows.Threading.DispatcherTimer timer;
        /// <summary>
        /// Once set it is never cleared. Ticks before this moment do nothing, and later ticks
        /// simply pass it.
        /// </summary>
        private DateTime? checkAfter;
        /// <summary>
        /// Snapshot values. Before the first MarkCurrent the counts are null, and a null never
        /// equals a count, so every check fails until then.
        /// </summary>
        private int? lastUndoStackCount;
        private string lastFileName;
        private int? lastRedoStackCount;
        private bool isEnabled;
        private MatsReportAvailabilityChecker parent;

        private readonly List<MatsReportAvailabilityChecker> children = new List<MatsReportAvailabilityChecker>();

        public MatsReportAvailabilityChecker(IUndoManager undoManager, IProjectChangesTracker projectChangesTracker)
        {
            this.undoManager = undoManager;
            this.projectChangesTracker = projectChangesTracker;
            // Uses the application's dispatcher when there is one, otherwise the dispatcher of the
            // constructing thread. Ticks run on that dispatcher's thread.
            this.timer = new DispatcherTimer(DispatcherPriority.Normal, Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher);
            this.timer.Interval = TimeSpan.FromSeconds(1);
            this.timer.Tick += this.TimerCallback;
        }

        /// <summary>
        /// Occurs when the report source is not valid until refreshed.
        /// </summary>
        public event EventHandler ReportSourceBecameInvalid;

        /// <summary>
        /// Occurs when report is checked.
        /// </summary>
        public event EventHandler<ReportAvailabilityEventArgs> ReportAvailabilityChecked;

        /// <inheritdoc cref="IReportAvailabilityChecker.IsEnabled"/>
        public bool IsEnabled
        {
            // Enabled only if this checker and every ancestor are. The timer follows only the
            // checker's own flag, so a clone's timer keeps ticking and each tick returns early
            // while a parent is off.
            get => isEnabled && (parent == null || parent.IsEnabled);
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    if (value)
                    {
                        if (!timer.IsEnabled)
                        {
                            timer.Start();
                        }
                    }
                    else
                    {
                        timer.Stop();
                    }
                }
            }
        }

        /// <inheritdoc cref="IReportAvailabilityChecker.Disable"/>
        public IDisposable Disable()
        {
            // Disposing the scope sets IsEnabled to true, even if the checker was disabled before
            // the scope began.
            return new DisabledScope(this);
        }

        /// <inheritdoc cref="IReportAvailabilityChecker.DisableForNext"/>
        public void DisableForNext(TimeSpan timeSpan)
        {
            // Only postpones checks and does not stop the timer. A later call replaces the time
            // instead of extending it.
            this.checkAfter = DateTime.Now.Add(timeSpan);
        }

        /// <inheritdoc cref="IReportAvailabilityChecker.MarkCurrent"/>
        public void MarkCurrent()
        {
            this.lastFileName = projectChangesTracker.CurrentlyLoadedFilePath;
            this.lastUndoStackCount = undoManager.UndoActions.Count;
            this.lastRedoStackCount = undoManager.RedoActions.Count;
            // Every clone, and their clones in turn, takes the same snapshot, so a parent's mark
            // makes the whole tree current.
            this.children.ForEach(item => item.MarkCurrent());
        }

        /// <inheritdoc cref="IReportAvailabilityChecker.Clone"/>
        public IReportAvailabilityChecker Clone()
        {
            // The clone shares the undo manager and tracker but has its own timer and starts
            // disabled. It is kept in children so MarkCurrent reaches it.
            var cloned = new MatsReportAvailabilityChecker(this.undoManager, this.projectChangesTracker) { parent = this };
            this.children.Add(cloned);
            return cloned;
        }

        /// <inheritdoc cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            // Stops only this checker's timer; clones keep theirs.
            this.timer.Stop();
        }

        private void TimerCallback(object o, EventArgs eventArgs)
        {
            if (!IsEnabled)
            {
                return;
            }

            if (checkAfter.HasValue && DateTime.Now < checkAfter.Value)
            {
                return;
            }

            var value = Check();

            if (!IsEnabled)
            {
                return;
            }

            // The invalid event comes before the checked event, and both repeat on every tick for
            // as long as the mismatch lasts.
            if (!value)
            {
                OnReportSourceBecameInvalid();
            }

            OnReportAvailabilityChecked(new ReportAvailabilityEventArgs(value));
        }

        private void OnReportSourceBecameInvalid()
        {
            var handler = this.ReportSourceBecameInvalid;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnReportAvailabilityChecked(ReportAvailabilityEventArgs e)
        {
            var handler = this.ReportAvailabilityChecked;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Example: marked at 5 undo and 0 redo steps. One edit gives 6 and 0, which fails. Undoing
        /// back to 5 leaves 1 redo step, which still fails.
        /// </summary>
        private bool Check()
        {
            var currentUndoCount = undoManager.UndoActions.Count;
            var changesCountUnchanged = lastUndoStackCount == currentUndoCount;

            currentUndoCount = undoManager.RedoActions.Count;
            changesCountUnchanged &= lastRedoStackCount == currentUndoCount;
            var fileNameUnchanged = string.Equals(lastFileName, projectChangesTracker.CurrentlyLoadedFilePath);

            return fileNameUnchanged && changesCountUnchanged;
        }

        /// <summary>
        /// Turns the checker off when created and back on at Dispose.
        /// </summary>
        private sealed class DisabledScope : IDisposable
        {
            private readonly MatsReportAvailabilityChecker checker;

            public DisabledScope(MatsReportAvailabilityChecker checker)
            {
                this.checker = checker;
                this.checker.IsEnabled = false;
            }

            public void Dispose()
            {
                this.checker.IsEnabled = true;
            }
        }
    }
}
