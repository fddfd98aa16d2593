/*
 * Contract for user controls hosted in a JwWindowPopup: initialise, return a result, close.
 */
using Jw.Control;

namespace Pro.BidShenma.Client.Controls
{
    public interface IUserControlPopup
    {
        void Initialize(JwWindowPopup windowPopup);
        IResult ResultFilter ();
        void Close(bool dialogResult);
    }
}
