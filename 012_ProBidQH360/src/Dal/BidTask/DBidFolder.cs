/*
 * Declares DBidFolder, adding only a parameterless constructor to DBidFolderBase.
 */
using Pro.BidQH360.Dal.BidData;




namespace Pro.BidQH360.Dal.BidTask
{




    public class DBidFolder : DBidFolderBase
    {


        public DBidFolder() { }

    }
}
