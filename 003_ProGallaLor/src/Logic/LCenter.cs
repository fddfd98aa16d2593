/*
 * Static access point to the logic objects used for downloaded data. The plain logic properties
 * create a new object on every read, so callers never share state through them, and a value
 * assigned through a setter is replaced at the next read. BothDown instead caches one
 * BAccountReportBothDown per account ID. The account is chosen from the setting item that is
 * current when the property is read, and a single lock guards the shared dictionary.
 */
using System.Collections.Generic;
using Pro.ProjectInterfaces;
using Pro.GallaLor.Bll;
using Pro.Common;
using Pro.GallaLor.Model;

namespace Pro.GallaLor.Logic
{
    /// <summary>
    /// 下载的数据操作
    /// </summary>
    public class LCenter
    {
        private static DataLogic _DataLogic;

        public static DataLogic DataLogic
        {
            // Each read overwrites the field with a new DataLogic. The properties below behave the
            // same way.
            get { _DataLogic = new DataLogic(); return LCenter._DataLogic; }
            set { LCenter._DataLogic = value; }
        }

        private static AccountLogic _AccountLogic;

        public static AccountLogic AccountLogic
        {
            get { LCenter._AccountLogic = new AccountLogic(); return LCenter._AccountLogic; }
            set { LCenter._AccountLogic = value; }
        }


        private static PlanLogic _PlanLogic;

        public static PlanLogic PlanLogic
        {
            get { LCenter._PlanLogic = new PlanLogic(); return LCenter._PlanLogic; }
            set { LCenter._PlanLogic = value; }
        }

        private static GroupLogic _GroupLogic;

        public static GroupLogic GroupLogic
        {
            get { _GroupLogic = new GroupLogic(); return _GroupLogic; }
            set { _GroupLogic = value; }
        }


        private static KeywordLogic _KeywordLogic;

        public static KeywordLogic KeywordLogic
        {
            get { _KeywordLogic = new KeywordLogic(); return _KeywordLogic; }
            set { _KeywordLogic = value; }
        }


        private static IdeaLogic _IdeaLogic;

        public static IdeaLogic IdeaLogic
        {
            get { _IdeaLogic = new IdeaLogic(); return _IdeaLogic; }
            set { _IdeaLogic = value; }
        }

        private static BAccountReportBothDown _bothDown = null;
        /// <summary>
        /// Holds one report object per account ID for the life of the process. Entries are added
        /// but never removed.
        /// </summary>
        private static Dictionary<string, BAccountReportBothDown> _Collection = new Dictionary<string, BAccountReportBothDown>();
        private static object lockobject = new object();

        public static BAccountReportBothDown BothDown
        {
            get
            {
                // The current setting item is read before the lock is taken, so the account used
                // is the one current at the start of this read.
                ISettingItem si = Common.MyClass.GetCurrentItem();
                lock (lockobject)
                {
                    if (!_Collection.ContainsKey(si.AccountID))
                    {
                        // The first read for an account builds its object from that setting item.
                        // Later reads for the same account return the stored object unchanged.
                        _Collection.Add(si.AccountID, new BAccountReportBothDown(si));
                    }
                    _bothDown = _Collection[si.AccountID];
                    return _bothDown; 
                }
            }
            set 
            {
                lock (lockobject)
                {
                    _bothDown = value;
                    // An account that is already present keeps its stored object, so later reads
                    // return that object rather than the value just assigned.
                    if (!_Collection.ContainsKey(value.SettingItem.AccountID))
                    {
                        _Collection.Add(value.SettingItem.AccountID, value);
                    }
                }
            }
        }

    }
}
