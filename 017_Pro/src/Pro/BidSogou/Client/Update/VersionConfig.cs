/*
 * Carries an update's version and download details as string properties, with no logic of its own.
 */
using System;

namespace Pro.BidSogou.Client.Update
{
    /// <summary>
    /// Marks the type for runtime serialization, which stores the values behind these
    /// auto-properties.
    /// </summary>
    [System.Serializable]
    public class VersionConfig
    {
        public string VersionCode { set; get; }

        public string VersionDescription { set; get; }

        public string VersionType { set; get; }

        public string VersionMessage { set; get; }

        public string DownloadUrl { set; get; }

        public string PrimaryUrl { set; get; }

        public string urlsub { set; get; }

        public string VersionLevel { set; get; }
    }
}
