using System;
using System.Windows;
using System.Windows.Input;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.Core;
using Telerik.Windows.Controls;

namespace MeldaZa.Products.Mats.Views
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml: ribbon, status bar, the editor's left panel and the
	/// docking area of the viewports.
	/// </summary>
	public sealed partial class MainWindow : BaseWindow, IMainWindow
	{
		public MainWindow()
		{
			this.InitializeComponent();
			this.Drop += (s, e) => this.DropOccured?.Invoke(this, e);
		}

		/// <summary>
		/// Files dropped on the window.
		/// </summary>
		public event EventHandler<DragEventArgs> DropOccured;

		public RadDocking Docking => this.MainDocking;

		public void RegisterGlobalCommand(CommandBinding binding)
		{
			this.CommandBindings.Add(binding);
		}

		/// <summary>
		/// The left column takes its content's width when it has content and none otherwise.
		/// </summary>
		public void UpdateLeftColumn(bool contentVisible)
		{
			this.LeftPanel.Visibility = contentVisible ? Visibility.Visible : Visibility.Collapsed;
			this.LeftColumn.Width = contentVisible ? GridLength.Auto : new GridLength(0);
		}

		public void StartInitAnimation()
		{
			this.InitAnimation.Visibility = Visibility.Visible;
		}

		public void StopInitAnimation()
		{
			this.InitAnimation.Visibility = Visibility.Collapsed;
		}
	}
}
