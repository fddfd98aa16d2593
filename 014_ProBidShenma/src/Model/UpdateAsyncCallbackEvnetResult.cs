/*
 * Declares a third empty subclass of MyAsyncCallbackModel, which keeps the base type's members
 * unchanged.
 */
using Pro.Model;
namespace Pro.BidShenma.Model
{
    public class UpdateAsyncCallbackEvnetResult : MyAsyncCallbackModel
    {
    }
}
