/*
 * Declares a callback taking only a ProgressDelegateEventArgs, with no sender parameter.
 */
namespace Pro.GallaLor.Common
{
    public delegate void ProgressDelegate(ProgressDelegateEventArgs e);
}
