/*
 * Holds one keyword analysis position record and tracks which of its eight fields have been
 * assigned. Each public property setter marks that field's "is set" flag and raises
 * PropertyChanged only when the new value differs from the stored one. The Set* methods write the
 * backing field directly, with no flag and no notice. Equality and hashing rest only on
 * Postionuuid through ToString. GetColumnString maps a column enum to its database column name,
 * and Copy rebuilds a record through the public setters.
 */
using System;
using System.ComponentModel;//INotifyPropertyChanged
using System.Management;
using Pro.BidSogou.Model.BidTaskRecord.ColumnName;
using static Pro.Bidding.Enum.BidEnum;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    /// <summary>
    /// Subscribers to PropertyChanged hear about changes made through the properties only, not
    /// through the Set* methods or direct field writes.
    /// </summary>
    public class MKeywordAnalysisPostionBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields are protected, so subclasses can write them directly and skip both the
        /// "is set" flag and the change notice.
        /// </summary>
        protected string _postionuuid;
        protected string _analysisuuid;
        protected string _analysisdetailuuid;
        protected string _idearepeattag;
        protected string _keywordrepeattag;
        /// <summary>
        /// Until assigned, Position holds the enum's zero value, _rank is 0 and _createtime is
        /// DateTime.MinValue.
        /// </summary>
        protected EPostionType _position;
        protected int _rank;
        protected DateTime _createtime;
            

        /// <summary>
        /// Each flag starts false and turns true on any assignment through its property, even when
        /// the value is unchanged. Only the matching IsX setter turns a flag back to false.
        /// </summary>
        protected bool _ispostionuuid = false;
        protected bool _isanalysisuuid = false;
        protected bool _isanalysisdetailuuid = false;
        protected bool _isidearepeattag = false;
        protected bool _iskeywordrepeattag = false;
        protected bool _isposition = false;
        protected bool _isrank = false;
        protected bool _iscreatetime = false;

        public virtual string Postionuuid
        {
            get
            {
                return _postionuuid;
            }
            set
            {
                // The flag is set before the comparison, so assigning the current value still
                // counts as set. For example, if Postionuuid is "a" and is assigned "a" again,
                // IsPostionuuid becomes true but no event fires.
                _ispostionuuid = true;
                // String != compares text by value, so an equal string held in a different
                // instance raises no notice. Going from null to "" does count as a change.
                if (value != _postionuuid)
                {
                    _postionuuid = value;
                    // Change notices carry the property name, which bindings match exactly.
                    NotifyPropertyChanged("Postionuuid");
                }
            }
        }

        public virtual string Analysisuuid
        {
            get
            {
                return _analysisuuid;
            }
            set
            {
                _isanalysisuuid = true;
                if (value != _analysisuuid)
                {
                    _analysisuuid = value;
                    NotifyPropertyChanged("Analysisuuid");
                }
            }
        }

        public virtual string AnalysisDetailuuid
        {
            get
            {
                return _analysisdetailuuid;
            }
            set
            {
                _isanalysisdetailuuid = true;
                if (value != _analysisdetailuuid)
                {
                    _analysisdetailuuid = value;
                    NotifyPropertyChanged("AnalysisDetailuuid");
                }
            }
        }

        public virtual string IdeaRepeatTag
        {
            get
            {
                return _idearepeattag;
            }
            set
            {
                _isidearepeattag = true;
                if (value != _idearepeattag)
                {
                    _idearepeattag = value;
                    NotifyPropertyChanged("IdeaRepeatTag");
                }
            }
        }

        public virtual string KeywordRepeatTag
        {
            get
            {
                return _keywordrepeattag;
            }
            set
            {
                _iskeywordrepeattag = true;
                if (value != _keywordrepeattag)
                {
                    _keywordrepeattag = value;
                    NotifyPropertyChanged("KeywordRepeatTag");
                }
            }
        }

        public virtual EPostionType Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Enum values compare by their underlying number, so a cast integer that names no
                // member is stored and notified like any other value.
                _isposition = true;
                if (value != _position)
                {
                    _position = value;
                    NotifyPropertyChanged("Position");
                }
            }
        }

        public virtual int Rank
        {
            get
            {
                return _rank;
            }
            set
            {
                _isrank = true;
                if (value != _rank)
                {
                    _rank = value;
                    NotifyPropertyChanged("Rank");
                }
            }
        }

        public virtual DateTime CreateTime
        {
            get
            {
                return _createtime;
            }
            set
            {
                _iscreatetime = true;
                // DateTime != compares ticks only, so a new value with the same ticks but a
                // different Kind is not stored and keeps the old Kind.
                if (value != _createtime)
                {
                    _createtime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }

        #region ISSET

        /// <summary>
        /// Setting IsPostionuuid to false clears the mark without touching the stored value.
        /// Setting it to true marks the field as assigned without a value ever being written.
        /// </summary>
        public bool IsPostionuuid
        {
            get
            {
                return _ispostionuuid;
            }
            set
            {
                _ispostionuuid = value;
            }
        }

        public bool IsAnalysisuuid
        {
            get
            {
                return _isanalysisuuid;
            }
            set
            {
                _isanalysisuuid = value;
            }
        }

        public bool IsAnalysisDetailuuid
        {
            get
            {
                return _isanalysisdetailuuid;
            }
            set
            {
                _isanalysisdetailuuid = value;
            }
        }

        public bool IsIdeaRepeatTag
        {
            get
            {
                return _isidearepeattag;
            }
            set
            {
                _isidearepeattag = value;
            }
        }

        public bool IsKeywordRepeatTag
        {
            get
            {
                return _iskeywordrepeattag;
            }
            set
            {
                _iskeywordrepeattag = value;
            }
        }

        public bool IsPosition
        {
            get
            {
                return _isposition;
            }
            set
            {
                _isposition = value;
            }
        }

        public bool IsRank
        {
            get
            {
                return _isrank;
            }
            set
            {
                _isrank = value;
            }
        }

        public bool IsCreateTime
        {
            get
            {
                return _iscreatetime;
            }
            set
            {
                _iscreatetime = value;
            }
        }

        #endregion

        /// <summary>
        /// These methods store the value silently. The matching IsX flag keeps whatever state it
        /// had, and no PropertyChanged event is raised.
        /// </summary>
        public void SetPostionuuid(String postionuuid)
        {
            _postionuuid = postionuuid;
        }
        public void SetAnalysisuuid(String analysisuuid)
        {
            _analysisuuid = analysisuuid;
        }
        public void SetAnalysisDetailuuid(String analysisdetailuuid)
        {
            _analysisdetailuuid = analysisdetailuuid;
        }
        public void SetIdeaRepeatTag(String idearepeattag)
        {
            _idearepeattag = idearepeattag;
        }
        public void SetKeywordRepeatTag(String keywordrepeattag)
        {
            _keywordrepeattag = keywordrepeattag;
        }
        public void SetPosition(EPostionType position)
        {
            _position = position;
        }
        public void SetRank(int rank)
        {
            _rank = rank;
        }
        public void SetCreateTime(DateTime createtime)
        {
            _createtime = createtime;
        }

        /// <summary>
        /// The event stays null until someone subscribes. NotifyPropertyChanged checks for that
        /// case, so setters work with no listeners.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes the given name through unchanged as PropertyChangedEventArgs.PropertyName, with
        /// this object as the sender.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// A null Postionuuid gives an empty string, so GetHashCode and Equals still work.
        /// </summary>
        public override string ToString()
        {
            return Postionuuid ?? string.Empty;
        }

        /// <summary>
        /// Because ToString turns null into an empty string, a record with a null Postionuuid and
        /// one with "" get the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Equality requires both objects to have the same runtime type, so instances of different
        /// types compare unequal. The comparison rests only on the Postionuuid text.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (this.GetType() != obj.GetType())
                return false;
            // Both sides go through ToString, so a null Postionuuid and an empty one compare
            // equal. All other fields, including Rank and Position, are ignored.
            return this.ToString() == obj.ToString();
        }

        /// <summary>
        /// Maps a column enum value to the database column name. These are the lowercase forms of
        /// the property names the setters send in change notices.
        /// </summary>
        public static string GetColumnString(EKeywordAnalysisPostion column)
        {
            // Each defined column member returns a fixed lowercase name, for example Rank gives
            // "rank".
            switch (column)
            {
                case EKeywordAnalysisPostion.Postionuuid:
                    return "postionuuid";
                case EKeywordAnalysisPostion.Analysisuuid:
                    return "analysisuuid";
                case EKeywordAnalysisPostion.AnalysisDetailuuid:
                    return "analysisdetailuuid";
                case EKeywordAnalysisPostion.IdeaRepeatTag:
                    return "idearepeattag";
                case EKeywordAnalysisPostion.KeywordRepeatTag:
                    return "keywordrepeattag";
                case EKeywordAnalysisPostion.Position:
                    return "position";
                case EKeywordAnalysisPostion.Rank:
                    return "rank";
                case EKeywordAnalysisPostion.CreateTime:
                    return "createtime";
                // Any enum value without a case, such as an integer cast to
                // EKeywordAnalysisPostion, throws a plain Exception. Its message says the mapping
                // between the enum and the field has not been filled in.
                default:
                    throw new Exception("未填写枚举和字段的映射关系");
            }
        }

        /// <summary>
        /// Copy always creates the base type, even when called on a subclass, and it reads through
        /// the virtual getters, so overrides supply the values. Since every value passes through a
        /// setter, all eight flags in the copy end up true, whatever they were on the source. No
        /// PropertyChanged subscribers are carried over.
        /// </summary>
        public MKeywordAnalysisPostionBase Copy()
        {
            MKeywordAnalysisPostionBase r = new MKeywordAnalysisPostionBase();
            // The new instance has no subscribers yet, so these assignments set flags but notify
            // no one.
            r.Postionuuid = this.Postionuuid;
            r.Analysisuuid = this.Analysisuuid;
            r.AnalysisDetailuuid = this.AnalysisDetailuuid;
            r.IdeaRepeatTag = this.IdeaRepeatTag;
            r.KeywordRepeatTag = this.KeywordRepeatTag;
            r.Position = this.Position;
            r.Rank = this.Rank;
            r.CreateTime = this.CreateTime;
            return r;
        }

    }
}
