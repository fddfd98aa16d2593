/*
 * Defines DBKey, a small key for the SQLite layer, and a set of plain holder classes. The holders
 * carry a changed physical state or changed counts, grouped by an item type. DBKey takes its
 * identity from the text Type or Type_Key: ToString, GetName, Equals and GetHashCode all rest on
 * that text, so Tag never affects equality. The argument classes do not derive from EventArgs and
 * run no logic. Each property only reads or writes its backing field, so counts start at zero,
 * lists and references at null, and each Type at the enum's default until a sender fills them in.
 */
using System;
using System.Collections.Generic;
using Pro.GallaLor.Model;
using Pro.GallaLor.MyEnum;

namespace Pro.Bidding.SQLite
{
    /// <summary>
    /// Key built from Type plus an optional Key suffix; Tag travels with it as extra data outside
    /// that identity.
    /// </summary>
    public class DBKey
    {
        /// <summary>
        /// Optional suffix; when it is null or empty, the key's text is just the Type name.
        /// </summary>
        public string Key
        {
            get;
            set;
        }

        public DBType Type
        {
            get;
            set;
        }

        /// <summary>
        /// 获取唯一标识
        /// </summary>
        /// <returns>唯一标识字符串</returns>
        public string GetName()
        {
            // Null and empty Key both take this branch, so a key with Key = "" prints, hashes and
            // compares equal to one with Key = null; a Type named X gives "X" either way.
            if (string.IsNullOrEmpty(Key))
            {
                return Type.ToString();
            }
            // With Key "7" and a Type named X this returns "X_7", exactly the text ToString
            // builds.
            return Type.ToString() + "_" + Key;
        }

        /// <summary>
        /// The signed-in user's id (0 before sign-in); the databases lie in a folder of that name.
        /// </summary>
        public static long UserNameIndex = 0;

        /// <summary>
        /// Not part of ToString, so two keys that differ only in Tag are equal and hash alike.
        /// </summary>
        public string Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Equals and GetHashCode both go through this text, so changing its format changes what
        /// counts as the same key.
        /// </summary>
        public override string ToString()
        {
            return Type.ToString() + (string.IsNullOrEmpty(Key) ? string.Empty : "_" + Key);
        }

        /// <summary>
        /// Hashing the same string that Equals compares keeps equal keys in one bucket; changing
        /// Type or Key while a key sits in a Dictionary or HashSet changes its hash, and the entry
        /// can no longer be found.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ToString().GetHashCode();
        }

        /// <summary>
        /// A null or non-DBKey argument fails the type test and gives false; otherwise an ordinal
        /// comparison of the two printed forms decides, so Tag is ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is DBKey && this.ToString().Equals(obj.ToString());
        }

        /// <summary>
        /// A new key with the same Type, Key and Tag.
        /// </summary>
        public DBKey Copy()
        {
            // Because equality ignores Tag, the copy is Equals to its source whatever Tag holds,
            // and later changes to one key's Type or Key leave the other untouched.
            return new DBKey { Type = Type, Key = Key, Tag = Tag };
        }

    }
}

namespace Pro.GallaLor.Common
{
    /// <summary>
    /// One state-change report: State, Level and UnitType classify it, Header and Desc carry its
    /// text, and Tag carries any extra object; no value is validated or required.
    /// </summary>
    public class PhysicalStateChangedArgs
    {
        private PhyState _state;
        private PhyLevel _level;
        private EPhysicalUnit _UnitType;
        private string _desc;
        private string _header;
        /// <summary>
        /// Untyped payload that receivers must cast to whatever the sender stored; it stays null if
        /// never set.
        /// </summary>
        private object _tag;

        public PhyState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        public PhyLevel Level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public EPhysicalUnit UnitType
        {
            get
            {
                return _UnitType;
            }
            set
            {
                _UnitType = value;
            }
        }

        public string Desc
        {
            get
            {
                return _desc;
            }
            set
            {
                _desc = value;
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
            }
        }

        public object Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        
    }

    /// <summary>
    /// Carries count lists and repeat counts for the item named by Type; both lists stay null until
    /// assigned, so receivers must check before enumerating.
    /// </summary>
    public class DataCountChangedArgs {
        private List<DataCount> _list;
        private List<RepeatCount> _repeatlist;
        private EPhysicalItem _type;

        /// <summary>
        /// The setter stores the caller's list reference, so later changes the sender makes to that
        /// list are visible to anyone holding these args.
        /// </summary>
        public List<DataCount> List
        {
            get
            {
                return _list;
            }
            set
            {
                _list = value;
            }
        }

