/*
 * Extends ModelResu's errno and errmsg with a captcha flag and URL.
 */
namespace Pro.PromotePlatformQH360
{
	public class ModelCaptcha : ModelResu
	{
		public string captchaFlag;

		public string captchaUrl;
	}
}
