/*
 * Declares a handler type taking a sender object and a DataCountChangedArgs.
 */
namespace Pro.GallaLor.Common
{
    public delegate void DelegateDataCountChanged(object sender, DataCountChangedArgs args);
}