        public List<RepeatCount> RepeatList
        {
            get
            {
                return _repeatlist;
            }
            set
            {
                _repeatlist = value;
            }
        }


        public EPhysicalItem Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        
    }

    /// <summary>
    /// Account-level figures: offline times, average and maximum cost, impression totals and the
    /// account model, all under one item Type.
    /// </summary>
    public class AccountDataChangedArgs {
        private List<MOfflineTime> _OfflineTime;
        /// <summary>
        /// Costs are doubles with no range check; zero is both the default and a possible real
        /// value, so an unset cost cannot be told from a zero one.
        /// </summary>
        private double _AvgCost;
        private double _MaxCost;
        /// <summary>
        /// Nothing here keeps SumImpression equal to SumImpression_PC plus SumImpression_Mobile;
        /// the sender sets all three separately, so the split need not add up.
        /// </summary>
        private int _SumImpression;
        private int _SumImpression_PC;
        private int _SumImpression_Mobile;
        /// <summary>
        /// Account model from the DalModel.Baidu namespace; null until set.
        /// </summary>
        private DalModel.Baidu.MAccount _mAccount;
        private EPhysicalItem _type;

        public List<MOfflineTime> OfflineTime
        {
            get
            {
                return _OfflineTime;
            }
            set
            {
                _OfflineTime = value;
            }
        }

        public double AvgCost
        {
            get
            {
                return _AvgCost;
            }
            set
            {
                _AvgCost = value;
            }
        }

        public double MaxCost
        {
            get
            {
                return _MaxCost;
            }
            set
            {
                _MaxCost = value;
            }
        }

        public int SumImpression
        {
            get
            {
                return _SumImpression;
            }
            set
            {
                _SumImpression = value;
            }
        }

        public int SumImpression_PC
        {
            get
            {
                return _SumImpression_PC;
            }
            set
            {
                _SumImpression_PC = value;
            }
        }

        public int SumImpression_Mobile
        {
            get
            {
                return _SumImpression_Mobile;
            }
            set
            {
                _SumImpression_Mobile = value;
            }
        }

        public DalModel.Baidu.MAccount MAccount
        {
            get
            {
                return _mAccount;
            }
            set
            {
                _mAccount = value;
            }
        }

        public EPhysicalItem Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

    
    }

    /// <summary>
    /// Plan-level totals: SumPlans alongside counts for each flagged category. Each is an
    /// independent int, and no code here relates the categories to SumPlans or to each other.
    /// </summary>
    public class PlanDataChangedArgs {
        private int _SumPlans;
        private int _SumEmpty;
        private int _SumPause;
        private int _SumLessBudget;
        private int _SumOffline;
        private int _SumNoImpression;
        private int _SumNoClick;
        private EPhysicalItem _type;

        public int SumPlans
        {
            get
            {
                return _SumPlans;
            }
            set
            {
                _SumPlans = value;
            }
        }

        public int SumEmpty
        {
            get
            {
                return _SumEmpty;
            }
            set
            {
                _SumEmpty = value;
            }
        }

        public int SumPause
        {
            get
            {
                return _SumPause;
            }
            set
            {
                _SumPause = value;
            }
        }

        public int SumLessBudget
        {
            get
            {
                return _SumLessBudget;
            }
            set
            {
                _SumLessBudget = value;
            }
        }

        public int SumOffline
        {
            get
            {
                return _SumOffline;
            }
            set
            {
                _SumOffline = value;
            }
        }

        public int SumNoImpression
        {
            get
            {
                return _SumNoImpression;
            }
            set
            {
                _SumNoImpression = value;
            }
        }

        public int SumNoClick
        {
            get
            {
                return _SumNoClick;
            }
            set
            {
                _SumNoClick = value;
            }
        }

        public EPhysicalItem Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        
    }

    /// <summary>
    /// Group-level totals. SumEmpty and SumLess sit beside their ByIdea and ByKeyword breakdowns,
    /// but nothing here requires a breakdown to add up to its total.
    /// </summary>
    public class GroupDataChangedArgs
    {
        private int _SumGroups;
        private int _SumEmpty;
        private int _SumEmptyByIdea;
        private int _SumEmptyByKeyword;
        private int _SumLess;
        private int _SumLessByKeyword;
        private int _SumLessByIdea;
        private int _SumRepeatGroup;
        private int _SumPause;
        private int _SumNoImpression;
        private int _SumNoClick;
        private EPhysicalItem _type;

        public int SumGroups
        {
            get
            {
                return _SumGroups;
            }
            set
            {
                _SumGroups = value;
            }
        }

