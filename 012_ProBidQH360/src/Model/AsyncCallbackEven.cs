
/*
 * Declares three subclasses of MyAsyncCallbackModel that add no members, so they differ from the
 * base and from each other only by type.
 */
namespace Pro.BidQH360.Model
{
    public class InsertAsyncCallbackEventResult : MyAsyncCallbackModel
    {
        /// <summary>
        /// Empty body; the base class's parameterless constructor does all initialization.
        /// </summary>
        public InsertAsyncCallbackEventResult()
        { }
    }

    public class UpdateAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {
        public UpdateAsyncCallbackEvnetResult()
        { }
    }

    public class DeleteAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {
        public DeleteAsyncCallbackEvnetResult()
        { }
    }
}
