using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Licensing;
using MeldaZa.CoreAssets.Localizer;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.ViewModels.Reporting
{
	/// <summary>
	/// Provides application data for the reporting UI
	/// </summary>
	public sealed class ApplicationData : NotifyPropertyChangedObjectBase
	{
		private string lockingCode;

		/// <summary>
		/// The licence fields start with these values until they are set.
		/// </summary>
		private string licenseType = "10 seat network license";

		private string licenseExpiration = "Never";

		private string licenseServer = "SP1 (192.168.100.XXX) v.7.2.23";

		private string licensedTo = "MeldaZa";

		private string licenseId = "00000-00000-4-26EE3-24FRD";

		/// <summary>
		/// Create an instance of <see cref="ApplicationData"/> type.
		/// </summary>
		public ApplicationData()
		{
			Copyright = MatsGlobalInfo.Copyright;
			ApplicationVersion = MatsGlobalInfo.LongName;
		}

		/// <summary>
		/// Gets the copyright of the application.
		/// </summary>
		public string Copyright { get; }

		/// <summary>
		/// Gets the version of the application.
		/// </summary>
		public string ApplicationVersion { get; }

		/// <summary>
		/// Gets or sets the licence type specifications.
		/// </summary>
		public string LicenseType
		{
			get { return licenseType; }
			set
			{
				// Assigning an equal string raises neither event.
				if (licenseType != value)
				{
					RaisePropertyChanging(nameof(LicenseType));
					licenseType = value;
					RaisePropertyChanged(nameof(LicenseType));
				}
			}
		}

		/// <summary>
		/// Gets or sets the expiration date of the license.
		/// </summary>
		public string LicenseExpiration
		{
			get { return licenseExpiration; }
			set
			{
				if (licenseExpiration != value)
				{
					RaisePropertyChanging(nameof(LicenseExpiration));
					licenseExpiration = value;
					RaisePropertyChanged(nameof(LicenseExpiration));
				}
			}
		}

		/// <summary>
		/// Gets or sets the license server.
		/// </summary>
		public string LicenseServer
		{
			get { return licenseServer; }
			set
			{
				if (licenseServer != value)
				{
					RaisePropertyChanging(nameof(LicenseServer));
					licenseServer = value;
					RaisePropertyChanged(nameof(LicenseServer));
				}
			}
		}

		/// <summary>
		/// Gets or sets the recepient of the user.
		/// </summary>
		public string LicensedTo
		{
			get { return licensedTo; }
			set
			{
				if (licensedTo != value)
				{
					RaisePropertyChanging(nameof(LicensedTo));
					licensedTo = value;
					RaisePropertyChanged(nameof(LicensedTo));
				}
			}
		}

		/// <summary>
		/// Gets or sets the license ID.
		/// </summary>
		public string LicenseId
		{
			get { return licenseId; }
			set
			{
				if (licenseId != value)
				{
					RaisePropertyChanging(nameof(LicenseId));
					licenseId = value;
					RaisePropertyChanged(nameof(LicenseId));
				}
			}
		}

		/// <summary>
		/// Gets or sets the locking code.
		/// </summary>
		public string LockingCode
		{
			get
			{
				return lockingCode;
			}

			set
			{
				if (lockingCode != value)
				{
					RaisePropertyChanging(nameof(LockingCode));
					lockingCode = value;
					RaisePropertyChanged(nameof(LockingCode));
				}
			}
		}

		/// <summary>
		/// Gets or sets a value whether the license is trial.
		/// </summary>
		public bool IsTrial { get; set; } = false;
	}
}
