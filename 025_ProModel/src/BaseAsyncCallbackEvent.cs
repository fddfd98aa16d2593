/*
 * Three empty MyAsyncCallbackModel subclasses that differ only by type, adding no members.
 */
namespace Pro.Model
{
    public class InsertAsyncCallbackEventResult : MyAsyncCallbackModel
    {
    }
    public class UpdateAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {
    }
    public class DeleteAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {
    }
}
