/*
 * Shows a borderless, topmost, centred window holding an image loaded from a pack resource of a
 * given assembly, and closes it on request or on a left click. Show either builds and shows the
 * window at once or queues that work on the application dispatcher. Close sets a closed flag
 * before anything else, so a queued show that runs later does nothing. If the window exists, Close
 * hides and closes it synchronously on the dispatcher. Once closed, the instance cannot be shown
 * again, and errors from showing or closing are passed to the optional logger instead of being
 * thrown.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    /// <summary>
    /// Generic implementation of <see cref="IGenericLoaderWindow"/>. Cannot deal with changing contents.
    /// </summary>
    public sealed class GenericSplashScreen : IGenericLoaderWindow
    {
        #region Fields

        private readonly Assembly resourceAssembly;

        private readonly string resourceName;

        /// <summary>
        /// May be null; LogError then logs nothing.
        /// </summary>
        private readonly ILogger logger;

        /// <summary>
        /// When true, Show builds and shows the window on the calling thread instead of queuing the
        /// work on the dispatcher.
        /// </summary>
        private readonly bool immediate;

        /// <summary>
        /// Set once by Close and never reset; both Show and ShowImpl return early when it is set.
        /// </summary>
        private bool closed;

        /// <summary>
        /// Created lazily by InitWindow at most once, so repeated Show calls reuse the same window.
        /// </summary>
        private Window window;

        #endregion Fields

        #region Constructors

        /// <param name="resourceAssembly">Image resource assembly</param>
        /// <param name="resourceName">Image resource name relative to the assembly</param>
        public GenericSplashScreen(Assembly resourceAssembly, string resourceName, ILogger logger)
            : this(resourceAssembly, resourceName, logger, false)
        {
        }

        public GenericSplashScreen(Assembly resourceAssembly, string resourceName, ILogger logger, bool immediate)
        {
            this.resourceAssembly = resourceAssembly ?? throw new ArgumentNullException(nameof(resourceAssembly));
            this.resourceName = resourceName ?? throw new ArgumentNullException(nameof(resourceName));
            // Unlike the assembly and resource name, the logger is not checked for null.
            this.logger = logger;
            this.immediate = immediate;
        }

        #endregion Constructors

        #region  IGenericLoaderWindow implementation

        /// <summary>
        /// Image does not have meaningful text. Therefore loading content is useless and not supported feature.
        /// </summary>
        public string LoadingContent
        {
            get
            {
                throw new NotSupportedException();
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Displays loading window with specific image content, asynchronously unless created as immediate.
        /// </summary>
        public void Show()
        {
            if (closed)
            {
                return;
            }

            try
            {
                if (immediate)
                {
                    ShowImpl();
                }
                else
                {
                    var dispatcher = Application.Current.Dispatcher;
                    // BeginInvoke returns at once and the window appears when the dispatcher runs
                    // ShowImpl; if there is no current application, the resulting exception is
                    // caught and logged.
                    _ = dispatcher.BeginInvoke(new Action(ShowImpl));
                }
            }
            catch (Exception exception)
            {
                LogError(exception);
            }
        }

        /// <summary>
        /// Closes loading window.
        /// </summary>
        public void Close()
        {
            // The window is read before the flag check so the lambda below works on this snapshot.
            var tempWindow = window;
            if (closed)
            {
                return;
            }
            // The flag is set before dispatching so that a ShowImpl still waiting in the
            // dispatcher queue exits without creating the window.
            closed = true;

            // If Close runs before the queued show has created the window, nothing is closed here,
            // and the queued show sees the closed flag and does not create the window.
            if (tempWindow == null)
            {
                return;
            }

            try
            {
                var dispatcher = Application.Current.Dispatcher;

                // Invoke blocks until the lambda has run; the lambda logs its own failures so the
                // window close cannot throw out of here.
                dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        tempWindow.Visibility = Visibility.Collapsed;
                        tempWindow.Close();
                    }
                    catch (Exception exception)
                    {
                        LogError(exception);
                    }
                })
                );
            }
            catch (Exception exception)
            {
                LogError(exception);
            }
        }

        #endregion

        private void ShowImpl()
        {
            // Close may have run between queuing this call and its execution.
            if (closed)
            {
                return;
            }

            try
            {
                InitWindow();
                window.Show();
            }
            catch (Exception exception)
            {
                LogError(exception);
            }
        }

        private void LogError(Exception exception)
        {
            logger?.Log(LoggingLevel.Error, exception);
        }

        private void InitWindow()
        {
            if (window != null)
            {
                return;
            }

            var path = "pack://application:,,,/{0};component/{1}".FormatText(resourceAssembly.GetName().Name, resourceName);
            var bitmapUri = new Uri(path, UriKind.RelativeOrAbsolute);
            window = new Window
            {
                Topmost = true,
                BorderThickness = new Thickness(0.0),
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ResizeMode = ResizeMode.NoResize,
                IsHitTestVisible = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                Content = ImageFromStream(bitmapUri)
            };
        }

        private Image ImageFromStream(Uri stream)
        {
            var bi = new BitmapImage();
            bi.BeginInit();
            bi.UriSource = stream;
            //To support relatively big images 
            bi.CacheOption = BitmapCacheOption.None;
            bi.EndInit();

            // Minimum and maximum are pinned to the bitmap size, so with SizeToContent the window
            // is exactly as large as the image.
            var image = new Image
            {
                Source = bi,
                Width = bi.Width,
                Height = bi.Height,
                SnapsToDevicePixels = true,
                UseLayoutRounding = true,
                MinWidth = bi.Width,
                MaxWidth = bi.Width,
                MinHeight = bi.Height,
                MaxHeight = bi.Height,
            };

            //subscription here is sufficient because now has no child control
            image.MouseLeftButtonDown += Image_MouseLeftButtonDown;
            return image;
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image image)
            {
                // The handler removes itself so it runs only once; Close ignores any repeated
                // calls through the closed flag.
                image.MouseLeftButtonDown -= Image_MouseLeftButtonDown;
            }
            Close();
        }
    }
}
