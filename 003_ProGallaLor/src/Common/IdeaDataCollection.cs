/*
 * Declares a handler type taking a sender object and an IdeaDataChangedArgs.
 */
namespace Pro.GallaLor.Common
{
    public delegate void DelegateIdeaDataChanged(object sender, IdeaDataChangedArgs args);
}
