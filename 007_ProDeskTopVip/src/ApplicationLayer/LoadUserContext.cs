/*
 * Shared object passed between the user-loading states. It carries the user being loaded, a
 * database key, and the current state. A state writes its results into UserModel, replaces
 * LoadUserState with the next state, and then calls Handle on it.
 */
using System.Runtime.CompilerServices;
using Pro.API;
using Pro.Model;
using Pro.Model.Common;

namespace Pro.DeskTopVip.ApplicationLayer
{
    public class LoadUserContext
    {
        private UserItemModel m_UserModel;

        public UserItemModel UserModel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_UserModel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_UserModel = value; }
        }

        private DBKey m_DbKey;

        public DBKey DbKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_DbKey; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_DbKey = value; }
        }

        // 封装用户登录的状态
        private ILoadUser m_LoadUserState;

        /// <summary>
        /// Read back by states right after they set it, to hand control to the next state.
        /// </summary>
        public ILoadUser LoadUserState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_LoadUserState; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_LoadUserState = value; }
        }
    }
}
