/*
 * Holds the access and session tokens read from a JSON reply.
 */
namespace Pro.PromotePlatformQH360
{
	public class ModelAccessToken
	{
		public string accessToken;

		public string sessionToken;
	}
}
