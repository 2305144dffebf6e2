/*
 * Wraps the static EngineLauncher so that callers only name a dataset and the adapter names are
 * supplied for them. The constructor fixes the app adapter, connectivity adapter and data source
 * names, using built-in defaults where none are given, and they cannot change afterwards. Sync,
 * backup and linking calls pass both adapter names. Config, state and file-queue calls pass only
 * the adapter they concern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelroLor.Worker;
using Sage.Data.Exchange.Engine;
using Sage.Data.Exchange.Model;

namespace MelroLor.Launcher
{
	public class Launcher
	{
		/// <summary>
		/// Fallbacks used by the constructor whenever the matching argument is null or empty.
		/// </summary>
		private const string _defaultAppAdapter = "MelroLor.AppAdapter.V24";
		private const string _defaultConnectivityAdapter = "Sage.Data.Exchange.GraphExcelAPI";
		private const string _defaultDataSourceName = "SageLine50v24";

		public string AppAdapter { get; private set; }

		public string ConnectivityAdapter { get; private set; }

		public string DataSourceName { get; private set; }

		/// <summary>
		/// Chains with null so that every name takes its default.
		/// </summary>
		public Launcher()
			: this(null)
		{
		}

		public Launcher(string appAdapter, string connectivityAdapter = null, string dataSourceName = null)
		{
			// Example: new Launcher("X", "") gives AppAdapter "X", and because an empty string
			// counts as missing, ConnectivityAdapter becomes "Sage.Data.Exchange.GraphExcelAPI".
			AppAdapter = string.IsNullOrEmpty(appAdapter) ? _defaultAppAdapter : appAdapter;
			ConnectivityAdapter = string.IsNullOrEmpty(connectivityAdapter) ? _defaultConnectivityAdapter : connectivityAdapter;
			DataSourceName = string.IsNullOrEmpty(dataSourceName) ? _defaultDataSourceName : dataSourceName;
		}

		public void Initialise()
		{
			EngineLauncher.Initialise();
		}

		public void SetAppAdapterConfig(Config config)
		{
			EngineLauncher.SetAppAdapterConfig(AppAdapter, config);
		}

		public Config GetAppAdapterConfig()
		{
			return EngineLauncher.GetAppAdapterConfig<Config>(AppAdapter);
		}

		/// <summary>
		/// Connectivity settings use the Graph entities Config type rather than the app adapter's
		/// Config.
		/// </summary>
		public void SetConnectivityAdapterConfig(Core.Microsoft.Graph.Entities.Config config)
		{
			EngineLauncher.SetConnectivityAdapterConfig(ConnectivityAdapter, config);
		}

		public Core.Microsoft.Graph.Entities.Config GetConnectivityAdapterConfig()
		{
			return EngineLauncher.GetConnectivityAdapterConfig<Core.Microsoft.Graph.Entities.Config>(ConnectivityAdapter);
		}

		public void ResetSync(string datasetId)
		{
			EngineLauncher.ResetDataSync(AppAdapter, ConnectivityAdapter, datasetId);
		}

		public void RunSync(string datasetId)
		{
			EngineLauncher.RunDataSync(AppAdapter, ConnectivityAdapter, datasetId);
		}

		public IList<BackupStatus> ListBackup(string datasetId)
		{
			return EngineLauncher.ListBackup(AppAdapter, ConnectivityAdapter, datasetId);
		}

		public void RunBackup(string datasetId)
		{
			EngineLauncher.RunBackup(AppAdapter, ConnectivityAdapter, datasetId);
		}

		public string GetBackup(string datasetId, DateTime backupDate)
		{
			return EngineLauncher.GetBackup(AppAdapter, ConnectivityAdapter, datasetId, backupDate);
		}

		public PersistentScheduledTaskState GetJobStatusState(string datasetId, AdapterJobType jobType)
		{
			// LastOrDefault takes the final matching entry in the list, so earlier statuses for
			// the same job type and dataset are ignored; when nothing matches, the method returns
			// null.
			var status = EngineLauncher.GetState(AppAdapter, datasetId)
				.JobStatuses.LastOrDefault(x => x.JobType == jobType && x.Dataset == datasetId);
			if (status == null)
			{
				return null;
			}
			return status.JobState;
		}

		public void LinkDataset(string datasetId)
		{
			EngineLauncher.LinkDataset(AppAdapter, ConnectivityAdapter, datasetId);
		}

		public void AddFilesToQueue(string datasetId, IEnumerable<FileUploadItem> fileUploadItems)
		{
			// Only the app adapter is named here, so the connectivity adapter plays no part in
			// queuing files.
			EngineLauncher.SetFileItems(AppAdapter, datasetId, fileUploadItems, null);
		}
	}
}
