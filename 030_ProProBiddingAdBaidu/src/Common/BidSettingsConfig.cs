/*
 * Reads the local sleep times for three bidding speeds, plus a flag for custom sleep, from an XML
 * file in the application base directory. Each property reads its value the first time it is used
 * and keeps it in a nullable static field for the rest of the process. GetIsCustomLocalSleep and
 * GetLocalSleep each load the file and read one child of /Settings. A missing node or text that
 * does not parse falls back to a default, while a missing or malformed file makes Load throw out
 * of the property getter.
 */
using Pro.Common;
using System;
using System.IO;
using System.Xml;

namespace Pro.ProBiddingAd.Baidu.Common
{
    public class BidSettingsConfig
    {
        /// <summary>
        /// 设置文件路径
        /// </summary>
        private static string SettingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pro.ProBiddingAd.Baidu.Settings.xml");
        /// <summary>
        /// null means the value has not been read yet.
        /// </summary>
        private static bool? _iscustomlocalsleep = null;
        /// <summary>
        /// 是否客户自定义调价时间
        /// </summary>
        public static bool IsCustomLocalSleep
        {
            get
            {
                // After the first read the value is cached, so later edits to the file have no
                // effect within this process.
                if (_iscustomlocalsleep == null)
                    _iscustomlocalsleep = GetIsCustomLocalSleep();
                return _iscustomlocalsleep.Value;
            }
        }
        private static bool GetIsCustomLocalSleep()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(SettingsPath);
            XmlNode temNode = xmldoc.SelectSingleNode("/Settings/IsCustomLocalSleep");
            bool _is;
            // A missing node or text that bool.TryParse rejects gives false.
            if (temNode != null && bool.TryParse(temNode.InnerText, out _is))
            {
                return _is;
            }
            return false;
        }

        private static int? _economylocalsleep = null;
        /// <summary>
        /// 经济本地调价时间
        /// </summary>
        public static int EconomyLocalSleep
        {
            get
            {
                // Same lazy caching as IsCustomLocalSleep; each property loads the file separately
                // on its first use.
                if (_economylocalsleep == null)
                    _economylocalsleep = GetLocalSleep(ENodeName.EconomyLocalSleep);
                return _economylocalsleep.Value;
            }
        }

        private static int? _avglocalsleep = null;
        /// <summary>
        /// 平衡本地调价时间
        /// </summary>
        public static int AvgLocalSleep
        {
            get
            {
                if (_avglocalsleep == null)
                    _avglocalsleep = GetLocalSleep(ENodeName.AvgLocalSleep);
                return _avglocalsleep.Value;
            }
        }

        private static int? _fastlocalsleep = null;
        /// <summary>
        /// 极速本地调价时间
        /// </summary>
        public static int FastLocalSleep
        {
            get
            {
                if (_fastlocalsleep == null)
                    _fastlocalsleep = GetLocalSleep(ENodeName.FastLocalSleep);
                return _fastlocalsleep.Value;
            }
        }
        /// <summary>
        /// 节点类型
        /// </summary>
        private enum ENodeName
        {
            /// <summary>
            /// 经济出价
            /// </summary>
            EconomyLocalSleep,
            /// <summary>
            /// 平衡出价出价
            /// </summary>
            AvgLocalSleep,
            /// <summary>
            /// 极速出价
            /// </summary>
            FastLocalSleep
        }

        private static int GetLocalSleep(ENodeName nodeName)
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(SettingsPath);
            // The enum member name is the element name, so AvgLocalSleep reads
            // /Settings/AvgLocalSleep.
            XmlNode temNode = xmldoc.SelectSingleNode("/Settings/" + nodeName.ToString());
            int _iLocalSleep;
            if (temNode != null && int.TryParse(temNode.InnerText, out _iLocalSleep))
            {
                return _iLocalSleep;
            }
            else
            {
                // When the node is missing or not an integer, AvgLocalSleep defaults to 25, and
                // EconomyLocalSleep and FastLocalSleep keep 5.
                int _defaultTime = 5;
                switch (nodeName)
                {
                    case ENodeName.EconomyLocalSleep:
                        break;
                    case ENodeName.AvgLocalSleep:
                        _defaultTime = 25;
                        break;
                    case ENodeName.FastLocalSleep:
                        break;
                    default:
                        break;
                }
                return _defaultTime;
            }
        }
    }
}
