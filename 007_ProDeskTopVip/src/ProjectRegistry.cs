using System;
using System.Collections.Generic;
using System.Linq;
using Pro.ProjectInterfaces;

namespace Pro.DeskTopVip
{
    /// <summary>
    /// The modules (projects) of the shell, in the order of the main window's navigation buttons
    /// (health check, platform modules, bidding, report centres, search tools, malicious-click
    /// prevention, account manager): one entry per module's ProjectMain, each made by the program
    /// itself.
    /// </summary>
    public static class ProjectRegistry
    {
        private sealed class Entry
        {
            public Type Type;
            public Func<InterfaceMain> Create;
        }

        private static Entry Of<T>() where T : InterfaceMain, new()
        {
            return new Entry { Type = typeof(T), Create = () => new T() };
        }

        private static readonly Entry[] Entries =
        {
            Of<Pro.GallaLor.ProjectMain>(),
            Of<Pro.ProBiddingAd.Shenma.ProjectMain>(),
            Of<Pro.ProReportCenter.ProjectMain>(),
            Of<Pro.ProIdeaSearch.ProjectMain>(),
            Of<Pro.ProPreventMaliciousClick.ProjectMain>(),
            Of<ProjectMainAccount>(),
        };

        /// <summary>
        /// The ProjectMain class of each module.
        /// </summary>
        public static IList<Type> ProjectTypes
        {
            get { return Entries.Select(e => e.Type).ToList(); }
        }

        /// <summary>
        /// A new instance of every module.
        /// </summary>
        public static List<InterfaceMain> CreateProjects()
        {
            return Entries.Select(e => e.Create()).ToList();
        }
    }
}
