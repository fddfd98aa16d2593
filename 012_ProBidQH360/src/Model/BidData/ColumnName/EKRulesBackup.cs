using Pro.Common;

namespace Pro.BidQH360.Model.BidData.ColumnName
{
    /// <summary>
    /// The lower-case pinyin member is kept as spelled, since the name may be used as the column
    /// name.
    /// </summary>
    public enum EKRulesBackup
    {
        #region 注意:请不要减少以下枚举项
        //备份uuid
        Backupuuid,

        //备份名称
        BackupName,

        //备份描述
        Descript,

        //名称缩写
        pinyin,

        //状态（enum 状态（0:什么都不做,1:备份中:2备份完成,3还原中,4：还原完成,5失败））
        BackupStatus,

        //时间
        CreateTime,

        //更新时间
        UpdateTime,

        //扩展列（DKRulesBackup.GetInsertCommandDetails 写入空串; nothing runs it）
        Ext1


        #endregion
    }
}
