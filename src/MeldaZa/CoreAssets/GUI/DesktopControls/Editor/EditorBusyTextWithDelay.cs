using System;
using System.Threading;

namespace MeldaZa.CoreAssets.GUI.DesktopControls.Editor
{
    /// <summary>
    /// Shows a busy text on the editor when the work takes longer than the delay; <see cref="Cencel"/>
    /// ends it (the text is not shown at all when the work ends before the delay).
    /// </summary>
    public sealed class EditorBusyTextWithDelay
    {
        private readonly EyeshotEditor editor;
        private readonly string text;
        private readonly object sync = new object();
        private Timer timer;
        private bool shown;

        public EditorBusyTextWithDelay(EyeshotEditor editor, string text, TimeSpan delay)
        {
            this.editor = editor ?? throw new ArgumentNullException(nameof(editor));
            this.text = text;
            timer = new Timer(_ => Show(), null, delay, Timeout.InfiniteTimeSpan);
        }

        /// <summary>
        /// Stops the delay and removes the text when it is shown.
        /// </summary>
        public void Cencel()
        {
            lock (sync)
            {
                timer?.Dispose();
                timer = null;
                if (shown)
                {
                    shown = false;
                    SetBusyText(null);
                }
            }
        }

        private void Show()
        {
            lock (sync)
            {
                if (timer == null)
                {
                    return;
                }

                shown = true;
                SetBusyText(text);
            }
        }

        private void SetBusyText(string value) => editor.Dispatcher.BeginInvoke(new Action(() => editor.BusyText = value));
    }
}
