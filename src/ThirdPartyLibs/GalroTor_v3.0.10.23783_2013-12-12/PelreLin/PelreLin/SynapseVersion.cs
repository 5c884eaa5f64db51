using System;
using System.Collections.ObjectModel;

namespace PelreLin {
	/// <summary>
	/// Provides all the information about the defined SynapseCables for a version
	/// </summary>
	public class SynapseVersion {

		#region Fields(Private)

		private string versionField;
		private int maxBufferSize;
		private Collection<SynapseCable> _SynapseCables = new Collection<SynapseCable>();

		#endregion

		/// <summary>
		/// With Version, Cable &amp; Buffer Params
		/// </summary>
		internal SynapseVersion(string version, Collection<SynapseCable> sc
			, int maxBufferSize)
		{
			this.versionField = version;
			// The caller's collection is stored as given, not copied, so changes made through
			// SynapseCables and by the caller are seen by both; a null argument makes
			// SynapseCables return null.
			this._SynapseCables = sc;
			this.maxBufferSize = maxBufferSize;
		}

		#region Properties

		

		/// <summary>
		/// Gets the Version String
		/// </summary>
		public string Version {
			get {
				return versionField;
			}
		}


		/// <summary>
		/// Gets the Maximum Buffer Size
		/// </summary>
		public int MaxBufferSize {
			get {
				return maxBufferSize;
			}
		}


		/// <summary>
		/// Gets all the configured <see cref="SynapseCable"/> Objects 
		/// </summary>
		public Collection<SynapseCable> SynapseCables {
			get {
				return _SynapseCables;
			}
		}

		#endregion

	}
}
