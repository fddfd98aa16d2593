/*
 * Declares a handler type taking a sender object and a PlanDataChangedArgs.
 */
namespace Pro.GallaLor.Common
{
    public delegate void DelegatePlanDataChanged(object sender, PlanDataChangedArgs args);
}
