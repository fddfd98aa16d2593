/*
 * Holds one version record as eight string properties, each a plain get and set over its own
 * private field, with no checks or logic linking them.
 */
using System;
using System.Xml.Serialization;

namespace Pro.DeskTop.Update
{
    /// <summary>
    /// Serializers that honour this attribute work on fields, so they pick up the eight private
    /// fields below.
    /// </summary>
    [Serializable]
    public class VersionConfig
    {
        /// <summary>
        /// Each field starts as an empty string, so a property that is never set reads back as ""
        /// rather than null, though a setter can still store null.
        /// </summary>
        private string _versionCode = string.Empty;
        private string _versionDate = string.Empty;
        private string _versionType = string.Empty;
        private string _versionMessage = string.Empty;
        private string _url = string.Empty;
        private string _urlPath = string.Empty;
        private string _urlsub = string.Empty;
        private string _versionLabel = string.Empty;

        public string VersionCode { get => _versionCode; set => _versionCode = value; }
        public string VersionDate { get => _versionDate; set => _versionDate = value; }
        public string VersionType { get => _versionType; set => _versionType = value; }
        public string VersionMessage { get => _versionMessage; set => _versionMessage = value; }
        public string url { get => _url; set => _url = value; }
        public string UrlPath { get => _urlPath; set => _urlPath = value; }
        public string urlsub { get => _urlsub; set => _urlsub = value; }
        public string VersionLabel { get => _versionLabel; set => _versionLabel = value; }
    }
}
