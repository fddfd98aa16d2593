/*
 * Declares a handler type taking a sender object and a PhysicalStateChangedArgs.
 */
namespace Pro.GallaLor.Common
{
    public delegate void DelegatePhysicalStateChanged(object sender, PhysicalStateChangedArgs arg);
}
