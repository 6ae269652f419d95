/*
 * Keeps one process-wide cache of target-web data fetched through the configuration service.
 * Instance builds the object on first use. AllAvailableTargetWeb fetches the unfiltered list once
 * and keeps it. Synchronize refreshes the user's list when UserSettings reports online; offline it
 * keeps the previous list or starts an empty one. Either way it then raises DataChanged.
 */
namespace Talrevan.Business
{
	using System;
	using System.Drawing.Printing;
	using System.Windows.Forms;
	using Talrevan.Utils;
	using Talrevan.Business.Security;
	using Talrevan.Business.Application.Entities;

	/// <summary>
	/// Summary description for TargetWebDataCacher.
	/// </summary>
	[Serializable]
	public class TargetWebDataCacher
	{
		#region fields
		private static TargetWebDataCacher m_Instance;
		private TargetWebData targetWebData;
		private TargetWebData allAvailableTargetWeb;
		#endregion

		#region Contractor
		protected TargetWebDataCacher()
		{
		}

		#endregion

		#region properties
		public static TargetWebDataCacher Instance
		{
			get 
			{
				if(m_Instance == null)
					m_Instance = Deserialize();
				if(m_Instance == null)
					m_Instance = new TargetWebDataCacher();
				return m_Instance;	
			}
		}

		/// <summary>
		/// Null until Synchronize has run at least once.
		/// </summary>
		public TargetWebData TargetWebData
		{
			get { return targetWebData; }
		}

		public TargetWebData AllAvailableTargetWeb
		{
			get 
			{
				if(allAvailableTargetWeb == null)
                    allAvailableTargetWeb = ServiceInterfaces.Configuration.GetAllAvailableTargetWeb(string.Empty, string.Empty);
				return allAvailableTargetWeb; 
			}
		}

		#endregion

		#region public method
		public void Synchronize()
		{
			// Offline, an existing list is left as it is, and a fresh empty TargetWebData is
			// created only when nothing was loaded before.
			if (UserSettings.Instance.IsOnline)
                targetWebData = ServiceInterfaces.Configuration.GetAvailableTargetWebByUserId();
			else
				if(targetWebData == null)
                    targetWebData = new TargetWebData();

			OnDataChanged(EventArgs.Empty);
		}

		protected static TargetWebDataCacher Deserialize()
		{
			return null;
		}

		public void Serialize()
		{
		}

		#endregion event interface
		/// <summary>
		/// Raised at the end of every Synchronize call, whether or not the data differs.
		/// </summary>
		public event EventHandler DataChanged;

		protected void OnDataChanged(EventArgs e)
		{
			if(DataChanged != null)
			{
				DataChanged(this, e);
			}
		}
	}
}
