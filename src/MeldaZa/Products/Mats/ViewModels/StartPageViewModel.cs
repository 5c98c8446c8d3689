/*
 * Backs the start page. It gives the view two lists of resource links and the recent-projects
 * manager, and wires five commands. The handlers open a link in the browser, show the about view,
 * clear the history, or post a load-project request on the message bus. Each command gets its
 * target through the command parameter: a ResourceLink for links, a RecentDocumentListEntry for
 * recent projects. Any other parameter type is ignored. The recent list is initialized only once
 * the view has been initialized, not when the view model is built.
 */
using System;
using JetBrains.Annotations;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.Products.Mats.Resources.Images;
using MeldaZa.Products.Mats.Core.API;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.Products.Mats.Core.Application;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.Core;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.ViewModels.Dto;
using MeldaZa.Products.Mats.Views.API;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.ViewModels
{
	internal sealed class StartPageViewModel : MatsViewModelBase<IStartPageView>, IStartPageViewModel
	{
		public RadObservableCollection<ResourceLink> LeftResourceLinks { get; } = new RadObservableCollection<ResourceLink>();

		public RadObservableCollection<ResourceLink> RightResourceLinks { get; } = new RadObservableCollection<ResourceLink>();

		public IRecentProjectsManager RecentProjectsManager { get; }

		public DelegateCommand OpenFileCommand { get; }

		public DelegateCommand BrowseDirectoryCommand { get; }

		public DelegateCommand ClearHistoryCommand { get; }

		public DelegateCommand OpenResourceLinkCommand { get; }

		public DelegateCommand OpenAboutCommand { get; }

		private readonly IAboutViewModel aboutViewModel;

		public StartPageViewModel([NotNull] Lazy<IStartPageView> view, IViewModelServices services, IRecentProjectsManager recentProjectsManager, IAboutViewModel aboutViewModel)
			: base(view, services)
		{
			// Unlike recentProjectsManager, this value is not null-checked, so a null here only
			// fails when the About command runs.
			this.aboutViewModel = aboutViewModel;

			RecentProjectsManager = recentProjectsManager ?? throw new ArgumentNullException(nameof(recentProjectsManager));

			// The commands must exist before the link lists below are built, because each
			// ResourceLink is given one of these command instances.
			OpenFileCommand = new DelegateCommand(MyExecuteOpenFileCommand);
			BrowseDirectoryCommand = new DelegateCommand(MyExecuteBrowseDirectoryCommand);
			ClearHistoryCommand = new DelegateCommand(MyExecuteClearHistoryCommand);
			OpenResourceLinkCommand = new DelegateCommand(MyExecuteOpenResourceLinkCommand);
			OpenAboutCommand = new DelegateCommand(MyExecuteOpenAboutCommand);

			// The left column holds three links, and only the last one carries an image; captions
			// go through Dots().
			LeftResourceLinks.AddRange(
				new ResourceLink(OpenResourceLinkCommand, "Manual".Dots(), "https://vendor-portal.example/soft/director.asp?software=telveVo&resource=manual"),
				new ResourceLink(OpenResourceLinkCommand, "Design Examples".Dots(), "https://vendor-portal.example/soft/director.asp?software=telveVo&resource=designexamples"),
				new ResourceLink(OpenResourceLinkCommand, "Tutorial Videos".Dots(), "https://vendor-portal.example/soft/director.asp?software=telveVo&resource=tutorialvideos", MatsImages.TutorialVideos_114X80));

			// The last right-hand entry uses OpenAboutCommand and has no URL, so it shows the
			// about view instead of navigating anywhere.
			RightResourceLinks.AddRange(
				new ResourceLink(OpenResourceLinkCommand, "telveVo Info".Dots(), "https://vendor-portal.example/soft/director.asp?software=telveVo&resource=profile"),
				new ResourceLink(OpenResourceLinkCommand, "Submit a Question".Dots(), "https://vendor-portal.example/soft/director.asp?software=telveVo&resource=submitaq"),
				new ResourceLink(OpenResourceLinkCommand, "Check for Updates".Dots(), "https://vendor-portal.example/soft/director.asp?software=telveVo&resource=updates"),
				new ResourceLink(OpenResourceLinkCommand, "Release Notes".Dots(), "https://vendor-portal.example/soft/director.asp?software=telveVo&resource=releasenotes"),
				new ResourceLink(OpenAboutCommand, "About telveVo"));
		}

		protected override void OnViewInitialized(IStartPageView view)
		{
			base.OnViewInitialized(view);

			// The recent list is initialized here, after the base class has handled the view,
			// rather than in the constructor.
			RecentProjectsManager.Initialize();
		}

		private void MyExecuteOpenAboutCommand(object parameter)
		{
			aboutViewModel.Show();
		}

		private void MyExecuteOpenResourceLinkCommand(object parameter)
		{
			// Any exception from opening the browser is reported through the errors handler
			// instead of escaping the command.
			try
			{
				// A null parameter, a parameter of another type, or a link whose Url is blank or
				// whitespace does nothing.
				var link = parameter as ResourceLink;
				if (link != null && !string.IsNullOrWhiteSpace(link.Url))
				{
					Services.FileSystemService.OpenInBrowser(link.Url);
				}
			}
			catch (Exception ex)
			{
				Services.ErrorsHandler.HandleUnexpectedException(Strings.StringCouldNotNavigateToTheResource.Dot(), ex, new OperationSourceInfo(Services.ApplicationInfo.ApplicationName));
			}
		}

		private void MyExecuteClearHistoryCommand(object parameter)
		{
			RecentProjectsManager.Clear();
		}

		private void MyExecuteOpenFileCommand(object parameter)
		{
			if (parameter is RecentDocumentListEntry entry)
			{
				// This handler and the browse handler differ only in the flag passed and in
				// sending the entry's full file path instead of its directory.
				Services.MessageBus.RequestLoadProject(true, entry.FullPath);
			}
		}

		private void MyExecuteBrowseDirectoryCommand(object parameter)
		{
			if (parameter is RecentDocumentListEntry entry)
			{
				Services.MessageBus.RequestLoadProject(false, entry.DirectoryPath);
			}
		}
	}
}
