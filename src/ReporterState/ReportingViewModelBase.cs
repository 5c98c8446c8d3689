using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API;
using MeldaZa.CoreAssets.GUI.Reporter.Core.Data;

namespace ReporterState
{
    /// <summary>
    /// This class is used to encapsulate the global state and configuration for applications hosted using the ReporterApplication framework.
    /// </summary>
    /// <seealso cref="T:MeldaZa.CoreAssets.GUI.DesktopControls.Data.NotifyPropertyChangedObjectBase" />
    public class ReportingViewModelBase : NotifyPropertyChangedObjectBase, IReportingState
    {
        private bool _isDirty;
        private bool _isCurrentlyReadingData;
        private bool _isCurrentlyGeneratingReport;
        private bool _shouldShowRegenerateButton;
        private bool _showPleaseWaitProgramIsSolving;
        private bool _showNoPreviewAvailabeMessage;
        private string _additionalBusyIndicatorMessage;
        private readonly ReportOptions _options;
        private readonly IReporterCommands _commands;
        /// <summary>
        /// This set is made once and only changed through the Add, Remove and Clear methods below,
        /// which keep the button state in step with it.
        /// </summary>
        private readonly ReadOnlyHashSet<ReportFileFormat> _canceledFormats = new ReadOnlyHashSet<ReportFileFormat>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ReporterState.ReportingViewModelBase"/> class.
        /// </summary>
        /// <param name="commands"></param>
        public ReportingViewModelBase(IReporterCommands commands)
        {
            _commands = commands;
            _options = new ReportOptions();
            // Subscribing here lets changes to the options, which live as long as this object,
            // keep the button state current.
            _options.PropertyChanged += Options_PropertyChanged;
        }

        /// <summary>
        /// This property is used to encapsulate all configurable state and behavior applicable to reporter document generation and options.
        /// </summary>
        /// <value>
        /// The options.
        /// </value>
        public ReportOptions Options
        {
            get { return _options; }
        }

        /// <summary>
        /// This property is used to encapsulate all actions appropriate to be taken in response to user generated events within the host application.
        /// </summary>
        /// <value>
        /// The commands.
        /// </value>
        public IReporterCommands Commands
        {
            get { return _commands; }
        }

        /// <summary>
        /// This property indicates whether or not the workspace is dirty, i.e. the most recently generated preview document of the selected type does not reflect the current state of the workspace.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this workspace is dirty; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirty
        {
            get { return _isDirty; }
            set
            {
                if (_isDirty != value)
                {
                    _isDirty = value;
                    // The button state is scheduled before the change notification is raised, but
                    // because it runs later on the application thread, listeners to IsDirty still
                    // see the old button value.
                    ScheduleRegenerateButtonUpdate();
                    RaisePropertyChanged(nameof(IsDirty));
                }
            }
        }

        /// <summary>
        /// This property indicates whether the system is currently reading data.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the system is currently reading data; otherwise, <c>false</c>.
        /// </value>
        public bool IsCurrentlyReadingData
        {
            get { return _isCurrentlyReadingData; }
            set
            {
                if (_isCurrentlyReadingData != value)
                {
                    _isCurrentlyReadingData = value;
                    ScheduleRegenerateButtonUpdate();
                    RaisePropertyChanged(nameof(IsCurrentlyReadingData));
                }
            }
        }

        /// <summary>
        /// This property indicates whether the system is actively and currently generating a report.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the system is actively and currently generating a report; otherwise, <c>false</c>.
        /// </value>
        public bool IsCurrentlyGeneratingReport
        {
            get { return _isCurrentlyGeneratingReport; }
            set
            {
                if (_isCurrentlyGeneratingReport != value)
                {
                    _isCurrentlyGeneratingReport = value;
                    ScheduleRegenerateButtonUpdate();
                    RaisePropertyChanged(nameof(IsCurrentlyGeneratingReport));
                }
            }
        }

        /// <summary>
        /// This property indicates whether the button to regenerate the currently selected document file format should be shown.
        /// </summary>
        /// <value>
        ///   <c>true</c> if the regenerate button should be shown; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldShowRegenerateButton
        {
            get { return _shouldShowRegenerateButton; }
            // Only UpdateShouldShowRegenerateButton sets this value; outside code changes it
            // indirectly through the inputs it depends on.
            private set
            {
                if (_shouldShowRegenerateButton != value)
                {
                    _shouldShowRegenerateButton = value;
                    RaisePropertyChanged(nameof(ShouldShowRegenerateButton));
                }
            }
        }

        /// <summary>
        /// This property indicates whether a message should be displayed with a busy indicator encouraging the user to be patient while he program is solving.
        /// </summary>
        /// <value>
        ///   <c>true</c> if a message should be displayed with a busy indicator encouraging the user to be patient while he program is solving; otherwise, <c>false</c>.
        /// </value>
        public bool ShowPleaseWaitProgramIsSolving
        {
            get { return _showPleaseWaitProgramIsSolving; }
            set
            {
                if (_showPleaseWaitProgramIsSolving != value)
                {
                    _showPleaseWaitProgramIsSolving = value;
                    ScheduleRegenerateButtonUpdate();
                    RaisePropertyChanged(nameof(ShowPleaseWaitProgramIsSolving));
                }
            }
        }

