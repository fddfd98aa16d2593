/*
 * Opens a URI by starting a process on its string form, logging it first when a feature flag is
 * enabled. Open runs the internet check and returns without opening when that call returns false.
 * OpenLocal skips the check, and both share OpenPrivate for the logging and the launch.
 */
namespace Pro.Common.HTTP;

using System;
using FeatureFlag;
using Logging;
using Utility;

public class HyperlinkService : IHyperlinkService
{
    private readonly ILogger _logger;
    private readonly IFlagService _flagService;
    private readonly IInternetAccess _internetAccess;

    public HyperlinkService(ILogger logger, IFlagService flagService, IInternetAccess internetAccess)
    {
        _logger = logger;
        _flagService = flagService;
        _internetAccess = internetAccess;
    }

    public void Open(Uri link)
    {
        if (!_internetAccess.CheckIfInternetAvailableThenShowPrompt())
        {
            return;
        }

        OpenPrivate(link);
    }

    public void OpenLocal(Uri link)
    {
        OpenPrivate(link);
    }

    private void OpenPrivate(Uri link)
    {
        if (_flagService.IsFlagEnabled(Flag.LogExternalBrowserUrls))
        {
            _logger.Info("[{0}] opening: {1}", nameof(HyperlinkService), link);
        }

        ProcessHelper.StartProcess(link.ToString());
    }
}