        public int SumEmpty
        {
            get
            {
                return _SumEmpty;
            }
            set
            {
                _SumEmpty = value;
            }
        }

        public int SumEmptyByIdea
        {
            get
            {
                return _SumEmptyByIdea;
            }
            set
            {
                _SumEmptyByIdea = value;
            }
        }

        public int SumEmptyByKeyword
        {
            get
            {
                return _SumEmptyByKeyword;
            }
            set
            {
                _SumEmptyByKeyword = value;
            }
        }

        public int SumLess
        {
            get
            {
                return _SumLess;
            }
            set
            {
                _SumLess = value;
            }
        }

        public int SumLessByKeyword
        {
            get
            {
                return _SumLessByKeyword;
            }
            set
            {
                _SumLessByKeyword = value;
            }
        }

        public int SumLessByIdea
        {
            get
            {
                return _SumLessByIdea;
            }
            set
            {
                _SumLessByIdea = value;
            }
        }

        public int SumRepeatGroup
        {
            get
            {
                return _SumRepeatGroup;
            }
            set
            {
                _SumRepeatGroup = value;
            }
        }

        public int SumPause
        {
            get
            {
                return _SumPause;
            }
            set
            {
                _SumPause = value;
            }
        }

        public int SumNoImpression
        {
            get
            {
                return _SumNoImpression;
            }
            set
            {
                _SumNoImpression = value;
            }
        }

        public int SumNoClick
        {
            get
            {
                return _SumNoClick;
            }
            set
            {
                _SumNoClick = value;
            }
        }

        public EPhysicalItem Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        
    }

    /// <summary>
    /// Idea-level totals: SumIdeas with SumPause, SumNoPromote and SumNoSearch, all plain ints set
    /// by the sender.
    /// </summary>
    public class IdeaDataChangedArgs
    {
        private int _SumIdeas;
        private int _SumPause;
        private int _SumNoPromote;
        private int _SumNoSearch;
        private EPhysicalItem _type;

        public int SumIdeas
        {
            get
            {
                return _SumIdeas;
            }
            set
            {
                _SumIdeas = value;
            }
        }

        public int SumPause
        {
            get
            {
                return _SumPause;
            }
            set
            {
                _SumPause = value;
            }
        }

        public int SumNoPromote
        {
            get
            {
                return _SumNoPromote;
            }
            set
            {
                _SumNoPromote = value;
            }
        }

        public int SumNoSearch
        {
            get
            {
                return _SumNoSearch;
            }
            set
            {
                _SumNoSearch = value;
            }
        }

        public EPhysicalItem Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        
    }

    /// <summary>
    /// Keyword-level totals: SumKeywords with SumRepeat, SumPause, SumNoPromote, SumNoSearch,
    /// SumLessSearch, SumLowQuality and SumNoQuality, each stored independently.
    /// </summary>
    public class KeywordDataChangedArgs{
        private int _SumKeywords;
        private int _SumRepeat;
        private int _SumPause;
        private int _SumNoPromote;
        private int _SumNoSearch;
        private int _SumLessSearch;
        private int _SumLowQuality;
        private int _SumNoQuality;
        private EPhysicalItem _type;

        public int SumKeywords
        {
            get
            {
                return _SumKeywords;
            }
            set
            {
                _SumKeywords = value;
            }
        }

        public int SumRepeat
        {
            get
            {
                return _SumRepeat;
            }
            set
            {
                _SumRepeat = value;
            }
        }

        public int SumPause
        {
            get
            {
                return _SumPause;
            }
            set
            {
                _SumPause = value;
            }
        }

        public int SumNoPromote
        {
            get
            {
                return _SumNoPromote;
            }
            set
            {
                _SumNoPromote = value;
            }
        }

        public int SumNoSearch
        {
            get
            {
                return _SumNoSearch;
            }
            set
            {
                _SumNoSearch = value;
            }
        }

        public int SumLessSearch
        {
            get
            {
                return _SumLessSearch;
            }
            set
            {
                _SumLessSearch = value;
            }
        }

        public int SumLowQuality
        {
            get
            {
                return _SumLowQuality;
            }
            set
            {
                _SumLowQuality = value;
            }
        }

        public int SumNoQuality
        {
            get
            {
                return _SumNoQuality;
            }
            set
            {
                _SumNoQuality = value;
            }
        }

        /// <summary>
        /// Names the EPhysicalItem this set of counts is reported under; left unset, it holds the
        /// enum's zero value.
        /// </summary>
        public EPhysicalItem Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

    }

}
