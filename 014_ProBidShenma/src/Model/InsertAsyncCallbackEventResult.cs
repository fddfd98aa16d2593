/*
 * Declares another empty subclass of MyAsyncCallbackModel, with no members of its own beyond those
 * inherited.
 */
using Pro.Model;
namespace Pro.BidShenma.Model
{
    public class InsertAsyncCallbackEventResult : MyAsyncCallbackModel
    {
    }
}
