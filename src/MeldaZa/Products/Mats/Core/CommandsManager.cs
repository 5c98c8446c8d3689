using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.Products.Mats.Core.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MeldaZa.Products.Mats.Core
{
    /// <summary>
    /// Provides a helper structure to get all important commands for the application programming.
    /// </summary>
    public sealed class CommandsManager : ICommandsManager
    {
        /// <summary>
        /// Filled by reflection at construction; drives Invalidate.
        /// </summary>
        private readonly List<IDelegateCommandProxy> commands = new List<IDelegateCommandProxy>();

        #region Construction

        public CommandsManager(ICommandFactory factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }

            this.Undo = factory.CreateProxy();
            this.Redo = factory.CreateProxy();
            this.SaveAs = factory.CreateProxy();
            this.Save = factory.CreateProxy();
            this.Open = factory.CreateProxy();
            this.OpenExamples = factory.CreateProxy();
            this.New = factory.CreateProxy();
            this.OpenReporter = factory.CreateProxy();
            this.OpenResults = factory.CreateProxy();
            this.OpenSettings = factory.CreateProxy();
            this.Close = factory.CreateProxy();
            this.AddToReport = factory.CreateProxy();
            this.OpenTemplatesSelector = factory.CreateProxy();
            this.PrintExport = factory.CreateProxy();
            this.CleanReport = factory.CreateProxy();
            // Every command property must be assigned before the reflection scan below, or a null
            // entry is collected and Invalidate fails on it.
            this.Export = factory.CreateProxy();

            // puts all properties of type IDelegateCommandProxy implemented on this class to a collection
            this.commands.AddRange(
                this.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(item => item.PropertyType == typeof(IDelegateCommandProxy))
                .Select(item => (IDelegateCommandProxy)item.GetValue(this)));
        }

        #endregion Construction

        #region ICommandsManager implementation

        /// <summary>
        /// Gets the undo user command.
        /// </summary>
        public IDelegateCommandProxy Undo { get; }

        /// <summary>
        /// Gets the redo user command.
        /// </summary>
        public IDelegateCommandProxy Redo { get; }

        /// <summary>
        /// Gets the save user command.
        /// </summary>
        public IDelegateCommandProxy Save { get; }

        /// <summary>
        /// Gets the save as user command.
        /// </summary>
        public IDelegateCommandProxy SaveAs { get; }

        /// <summary>
        /// Gets the open user command.
        /// </summary>
        public IDelegateCommandProxy Open { get; }

        /// <summary>
        /// Gets the open examples user command.
        /// </summary>
        public IDelegateCommandProxy OpenExamples { get; }

        /// <summary>
        /// Gets the new user command.
        /// </summary>
        public IDelegateCommandProxy New { get; }

        /// <summary>
        /// Gets the reporter user command.
        /// </summary>
        public IDelegateCommandProxy OpenReporter { get; }

        /// <summary>
        /// Gets the results user command.
        /// </summary>
        public IDelegateCommandProxy OpenResults { get; }

        /// <summary>
        /// Gets the settings user command.
        /// </summary>
        public IDelegateCommandProxy OpenSettings { get; }

        /// <summary>
        /// Gets the close user command.
        /// </summary>
        public IDelegateCommandProxy Close { get; }

        /// <summary>
        /// Gets the add to report user command.
        /// </summary>
        public IDelegateCommandProxy AddToReport { get; }

        /// <summary>
        /// Included in the reflection scan like the documented commands above.
        /// </summary>
        public IDelegateCommandProxy OpenTemplatesSelector { get; }

        public IDelegateCommandProxy PrintExport { get; }

        public IDelegateCommandProxy CleanReport { get; }

        public IDelegateCommandProxy Export { get; }

        /// <summary>
        /// Invalidates CanExecute on all commands.
        /// </summary>
        public void Invalidate()
        {
            this.commands.ForEach(item => item.InvalidateCanExecute());
        }

        #endregion ICommandsManager implementation
    }
}
