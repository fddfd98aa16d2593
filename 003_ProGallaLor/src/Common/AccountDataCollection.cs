/*
 * Declares a handler type taking a sender object and an AccountDataChangedArgs.
 */
namespace Pro.GallaLor.Common
{
    public delegate void DelegateAccountDataChanged(object sender, AccountDataChangedArgs args);
}
