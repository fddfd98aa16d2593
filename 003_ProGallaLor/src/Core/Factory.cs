/*
 * Maps a database key to the account entity class for its platform.
 */
namespace Pro.GallaLor.Core
{
    using Pro.Bll;
    using Pro.Model;
    using Pro.Model.General;
    using Pro.GallaLor.Core.Entity;
    using Pro.GallaLor.Model;
    using System;


    public class Factory
    {
        public static IAccount GetAccountEntity(DBKey key)
        {
            IAccount result = null;
            // Only Baidu, Sogou and QH360 keys produce an entity; any other DBType falls through
            // and returns null, so callers must check the result.
            switch (key.Type)
            {
                case DBType.Baidu:
                    result = new EAccountBaidu(key);
                    break;
                case DBType.Sogou:
                    result = new EAccountSogou(key);
                    break;
                case DBType.QH360:
                    result = new EAccountQH360(key);
                    break;

            }
            return result;
        }
        public static PhysicalItem GetAccountPhysicalItem(PhysicalEnum PEnum, IAccount account)
        {
            return new PhysicalItem();
        }
    }
}
