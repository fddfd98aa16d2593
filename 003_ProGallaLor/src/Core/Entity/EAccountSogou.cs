/*
 * Account entity for Sogou keys, built by Factory.GetAccountEntity when the key's type is
 * DBType.Sogou. Its only state is the key passed to the constructor, which is readable and
 * replaceable through Key.
 */
namespace Pro.GallaLor.Core.Entity
{
    using Pro.Model;
    using Pro.GallaLor.Model;
    using System;

    /// <summary>
    /// Declared without an access modifier, so the class is internal; code in other assemblies sees
    /// it only through IAccount.
    /// </summary>
    class EAccountSogou : IAccount
    {
        private DBKey _Key;
        public EAccountSogou(DBKey key)
        {
            this._Key = key;

        }
        /// <summary>
        /// Reads and writes the single key field directly; no other member depends on it being set
        /// again.
        /// </summary>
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
        /// Explicitly implemented, so GetAccountInfo is hidden on an EAccountSogou variable and
        /// must be called through the IAccount the factory hands out.
        /// </summary>
        VAccountInfoModel IAccount.GetAccountInfo()
        {
            throw new NotImplementedException();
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
