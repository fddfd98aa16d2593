/*
 * Keeps one shared instance of each manager type behind static properties, so callers anywhere in
 * the program reach the same object for account, plan, group, keyword and idea items and for the
 * account-info, physical and selector centers. Each getter builds its instance on first read and
 * returns the stored one after that. Each setter overwrites the stored reference, so later reads
 * see the assigned object, and assigning null makes the next read build a fresh instance. All
 * eight properties follow this same pattern.
 */
using Pro.GallaLor.Control.PhyItems.Manager;

using Pro.GallaLor.Control;
using Pro.GallaLor.Logic;
using Pro.GallaLor.Common;

namespace Pro.GallaLor.Control.Manager
{
    public class MCenter
    {
        private static MAccountItem _MAccountItem = null;
        /// <summary>
        /// The first read creates the instance. After that the same object is returned until a
        /// setter replaces it, so any state inside it is shared by every caller.
        /// </summary>
        public static MAccountItem MAccountItem
        {
            get
            {
                if (_MAccountItem == null)
                {
                    _MAccountItem = new MAccountItem();
                }
                return _MAccountItem;
            }
            set
            {
                _MAccountItem = value;
            }
        }

        private static MPlanItem _MPlanItem = null;
        /// <summary>
        /// The shared MPlanItem keeps its editor, counts and row list between checks. Every caller
        /// that starts a plan check through this property works on that same state, including the
        /// editor last created by GetEditor.
        /// </summary>
        public static MPlanItem MPlanItem
        {
            get
            {
                if (_MPlanItem == null)
                {
                    _MPlanItem = new MPlanItem();
                }
                return _MPlanItem;
            }
            set
            {
                _MPlanItem = value;
            }
        }

        private static MGroupItem _MGroupItem = null;
        public static MGroupItem MGroupItem
        {
            get
            {
                if (_MGroupItem == null)
                {
                    _MGroupItem = new MGroupItem();
                }
                return _MGroupItem;
            }
            set
            {
                _MGroupItem = value;
            }
        }

        private static MKeywordItem _MKeywordItem = null;
        public static MKeywordItem MKeywordItem
        {
            get
            {
                if (_MKeywordItem == null)
                {
                    _MKeywordItem = new MKeywordItem();
                }
                return _MKeywordItem;
            }
            set
            {
                _MKeywordItem = value;
            }
        }

        private static MIdeaItem _MIdeaItem = null;
        public static MIdeaItem MIdeaItem
        {
            get
            {
                if (_MIdeaItem == null)
                {
                    _MIdeaItem = new MIdeaItem();
                }
                return _MIdeaItem;
            }
            set
            {
                _MIdeaItem = value;
            }
        }

        private static MAccountInfo _AccountCenter = null;
        /// <summary>
        /// The property name differs from its type, so code that needs the shared MAccountInfo
        /// instance reaches it through AccountCenter.
        /// </summary>
        public static MAccountInfo AccountCenter
        {
            get
            {
                if (_AccountCenter == null)
                {
                    _AccountCenter = new MAccountInfo();
                }
                return _AccountCenter;
            }
            set
            {
                _AccountCenter = value;
            }

        }

        private static MPhysical _PhysicalCenter = null;
        public static MPhysical PhysicalCenter
        {
            get
            {
                if (_PhysicalCenter == null)
                {
                    _PhysicalCenter = new MPhysical();
                }
                return _PhysicalCenter;
            }
            set
            {
                _PhysicalCenter = value;
            }

        }

        private static MPhysicalSelector _SelectorCenter = null;
        public static MPhysicalSelector SelectorCenter
        {
            get
            {
                if (_SelectorCenter == null)
                {
                    _SelectorCenter = new MPhysicalSelector();
                }
                return _SelectorCenter;
            }
            set
            {
                _SelectorCenter = value;
            }
        }
    }
}
