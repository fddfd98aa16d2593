/*
 * Adds a token string to ModelResu's errno and errmsg fields.
 */
namespace Pro.PromotePlatformQH360
{
	public class ModelToken : ModelResu
	{
		public string token;
	}
}
