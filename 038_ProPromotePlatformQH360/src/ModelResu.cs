/*
 * Holds errno and errmsg, the error fields checked in JSONP login replies.
 */
namespace Pro.PromotePlatformQH360
{
	public class ModelResu
	{
		public string errno;

		public string errmsg;
	}
}
