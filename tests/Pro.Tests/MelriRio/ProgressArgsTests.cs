using MelriRio.Progress.ProgressHandler;
using Xunit;

namespace Pro.Tests.MelriRio
{
    public class ProgressArgsTests
    {
        [Fact]
        public void OnlyUpdatedUntilRowsAreAddedOrDeleted()
        {
            ProgressArgs args = new ProgressArgs();
            args.UpdatedKeys.Add("u1");
            Assert.True(args.IsOnlyUpdated);

            args.DeletedKeys.Add("d1");
            Assert.False(args.IsOnlyUpdated);

            args.DeletedKeys.Clear();
            args.AddedKeys = new System.Collections.Generic.List<string> { "a1" };
            Assert.False(args.IsOnlyUpdated);
        }

        [Fact]
        public void ClearEmptiesKeysAndTagButKeepsDataType()
        {
            ProgressArgs args = new ProgressArgs { DataType = 3, Tag = new object() };
            args.AddedKeys.Add("a");
            args.DeletedKeys.Add("d");
            args.UpdatedKeys.Add("u");

            args.Clear();

            Assert.Empty(args.AddedKeys);
            Assert.Empty(args.DeletedKeys);
            Assert.Empty(args.UpdatedKeys);
            Assert.Null(args.Tag);
            Assert.Equal(3, args.DataType);
        }
    }
}
