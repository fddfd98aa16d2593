using Pro.Bidding.SQLite;
using Xunit;

namespace Pro.Tests.Shenma
{
    using Pro.BidShenma.Bll.BidData;
    using Pro.BidShenma.Bll.BidTask;
    using Pro.BidShenma.Model.BidData;

    /// <summary>
    /// 新增标签 in the Shenma tag window: BTabs.GetNewTabs picks the new tag's colour, checking it against the tags the
    /// window has added but not saved yet (its IsExistsColor_New), the stored tags and the deleted ones.
    /// </summary>
    [Collection("ShenmaDisplayTask")]
    public class KeywordTagColorTests
    {
        public KeywordTagColorTests() => Pro.Tests.Sogou.WpfTypesOnLinux.Install();

        /// <summary>A colour an unsaved new tag of the window already has is not handed out again.</summary>
        [Fact]
        public void ANewTagDoesNotTakeTheColourOfATagAddedInTheWindow()
        {
            AccountDownloadTests.RegisterHandlers();
            DBKey key = BTask.AccountKey(AccountDownloadTests.NewAccountId());
            string unsavedColour = null;

            // The first colour drawn belongs to a tag the window added a moment ago.
            MTabs tab = BTabs.GetNewTabs(key, colour => false, colour => (unsavedColour ??= colour) == colour);

            Assert.NotNull(unsavedColour);
            Assert.NotEqual(unsavedColour, tab.TabColor);
        }
    }
}
