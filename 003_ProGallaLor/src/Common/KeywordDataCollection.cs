/*
 * Declares a handler type taking a sender object and a KeywordDataChangedArgs.
 */
namespace Pro.GallaLor.Common
{
    public delegate void DelegateKeywordDataChanged(object sender, KeywordDataChangedArgs args);
}
