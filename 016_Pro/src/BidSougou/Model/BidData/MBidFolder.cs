/*
 * Models a bid plan folder and can build a placeholder folder whose id and name come from BidConst
 * constants for a new-folder row.
 */
#region

using System.Collections.Generic;
using System.ComponentModel;

#endregion

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    ///     计划
    /// </summary>
    public class MBidFolder : MBidFolderBase, INotifyPropertyChanged
    {
        #region 字段

        public bool IsAdd { get; set; }

        /// <summary>
        /// Builds a new instance on each call, so callers can change it freely; IsAdd stays false
        /// and FolderDetails stays null.
        /// </summary>
        public static MBidFolder GetNewFolderFlag()
        {
            var folder = new MBidFolder
            {
                Folderuuid = BidConst.NewFolderRowuuid,
                Name = BidConst.NewFolderName
            };

            return folder;
        }

        public List<long> FolderDetails { get; set; }

        #endregion
    }
}
