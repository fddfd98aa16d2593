using System;
using System.Collections.Generic;

namespace Pro.Bll.Shenma.Upload
{
    /// <summary>
    /// Sends the local account changes (adds, updates, deletes) of an account to the Shenma platform and writes back what it answers.
    /// </summary>
    public class AccountUploader
    {
    }

    /// <summary>
    /// Sends the local plan changes (adds, updates, deletes) of an account to the Shenma platform and writes back what it answers.
    /// </summary>
    public class PlanUploader
    {
    }

    /// <summary>
    /// Sends the local group changes (adds, updates, deletes) of an account to the Shenma platform and writes back what it answers.
    /// </summary>
    public class GroupUploader
    {
    }

    /// <summary>
    /// Sends the local keyword changes (adds, updates, deletes) of an account to the Shenma platform and writes back what it answers.
    /// </summary>
    public class KeywordUploader
    {
    }

    /// <summary>
    /// Sends the local idea changes (adds, updates, deletes) of an account to the Shenma platform and writes back what it answers.
    /// </summary>
    public class CreativeUploader
    {
    }

    /// <summary>
    /// Sends the local phone changes (adds, updates, deletes) of an account to the Shenma platform and writes back what it answers.
    /// </summary>
    public class PhoneUploader
    {
    }

    /// <summary>
    /// Sends the local product changes (adds, updates, deletes) of an account to the Shenma platform and writes back what it answers.
    /// </summary>
    public class ProductsUploader
    {
    }

    /// <summary>
    /// Sends the local sublink changes of an account to the platform.
    /// </summary>
    public class SublinksUpload
    {
    }

    /// <summary>
    /// Sends the local app changes of an account to the platform.
    /// </summary>
    public class AppUpload
    {
    }

    /// <summary>
    /// Sends the local app-download creative changes to the platform.
    /// </summary>
    public class AdvanceAppUpload
    {
    }

    /// <summary>
    /// Sends the local rich style creative changes to the platform.
    /// </summary>
    public class AdvanceCssUpload
    {
    }

    /// <summary>
    /// Sends the local golden position creative changes to the platform.
    /// </summary>
    public class AdvanceGoldenUpload
    {
    }

    /// <summary>
    /// Sends the local picture link creative changes to the platform.
    /// </summary>
    public class AdvanceImgLinkUpload
    {
    }

    /// <summary>
    /// How many items one upload request carries, per material type and change.
    /// </summary>
    public class ShenmaUploadNum
    {
    }

    /// <summary>
    /// Platform ids given to plans and groups during an upload, for their children.
    /// </summary>
    public class UploadParent
    {
    }

    /// <summary>
    /// A row the platform refused during an upload, and why.
    /// </summary>
    public class UploadFailedArgs
    {
    }
}
