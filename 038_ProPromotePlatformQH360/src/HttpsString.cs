namespace Pro.PromotePlatformQH360
{
	public class HttpsString
	{
		private static string str = "https";

		public static string ToHeader()
		{
			return HttpsString.str + "://";
		}

		/// <summary>
		/// Returns the bare scheme with no separator.
		/// </summary>
		public static string ToName()
		{
			return HttpsString.str;
		}
	}
}
