/*
 * Carries a PMainRole value and four integer counts, with constructor defaults of Stop and 1.
 */
using Pro.Bll;
using Pro.Common;
using Pro.Model;
using Pro.Model.Permissions;

namespace Pro.DeskTop.APIModel
{
    public class APIAccNumModel
    {
        public PMainRole Role { get; set; }
        public int Baidu { get; set; }
        public int QH360 { get; set; }
        public int Sogou { get; set; }
        public int Shenma { get; set; }

        public APIAccNumModel()
        {
            // Without these assignments, each int would start at 0 instead of 1.
            Role = PMainRole.Stop;
            Baidu = 1;
            QH360 = 1;
            Sogou = 1;
            Shenma = 1;
        }
    }
}
