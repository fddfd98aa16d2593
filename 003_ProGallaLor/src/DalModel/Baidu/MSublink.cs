/*
 * Carries one sublink row as plain properties over private fields, with five numbered description
 * and URL slots where the mobile variant has four. Like the other models here, it is a passive bag
 * with no validation and no defaults beyond the type's own. Its property names must agree with the
 * column enum used by the reflection-based update builder.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    /// <summary>
    /// 推广链接
    /// </summary>
    public class MSublink
    {
        /// <summary>
        /// The parent plan and group appear both as IDs and as uuids. The inner joins in the full
        /// select keep only rows whose Planuuid and Groupuuid exist in the Plan and Group tables.
        /// </summary>
        private long _planID;
        private string _planuuid;
        private long _groupID;
        private string _groupuuid;
        /// <summary>
        /// SublinkID and Sublinkuuid identify this row. A row copy through the insert-select
        /// builder replaces only the column named as the uuid column, and copies the ID unless it
        /// is passed as a parent value.
        /// </summary>
        private long _sublinkID;
        private string _sublinkuuid;
        private int _pause;
        private int _status;
        private int _temp;
        /// <summary>
        /// Each slot is separate: an empty DescriptionN does not clear or shift DescriptionUrlN. An
        /// update writes every slot that has a matching column, nulls included.
        /// </summary>
        private string _description1;
        private string _description2;
        private string _description3;
        private string _description4;
        private string _description5;
        private string _descriptionUrl1;
        private string _descriptionUrl2;
        private string _descriptionUrl3;
        private string _descriptionUrl4;
        private string _descriptionUrl5;
        /// <summary>
        /// CreateDate defaults to DateTime.MinValue when it is never set.
        /// </summary>
        private DateTime _createDate;

        public long PlanID
        {
            get { return _planID; }
            set { _planID = value; }
        }

        public string Planuuid
        {
            get { return _planuuid; }
            set { _planuuid = value; }
        }

        public long GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public string Groupuuid
        {
            get { return _groupuuid; }
            set { _groupuuid = value; }
        }

        public long SublinkID
        {
            get { return _sublinkID; }
            set { _sublinkID = value; }
        }

        public string Sublinkuuid
        {
            get { return _sublinkuuid; }
            set { _sublinkuuid = value; }
        }

        public int Pause
        {
            get { return _pause; }
            set { _pause = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public int Temp
        {
            get { return _temp; }
            set { _temp = value; }
        }

        public string Description1
        {
            get { return _description1; }
            set { _description1 = value; }
        }

        public string Description2
        {
            get { return _description2; }
            set { _description2 = value; }
        }

        public string Description3
        {
            get { return _description3; }
            set { _description3 = value; }
        }

        public string Description4
        {
            get { return _description4; }
            set { _description4 = value; }
        }

        public string Description5
        {
            get { return _description5; }
            set { _description5 = value; }
        }

        public string DescriptionUrl1
        {
            get { return _descriptionUrl1; }
            set { _descriptionUrl1 = value; }
        }

        public string DescriptionUrl2
        {
            get { return _descriptionUrl2; }
            set { _descriptionUrl2 = value; }
        }

        public string DescriptionUrl3
        {
            get { return _descriptionUrl3; }
            set { _descriptionUrl3 = value; }
        }

        public string DescriptionUrl4
        {
            get { return _descriptionUrl4; }
            set { _descriptionUrl4 = value; }
        }

        public string DescriptionUrl5
        {
            get { return _descriptionUrl5; }
            set { _descriptionUrl5 = value; }
        }
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
    }
}
