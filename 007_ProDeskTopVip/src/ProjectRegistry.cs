using System;
using System.Collections.Generic;
using System.Linq;
using Pro.ProjectInterfaces;

namespace Pro.DeskTopVip
{
    /// <summary>
    /// The modules (projects) of the shell: one entry per module's ProjectMain, each made by the
    /// program itself. Each module registers in its own file under Projects/, with its place among
    /// the main window's navigation buttons (health check, platform modules, bidding, report
    /// centres, search tools, malicious-click prevention, account manager).
    /// </summary>
    public static partial class ProjectRegistry
    {
        private sealed class Entry
        {
            public int Order;
            public Type Type;
            public Func<InterfaceMain> Create;
        }

        private static List<Entry> entries;

        private static Entry Of<T>(int order) where T : InterfaceMain, new()
        {
            Entry entry = new Entry { Order = order, Type = typeof(T), Create = () => new T() };
            (entries ?? (entries = new List<Entry>())).Add(entry);
            return entry;
        }

        private static IEnumerable<Entry> Ordered()
        {
            return (entries ?? new List<Entry>()).OrderBy(e => e.Order);
        }

        /// <summary>
        /// The ProjectMain class of each module, in the order of the navigation buttons.
        /// </summary>
        public static IList<Type> ProjectTypes
        {
            get { return Ordered().Select(e => e.Type).ToList(); }
        }

        /// <summary>
        /// A new instance of every module, in the order of the navigation buttons.
        /// </summary>
        public static List<InterfaceMain> CreateProjects()
        {
            return Ordered().Select(e => e.Create()).ToList();
        }
    }
}
