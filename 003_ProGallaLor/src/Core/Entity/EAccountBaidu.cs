/*
 * Baidu account entity behind the IAccount contract, created by Factory for Baidu keys.
 * GetAccountInfo reads the account record and its counts from the Baidu business layer, splits the
 * account's domains and keeps the first three. It then looks up an ICP filing for each domain over
 * the web and fills a VAccountInfoModel for display.
 */
namespace Pro.GallaLor.Core.Entity
{
    using Pro.Bll;
    using Pro.Bll.Baidu;
    using Pro.Model;
    using Pro.Model.Baidu;
    using Pro.Model.Common;
    using Pro.GallaLor.Model;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Pro.RoutedProtocol;

    public class EAccountBaidu : IAccount
    {
        /// <summary>
        /// The key that identifies the account in the business layer; both lookups in
        /// GetAccountInfo read it.
        /// </summary>
        private DBKey _Key;
        public EAccountBaidu(DBKey key)
        {
            this._Key = key;

        }
        public Pro.Model.DBKey Key
        {
            get
            {
                return this._Key;
            }
            set
            {
                this._Key = value;
            }
        }

        /// <summary>
        /// Runs up to three HTTP requests synchronously, one for each non-null domain, so the
        /// caller waits until all of them finish.
        /// </summary>
        public Pro.GallaLor.Model.VAccountInfoModel GetAccountInfo()
        {
            VAccountInfoModel model = new VAccountInfoModel();
            MAccount account = Pro.Bll.Baidu.BAccount.GetMAccount(this._Key);
            MAccountInfo info = Pro.Bll.Baidu.BAccount.GetAccountData(this._Key);
            // If either lookup comes back missing, the call ends: a message box tells the user the
            // account has no data and null is returned, so callers must handle a null model.
            if (account == null || info == null)
            {
                MessageBox.Show("该账户没有信息");
                return null;
            }
            else
            {
                List<string> domains=CommonClass.GetDomain.GetDomains(account.domains);
                model.AccountName = account.AccountName;
                model.Balance = account.Balance;

                // Slots beyond the list length stay null: with domains [a.com, b.com], Domain1 =
                // a.com, Domain2 = b.com and Domain3 = null; a null list leaves all three null.
                model.Domain1 = domains != null && domains.Count >= 1 ? domains[0] : null;
                model.Domain2 = domains != null && domains.Count >= 2 ? domains[1] : null;
                model.Domain3 = domains != null && domains.Count >= 3 ? domains[2] : null;
                model.AccountId = account.Accountuuid;
                model.Plans = info.PlanCount;
                model.Groups = info.GroupCount;
                model.Ideas = info.IdeaCount;
                model.KeyWords = info.KeywordCount;
                // A null domain skips the request and yields the string "NULL", so in the example
                // above ICP3 becomes "NULL".
                model.ICP1 = CommonClass.GetICP.GetWebSiteByGet(model.Domain1);
                model.ICP2 = CommonClass.GetICP.GetWebSiteByGet(model.Domain2);
                model.ICP3 = CommonClass.GetICP.GetWebSiteByGet(model.Domain3);

                return model;
            }

        }


        public PhysicalResult Cost_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult Blance_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult EmptyPlan_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult EmptyGroup_Exams()
        {
            throw new NotImplementedException();
        }



        public PhysicalResult EmptyKeyword_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult EmptyIdea_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult EmptySublink_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult WildlyKeyword_Exams()
        {
            throw new NotImplementedException();
        }


        public PhysicalResult GroupKeyword_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult NeverShowKeyword_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult NeverShowIdea_Exams()
        {
            throw new NotImplementedException();
        }

        public PhysicalResult NeverShowSublink_Exams()
        {
            throw new NotImplementedException();
        }
    }
}
