/*
 * Exposes the inherited DParentInterface SQLite helpers through ICustomDbOper, adding no members.
 */
using Pro.GallaLor.Interface;
using Pro.GallaLor.Common;
using Pro.GallaLor.DalModel;

namespace Pro.GallaLor.Dal
{
    public class CustomDbOper:DParentInterface,ICustomDbOper
    {
    }
}
