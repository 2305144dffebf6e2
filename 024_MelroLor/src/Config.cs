/*
 * Settings model serialised to JSON: data sources, refresh and backup schedules, and a
 * LastModified stamp that the configuration provider compares before saving.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace MelroLor
{
    public class Config
    {
        public Config()
        {
            // Only this interval has a default; BackupInterval stays zero unless set.
            this.DataRefreshInterval = TimeSpan.FromMinutes(5);
        }

        [JsonProperty("dataSources")]
        public DataSource[] DataSources { get; set; }

        [JsonProperty("dataRefreshInterval")]
        public TimeSpan DataRefreshInterval { get; set; }

        [JsonProperty("dataRefreshStart")]
        public DateTime? DataRefreshStart { get; set; }

        [JsonProperty("backupInterval")]
        public TimeSpan BackupInterval { get; set; }

        [JsonProperty("backupStart")]
        public DateTime? BackupStart { get; set; }

        [JsonProperty("lastModified")]
        public DateTime? LastModified { get; set; }
    }
}
