/*
 * Declares an empty subclass of MyAsyncCallbackModel that adds no members and inherits everything
 * from it.
 */
using Pro.Model;
namespace Pro.BidShenma.Model
{
    public class DeleteAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {
    }
}
