using Newtonsoft.Json;
using Sage.Data.Exchange;
using Sage.Data.Exchange.Model;
using System;

namespace MelroLor
{
    /// <summary>
    /// Lets the host find this provider for AppAdapter, so config reads and writes go through JSON
    /// here.
    /// </summary>
    [JsonConfiguresAdapter(typeof(AppAdapter))]
    public class JsonConfigurationProvider : IJsonAdapterConfigurationProvider
    {
        public string GetConfig(IAdapter adapter)
        {
            AppAdapter appAdapter = (AppAdapter)adapter;

            return JsonSerializerHelper.Serialize(appAdapter.GetConfig());
        }

        /// <summary>
        /// Rejects the save when the incoming config was read before someone else saved, comparing
        /// LastModified stamps.
        /// </summary>
        public void SetConfig(IAdapter adapter, string configJson)
        {
            AppAdapter appAdapter = (AppAdapter)adapter;

            var newConfig = JsonSerializerHelper.Deserialize<Config>(configJson);
            ThrowIfModifiedElsewhere(appAdapter, newConfig);
            appAdapter.SaveConfig(newConfig);
        }

        //Ensures that no one else in this instance has modified the config.  Not an multi-instance issue.
        //but the current assumption is that only a single instance of pro connect will 
        //ever be running
        private void ThrowIfModifiedElsewhere(AppAdapter appAdapter, Config newConfig)
        {
            var currentConfig = appAdapter.GetConfig();
            if (currentConfig != null && newConfig != null)
            {
                // If either stamp is null the check is skipped and the save goes ahead, so configs
                // without a stamp always overwrite.
                if ((currentConfig.LastModified != null) &&
                    (newConfig.LastModified != null))
                {
                    if (currentConfig.LastModified != newConfig.LastModified)
                    {
                        throw new InvalidOperationException("Properties.Resources.ConfigModifiedSinceRead");
                    }
                }
            }
        }
    }
}
