/*
 * Carries access and refresh tokens with their scope and an expires_in value.
 */
namespace Pro.PromotePlatformQH360
{
	public class TokenModel
	{
		public string access_token
		{
			get;
			set;
		}

		public int expires_in
		{
			get;
			set;
		}

		public string scope
		{
			get;
			set;
		}

		public string refresh_token
		{
			get;
			set;
		}
	}
}
