/*
 * Holds a group or keyword name and how many times it repeats, for showing in a tree. ToString
 * builds the label from Type, using GroupName for a Group and KeywordName for a Keyword; any other
 * Type yields an empty string. Unlike DataCount, it raises no change notifications, so bound views
 * see updates only when they re-read it.
 */
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Model
{
    public class RepeatCount
    {
        private string _GroupName;

        /// <summary>
        ///     推广组名
        /// </summary>
        public string GroupName
        {
            get { return this._GroupName; }
            set
            {
                _GroupName = value;
            }
        }

        //********************************************************************

        private string _KeywordName;

        /// <summary>
        ///     关键词名
        /// </summary>
        public string KeywordName
        {
            get { return this._KeywordName; }
            set
            {
                _KeywordName = value;
            }
        }

        //********************************************************************

        /// <summary>
        ///     数量
        /// </summary>
        public int Count { get; set; }

        //********************************************************************

        /// <summary>
        ///     当前树节点的类型
        /// </summary>
        public DataType Type { get; set; }

        //********************************************************************

        private string _displayValue;

        public override string ToString()
        {
            _displayValue = "";
            switch (this.Type)
            {
                //显示树节点信息
                case DataType.Group:
                    // Example: GroupName "G" and Count 4 give "G(重复数量:4)". A Keyword with
                    // KeywordName "k" and Count 2 gives "k(重复数量:2)".
                    _displayValue = this.GroupName + "(重复数量:" + this.Count + ")";
                    break;
                case DataType.Keyword:
                    _displayValue = this.KeywordName + "(重复数量:" + this.Count + ")";
                    break;
            }
            return _displayValue;
        }
    }
}
