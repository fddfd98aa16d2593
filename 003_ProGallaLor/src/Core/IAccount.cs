using Pro.Model;
using Pro.GallaLor.Model;
namespace Pro.GallaLor.Core
{
    /// <summary>
    /// One account's data source, addressed by DBKey. VAccountPhysicalModel gets an implementation
    /// from Factory.GetAccountEntity whenever its Key is set. GetAccountInfo supplies the account
    /// summary for the check page. Each _Exams method runs one account-level check and reports it
    /// as a PhysicalResult.
    /// </summary>
    public interface IAccount
    {
        /// <summary>
        /// 唯一Key
        /// </summary>
        DBKey Key { get; set; }
        /// <summary>
        /// 查询返回账户体检信息
        /// </summary>
        /// <returns></returns>
        VAccountInfoModel GetAccountInfo();


        #region 项目体检
        /// <summary>
        /// 账户消费权限体检
        /// </summary>
        /// <returns></returns>
        PhysicalResult Cost_Exams();
        /// <summary>
        /// 账户余额体检
        /// </summary>
        /// <returns></returns>
        PhysicalResult Blance_Exams();
        /// <summary>
        /// 计划无单元体检
        /// </summary>
        /// <returns></returns>
        PhysicalResult EmptyPlan_Exams();
        /// <summary>
        /// 单无关键词体检
        /// </summary>
        /// <returns></returns>
        PhysicalResult EmptyGroup_Exams();
        /// <summary>
        /// 关键词无创意体检
        /// </summary>
        /// <returns></returns>
        PhysicalResult EmptyKeyword_Exams();
        /// <summary>
        /// 无创意体检
        /// </summary>
        /// <returns></returns>
        PhysicalResult EmptyIdea_Exams();
        /// <summary>
        /// 无子链体检
        /// </summary>
        /// <returns></returns>
        PhysicalResult EmptySublink_Exams();
        /// <summary>
        /// 关键词宽泛检测
        /// </summary>
        /// <returns></returns>
        PhysicalResult WildlyKeyword_Exams();
        /// <summary>
        /// 是否归类检测
        /// </summary>
        /// <returns></returns>
        PhysicalResult GroupKeyword_Exams();
        /// <summary>
        /// 关键词不展现检测
        /// </summary>
        /// <returns></returns>
        PhysicalResult NeverShowKeyword_Exams();
        /// <summary>
        /// 创意不展现检测
        /// </summary>
        /// <returns></returns>
        PhysicalResult NeverShowIdea_Exams();
        /// <summary>
        /// 子链不展现检测
        /// </summary>
        /// <returns></returns>
        PhysicalResult NeverShowSublink_Exams();

        #endregion
    }


    
}
