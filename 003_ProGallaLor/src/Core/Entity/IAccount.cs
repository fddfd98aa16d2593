/*
 * Contract that each per-platform account entity fulfils: a settable database key, a builder for
 * the account summary view model, and a series of check methods that each report a PhysicalResult.
 */
namespace Pro.GallaLor.Core.Entity
{
    using Pro.Model;
    using Pro.GallaLor.Model;


    public interface IAccount
    {
        DBKey Key { get; set; }

        VAccountInfoModel GetAccountInfo();

        PhysicalResult Cost_Exams();

        PhysicalResult Blance_Exams();

        PhysicalResult EmptyPlan_Exams();

        PhysicalResult EmptyGroup_Exams();

        PhysicalResult EmptyKeyword_Exams();

        PhysicalResult EmptyIdea_Exams();

        PhysicalResult EmptySublink_Exams();

        PhysicalResult WildlyKeyword_Exams();

        PhysicalResult GroupKeyword_Exams();

        PhysicalResult NeverShowKeyword_Exams();

        PhysicalResult NeverShowIdea_Exams();

        PhysicalResult NeverShowSublink_Exams();
    }
}