        /// <summary>
        /// This property indicates whether should be displayed to the user indicating that no document is currently available for preview.
        /// </summary>
        /// <value>
        ///   <c>true</c> if a message should be displayed to the user indicating that no document is currently available for preview; otherwise, <c>false</c>.
        /// </value>
        public bool ShowNoPreviewAvailableMessage
        {
            // Unlike the solving flag, this message doesn't feed into the regenerate button, so it
            // doesn't schedule an update.
            get { return _showNoPreviewAvailabeMessage; }
            set
            {
                if (_showNoPreviewAvailabeMessage != value)
                {
                    _showNoPreviewAvailabeMessage = value;
                    RaisePropertyChanged(nameof(ShowNoPreviewAvailableMessage));
                }
            }
        }
        /// <summary>
        /// This property indicates precisely which <see cref="!:MeldaZa.CoreAssets.GUI.Reporter.Core.Data.ReportFileFormat"/> has been canceled in order to help gracefully manage output supported by only a subset of the available document generating engines.
        /// </summary>
        public IReadOnlyHashSet<ReportFileFormat> CanceledFormats
        {
            get { return _canceledFormats; }
        }
        /// <summary>
        /// This property is used to display additional information on the "busy" notification.
        /// </summary>
        public string AdditionalBusyIndicatorMessage
        {
            get { return _additionalBusyIndicatorMessage; }
            set
            {
                if (_additionalBusyIndicatorMessage != value)
                {
                    _additionalBusyIndicatorMessage = value;
                    RaisePropertyChanged(nameof(AdditionalBusyIndicatorMessage));
                }
            }
        }
        /// <summary>
        /// A convenience method that adds a <see cref="T:MeldaZa.CoreAssets.GUI.Reporter.Core.Data.ReportFileFormat"/> to this context's canceled formats list.
        /// </summary>
        /// <param name="format">The format.</param>
        public void AddCanceledFormat(ReportFileFormat format)
        {
            _canceledFormats.Add(format);
            // Cancelling either of these formats also marks Word and Pdf as cancelled, so the
            // document formats are treated as cancelled together. The set ignores duplicates, so
            // adding Pdf twice does no harm.
            if (format == ReportFileFormat.OpenXmlWord || format == ReportFileFormat.Pdf)
            {
                _canceledFormats.Add(ReportFileFormat.Word);
                _canceledFormats.Add(ReportFileFormat.Pdf);
            }
            // The button depends on the cancelled set, so any change to the set has to schedule a
            // fresh evaluation.
            ScheduleRegenerateButtonUpdate();
        }

        /// <summary>
        /// A convenience method that clears all currently registered canceled <see cref="T:MeldaZa.CoreAssets.GUI.Reporter.Core.Data.ReportFileFormat"/> from this context.
        /// </summary>
        public void ClearCanceledFormats()
        {
            _canceledFormats.Clear();
            ScheduleRegenerateButtonUpdate();
        }

        /// <summary>
        /// A convenience method that removes a <see cref="T:MeldaZa.CoreAssets.GUI.Reporter.Core.Data.ReportFileFormat"/> from this context's canceled formats list.
        /// </summary>
        /// <param name="format">The format.</param>
        public void RemoveCanceledFormat(ReportFileFormat format)
        {
            _canceledFormats.Remove(format);
            // Removal follows the same grouping as adding: clearing either of these formats also
            // clears Word and Pdf, so one isn't left cancelled while its partner is not.
            if (format == ReportFileFormat.OpenXmlWord || format == ReportFileFormat.Pdf)
            {
                _canceledFormats.Remove(ReportFileFormat.Word);
                _canceledFormats.Remove(ReportFileFormat.Pdf);
            }
            ScheduleRegenerateButtonUpdate();
        }

        /// <summary>
        /// Handles the PropertyChanged event of the Options control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void Options_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any option change, including a change of the selected file format, can change
            // whether the button should show.
            ScheduleRegenerateButtonUpdate();
        }

        private void ScheduleRegenerateButtonUpdate()
        {
            // Every state change queues a recomputation on the application thread instead of
            // computing it now, so the property change for ShouldShowRegenerateButton is raised
            // where bound controls expect it. Several changes in a row each queue their own pass,
            // and each pass reads whatever state holds when it runs.
            LayoutHelper.BeginInvokeOnApplicationThread(UpdateShouldShowRegenerateButton);
        }

        private void UpdateShouldShowRegenerateButton()
        {
            var reportFileFormat = Options.SelectedFileFormat;
            // The button shows only when the selected format is out of date, either because the
            // workspace is dirty or because that format was cancelled, and only for report or
            // spreadsheet formats, and only while nothing is reading, generating or solving. For
            // example, a dirty workspace with a report format selected still hides the button
            // while data is being read.
            ShouldShowRegenerateButton = (IsDirty || CanceledFormats.Contains(reportFileFormat))
                && (reportFileFormat.IsReport() || reportFileFormat.IsSpreadSheet())
                && !IsCurrentlyReadingData
                && !IsCurrentlyGeneratingReport
                && !ShowPleaseWaitProgramIsSolving;
        }
    }
}
