/*
 * Describes one node of a plan, group, keyword and idea tree for display. It holds the node's
 * names, IDs and child counts, and Type decides which of them make up its label. The label is
 * built on every read of DiplayValue and by ToString, which share the same four-way switch. The
 * name setters raise PropertyChanged, while the ID and count properties are plain auto-properties
 * and raise nothing.
 */
using System.ComponentModel;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Model
{
    public class DataCount : INotifyPropertyChanged
    {
        private string _PlanName;

        /// <summary>
        ///     推广计划名
        /// </summary>
        public string PlanName
        {
            get { return _PlanName; }
            set
            {
                _PlanName = value;
                // Raises the change under this property's own name, which bound views use to
                // re-read PlanName.
                OnPropertyChanged("PlanName");
            }
        }

        //********************************************************************

        private string _GroupName;

        /// <summary>
        ///     推广组名
        /// </summary>
        public string GroupName
        {
            get { return _GroupName; }
            set
            {
                _GroupName = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        //********************************************************************

        private string _KeywordName;

        /// <summary>
        ///     关键词名
        /// </summary>
        public string KeywordName
        {
            get { return _KeywordName; }
            set
            {
                _KeywordName = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        //********************************************************************

        private string _IdeaName;

        /// <summary>
        ///     创意名
        /// </summary>
        public string IdeaName
        {
            get { return _IdeaName; }
            set
            {
                _IdeaName = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        //********************************************************************

        /// <summary>
        ///     推广计划第一层具体的推广计划ID
        /// </summary>
        public long PlanID { get; set; }

        //********************************************************************

        /// <summary>
        ///     推广组数量
        /// </summary>
        public int GroupCount { get; set; }

        //********************************************************************

        /// <summary>
        ///     推广组第二层具体的推广组ID
        /// </summary>
        public long GroupID { get; set; }

        //********************************************************************

        /// <summary>
        ///     关键词数量
        /// </summary>
        public int KeywordCount { get; set; }

        //********************************************************************

        /// <summary>
        ///     关键词第三层具体的关键词
        /// </summary>
        public long KeywordID { get; set; }

        //********************************************************************

        /// <summary>
        ///     创意数量
        /// </summary>
        public int IdeaCount { get; set; }

        //********************************************************************

        /// <summary>
        ///     创意具体的创意
        /// </summary>
        public long IdeaID { get; set; }

        //********************************************************************

        /// <summary>
        ///     某上下级关系下的数量
        /// </summary>
        public int Count { get; set; }

        //********************************************************************

        /// <summary>
        ///     当前树节点的类型
        /// </summary>
        public DataType Type { get; set; }

        //********************************************************************

        private string _displayValue;
        public string DiplayValue
        {
            get
            {
                // The label is rebuilt from the current fields on every read, so a changed name or
                // count shows up the next time it is read. A Type outside the four cases gives an
                // empty string.
                _displayValue = "";
                switch (Type)
                {
                    //显示树节点信息
                    case DataType.Plan:
                        // Example: PlanName "A" and GroupCount 3 give "A(推广组数量:3)". A null name
                        // concatenates as an empty string, so building the label does not throw.
                        _displayValue = PlanName + "(推广组数量:" + GroupCount + ")";
                        break;
                    case DataType.Group:
                        // Example: PlanName "A", GroupName "G", KeywordCount 5 and IdeaCount 2
                        // give "A->G(关键词数量:5|创意数量:2)".
                        _displayValue = PlanName + "->" + GroupName + "(关键词数量:" + KeywordCount + "|创意数量:" + IdeaCount + ")";
                        break;
                    case DataType.Keyword:
                        // Keyword and Idea labels show the path and no counts. KeywordID, IdeaID
                        // and Count appear in no label.
                        _displayValue = PlanName + "->" + GroupName + "->" + KeywordName;
                        break;
                    case DataType.Idea:
                        _displayValue = PlanName + "->" + GroupName + "->" + IdeaName;
                        break;
                }
                return _displayValue;
            }
            set
            {
                _displayValue = value;
                OnPropertyChanged("DisplayValue");
            }
        }

        public override string ToString()
        {
            // Builds the same text as the DiplayValue getter, so a label change must be made in
            // both switches. A WPF list without an item template shows ToString, while a binding
            // to DiplayValue uses the getter.
            _displayValue = "";
            switch (Type)
            {
                //显示树节点信息
                case DataType.Plan:
                    _displayValue = PlanName + "(推广组数量:" + GroupCount + ")";
                    break;
                case DataType.Group:
                    _displayValue = PlanName + "->" + GroupName + "(关键词数量:" + KeywordCount + "|创意数量:" + IdeaCount + ")";
                    break;
                case DataType.Keyword:
                    _displayValue = PlanName + "->" + GroupName + "->" + KeywordName;
                    break;
                case DataType.Idea:
                    _displayValue = PlanName + "->" + GroupName + "->" + IdeaName;
                    break;
            }
            return _displayValue;
        }

        #region INotifyPropertyChanged成员

        /// <summary>
        /// Raised only by the name setters through OnPropertyChanged. A change to GroupCount or any
        /// other numeric property alone reaches no listener.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string value)
        {
            // Copying the handler to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(value));
        }

        #endregion
    }
}
