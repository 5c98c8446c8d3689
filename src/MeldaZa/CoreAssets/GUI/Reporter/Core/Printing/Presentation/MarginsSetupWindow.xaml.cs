using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Printing.Presentation
{
	public sealed class MarginsSetupWindow : Window, IComponentConnector
	{
		private bool _contentLoaded;

		[EditorBrowsable(EditorBrowsableState.Never)]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			Uri resourceLocator = new Uri("/telveVo;component/printing/presentation/marginssetupwindow.xaml", UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocator);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			this._contentLoaded = true;
		}

		public MarginsSetupWindow()
		{
			this.InitializeComponent();
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				this.Close();
				return;
			}
			base.OnKeyUp(e);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			e.Cancel = true;
			this.Visibility = Visibility.Collapsed;
			base.OnClosing(e);
		}
	}
}
