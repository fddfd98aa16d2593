/*
 * Declares a handler type taking a sender object and a GroupDataChangedArgs.
 */
namespace Pro.GallaLor.Common
{
    public delegate void DelegateGroupDataChanged(object sender, GroupDataChangedArgs args);
}
