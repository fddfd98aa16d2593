/*
 * Plain result of one account check: unlike the Physical view models it raises no change
 * notifications, so bindings to it do not see later edits.
 */
namespace Pro.GallaLor.Model
{
   public class PhysicalResult
    {
        private string _result;
        /// <summary>
        /// 检测描述
        /// </summary>
        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// The count is kept as text, not as a number.
        /// </summary>
        private string _count;
        /// <summary>
        /// 检测数量
        /// </summary>
        public string Count
        {
            get { return _count; }
            set { _count = value; }
        } 
        private PhysicalLevel _level;
        /// <summary>
        /// 风险等级
        /// </summary>
        public PhysicalLevel Level
        {
            get { return _level; }
            set { _level = value; }
        }
       
        /// <summary>
        /// Uses the same enum type as PhysicalItem.ItemnEum, so a result can be matched to its item
        /// by kind.
        /// </summary>
        private PhysicalEnum _ResultEnum;
        public PhysicalEnum ResultEnum
        {
            get { return _ResultEnum; }
            set { _ResultEnum = value; }
        }
    }
}
