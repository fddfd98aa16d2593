/*
 * Data model for a database version record, built on MDBVersionBase.
 */
namespace Pro.BidQH360.Model.BidData
{
	/// <summary>
	/// DBVersion
	/// </summary>
	public class MDBVersion : MDBVersionBase
    {
		public MDBVersion()
		{}

   }
}
