using AlraLio.Utility.AUI;

namespace ATSIICore
{
	/// <summary>
	/// Fixed values: the status is always Licensed and RemainingDays is always empty. The setters
	/// and Register have no effect. Only AppLevel holds state.
	/// </summary>
	public class BelreroAUIInfo : IAUIInfo
	{
		private int m_iAppLevel;

		public BelreroAUIInfo(int iAppLevel)
		{
			m_iAppLevel = iAppLevel;
		}

		#region IAUIInfo Members

		public ELicenseStatus LicenseStatus
		{
			get
			{
				return ELicenseStatus.Licensed;
			}
			set
			{}
		}

		public string RemainingDays
		{
			get
			{
				return "";
			}
			set{}
		}

		public void Register(string strLicenseKey)
		{
		}

		public int AppLevel
		{
			get
			{
				return m_iAppLevel;
			}
			set
			{
				m_iAppLevel = value;
			}
		}
		#endregion
	}
}
