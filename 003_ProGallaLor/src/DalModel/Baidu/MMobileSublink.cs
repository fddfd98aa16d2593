/*
 * Carries one mobile sublink row as plain get/set properties over private fields, linked to its
 * plan and group by both numeric ID and uuid. The four numbered description and URL slots are
 * independent properties; nothing ties DescriptionN to DescriptionUrlN or requires slots to be
 * filled in order. The DParentInterface helpers match columns to property names by reflection, so
 * the public property names, not the field names, must line up with the table's columns.
 */
using System;

namespace Pro.GallaLor.DalModel.Baidu
{
    /// <summary>
    /// 移动推广链接类
    /// </summary>
    public class MMobileSublink
    {

        /// <summary>
        /// The parent uuids are what the full select joins against the Plan and Group tables; its
        /// inner joins drop any row whose Planuuid or Groupuuid has no match there.
        /// </summary>
        private long _planID;
        private string _planuuid;
        private long _groupID;
        private string _groupuuid;
        /// <summary>
        /// Reflection in the update builder sees only the property name MobileSublinkID, so this
        /// field's own spelling has no effect on column mapping.
        /// </summary>
        private long _moblieSublinkID;
        private string _mobileSublinkuuid;
        /// <summary>
        /// Pause, Status and Temp are stored as raw ints, and this class defines no allowed values
        /// for them.
        /// </summary>
        private int _pause;
        private int _status;
        private int _temp;
        private string _mobileDescription1;
        private string _mobiledescription2;
        private string _mobiledescription3;
        private string _mobiledescription4;
        private string _mobileDescriptionUrl1;
        private string _mobileDescriptionUrl2;
        private string _mobileDescriptionUrl3;
        private string _mobileDescriptionUrl4;

        /// <summary>
        /// CreateDate stays DateTime.MinValue until assigned, and an update built from this model
        /// writes that value as well.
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

        public long MobileSublinkID
        {
            get { return _moblieSublinkID; }
            set { _moblieSublinkID = value; }
        }

        public string MobileSublinkuuid
        {
            get { return _mobileSublinkuuid; }
            set { _mobileSublinkuuid = value; }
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

        public string MobileDescription1
        {
            get { return _mobileDescription1; }
            set { _mobileDescription1 = value; }
        }

        public string MobileDescription2
        {
            get { return _mobiledescription2; }
            set { _mobiledescription2 = value; }
        }

        public string MobileDescription3
        {
            get { return _mobiledescription3; }
            set { _mobiledescription3 = value; }
        }

        public string MobileDescription4
        {
            get { return _mobiledescription4; }
            set { _mobiledescription4 = value; }
        }

        public string MobileDescriptionUrl1
        {
            get { return _mobileDescriptionUrl1; }
            set { _mobileDescriptionUrl1 = value; }
        }

        public string MobileDescriptionUrl2
        {
            get { return _mobileDescriptionUrl2; }
            set { _mobileDescriptionUrl2 = value; }
        }

        public string MobileDescriptionUrl3
        {
            get { return _mobileDescriptionUrl3; }
            set { _mobileDescriptionUrl3 = value; }
        }

        public string MobileDescriptionUrl4
        {
            get { return _mobileDescriptionUrl4; }
            set { _mobileDescriptionUrl4 = value; }
        }
        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

    }
}
