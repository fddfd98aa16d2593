using Pro.Common;
using Pro.Error;
using Pro.Log;
using System.ComponentModel;

namespace Pro.Model.Shenma
{
    public partial class MAdvancedGolden : INotifyPropertyChanged
    {
        /// <summary>
        /// 是否有Label1
        /// </summary>
        public bool IsLabel1 { get; set; }
        /// <summary>
        /// 是否有labe1l的备份
        /// </summary>
        public bool IsLabel1Backup { get; set; }
        /// <summary>
        /// 是否label1还含有占位符
        /// </summary>
        public bool IsLabel1Tag { get; set; }
        /// <summary>
        /// 是否有label2
        /// </summary>
        public bool IsLabel2 { get; set; }
        /// <summary>
        /// 是否label2有备份
        /// </summary>
        public bool IsLabel2Backup { get; set; }
        /// <summary>
        /// 是否label2还含有占位符
        /// </summary>
        public bool IsLabel2Tag { get; set; }
        /// <summary>
        /// 是否还有label3
        /// </summary>
        public bool IsLabel3 { get; set; }
        /// <summary>
        /// 是否label3还有备份
        /// </summary>
        public bool IsLabel3Backup { get; set; }
        /// <summary>
        /// 是否label3还含有占位符
        /// </summary>
        public bool IsLabel3Tag { get; set; }
        /// <summary>
        /// 是否有本地状态
        /// </summary>
        public bool IsLocalState { get; set; }
        /// <summary>
        /// 是否有暂停
        /// </summary>
        public bool IsPause { get; set; }
        /// <summary>
        /// 是否有暂停备份
        /// </summary>
        public bool IsPauseBackup { get; set; }
        /// <summary>
        /// 是否暂停含有占位符
        /// </summary>
        public bool IsPauseTag { get; set; }
        /// <summary>
        /// 是否有电话号码
        /// </summary>
        public bool IsPhoneNumber { get; set; }
        /// <summary>
        /// 是否有电话号码备份
        /// </summary>
        public bool IsPhoneNumberBackup { get; set; }
        /// <summary>
        /// 是否电话号码还含有占位符
        /// </summary>
        public bool IsPhoneNumberTag { get; set; }
        /// <summary>
        /// 是否有PlanUUID
        /// </summary>
        public bool IsPlanuuid { get; set; }
        /// <summary>
        /// 是否有RClick
        /// </summary>
        public bool IsRClick { get; set; }
        /// <summary>
        /// 是否有Rcost
        /// </summary>
        public bool IsRCost { get; set; }
        /// <summary>
        /// 是否有Rcpc
        /// </summary>
        public bool IsRCpc { get; set; }
        /// <summary>
        /// 是否有Rctr
        /// </summary>
        public bool IsRCtr { get; set; }
        /// <summary>
        /// 是否有RepeatTag
        /// </summary>
        public bool IsRepeatTag { get; set; }
        /// <summary>
        /// 是否有RepeatTag的备份
        /// </summary>
        public bool IsRepeatTagBackup { get; set; }
        /// <summary>
        /// 是否有RImpression
        /// </summary>
        public bool IsRImpression { get; set; }
        /// <summary>
        /// 是否有Subdescription11
        /// </summary>
        public bool IsSubdescription11 { get; set; }
        /// <summary>
        /// 是否有Subdescription11的备份
        /// </summary>
        public bool IsSubdescription11Backup { get; set; }
        /// <summary>
        /// 是否有Subdescription11含有占位符
        /// </summary>
        public bool IsSubdescription11Tag { get; set; }
        /// <summary>
        /// 是否有IsSubdescription12
        /// </summary>
        public bool IsSubdescription12 { get; set; }
        /// <summary>
        /// 是否有IsSubdescription12的备份
        /// </summary>
        public bool IsSubdescription12Backup { get; set; }
        /// <summary>
        /// 是否有IsSubdescription12含有占位符
        /// </summary>
        public bool IsSubdescription12Tag { get; set; }
        /// <summary>
        /// 是否有Subdescription13
        /// </summary>
        public bool IsSubdescription13 { get; set; }
        /// <summary>
        /// 是否有IsSubdescription13的备份
        /// </summary>
        public bool IsSubdescription13Backup { get; set; }
        /// <summary>
        /// 是否有IsSubdescription13含有占位符
        /// </summary>
        public bool IsSubdescription13Tag { get; set; }
        /// <summary>
        /// 是否有Subdescription21
        /// </summary>
        public bool IsSubdescription21 { get; set; }
        /// <summary>
        /// 是否有Subdescription21的备份
        /// </summary>
        public bool IsSubdescription21Backup { get; set; }
        /// <summary>
        /// 是否有Subdescription21含有占位符
        /// </summary>
        public bool IsSubdescription21Tag { get; set; }
        /// <summary>
        /// 是否有Subdescription22
        /// </summary>
        public bool IsSubdescription22 { get; set; }
        /// <summary>
        /// 是否有Subdescription22的备份
        /// </summary>
        public bool IsSubdescription22Backup { get; set; }
        /// <summary>
        /// 是否有Subdescription22含有占位符
        /// </summary>
        public bool IsSubdescription22Tag { get; set; }
        /// <summary>
        /// 是否有Subdescription23
        /// </summary>
        public bool IsSubdescription23 { get; set; }
        /// <summary>
        /// 是否有Subdescription23的备份
        /// </summary>
        public bool IsSubdescription23Backup { get; set; }
        /// <summary>
        /// 是否有Subdescription23含有占位符
        /// </summary>
        public bool IsSubdescription23Tag { get; set; }
        /// <summary>
        /// 是否有Subdescription31
        /// </summary>
        public bool IsSubdescription31 { get; set; }
        /// <summary>
        /// 是否有IsSubdescription31的备份
        /// </summary>
        public bool IsSubdescription31Backup { get; set; }
        /// <summary>
        /// 是否有IsSubdescription31含有占位符
        /// </summary>
        public bool IsSubdescription31Tag { get; set; }
        /// <summary>
        /// 是否有IsSubdescription32
        /// </summary>
        public bool IsSubdescription32 { get; set; }
        /// <summary>
        /// 是否有IsSubdescription32的备份
        /// </summary>
        public bool IsSubdescription32Backup { get; set; }
        /// <summary>
        /// 是否有IsSubdescription32含有占位符
        /// </summary>
        public bool IsSubdescription32Tag { get; set; }
        /// <summary>
        /// 是否有IsSubdescription33
        /// </summary>
        public bool IsSubdescription33 { get; set; }
        /// <summary>
        /// 是否有IsSubdescription33的备份
        /// </summary>
        public bool IsSubdescription33Backup { get; set; }
        /// <summary>
        /// 是否有IsSubdescription33含有占位符
        /// </summary>
        public bool IsSubdescription33Tag { get; set; }
        /// <summary>
        /// 是否有IsSubdestinationUrl11
        /// </summary>
        public bool IsSubdestinationUrl11 { get; set; }
        /// <summary>
        /// 是否有IsSubdestinationUrl11的备份
        /// </summary>
        public bool IsSubdestinationUrl11Backup { get; set; }
        /// <summary>
        /// 是否有IsSubdestinationUrl11含有占位符
        /// </summary>
        public bool IsSubdestinationUrl11Tag { get; set; }
        /// <summary>
        /// 是否有IsSubdestinationUrl12
        /// </summary>
        public bool IsSubdestinationUrl12 { get; set; }
        /// <summary>
        /// 是否有IsSubdestinationUrl12的备份
        /// </summary>
        public bool IsSubdestinationUrl12Backup { get; set; }
    }
}
