/*
 * View models for the account check screen. VAccountControlModel holds the account list built from
 * settings and switches the view between that list and one account's details. It does this by
 * swapping two GridLength values and toggling a back button. Choosing an account maps its platform
 * to a DBKey, hands the key to the shared VAccountPhysicalModel, then asks that model to load the
 * account summary. VAccountPhysicalModel turns its key into an IAccount through Factory and fills
 * VAccountInfo from it, so its Key must be set before InitAccountInfo. The detail model is created
 * on first access and reused for every account chosen.
 */
using System;
using System.Collections.Generic;
using Pro.Model.General;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Pro.ProjectInterfaces;
using Pro.GallaLor.CommonClass;
using System.Windows;
using Pro.GallaLor.Core;
using Pro.RoutedProtocol;
using Pro.Model;

namespace Pro.GallaLor.Model
{
    /// <summary>
    /// 账户体检master-detail右侧子项目model
    /// </summary>
    public class VAccountControlModel:GeneralNotifyModel
    {
        /// <summary>
        /// Starts in list mode: the list row gets the full height, the detail row none, and the
        /// collection exists before any binding reads it.
        /// </summary>
        public VAccountControlModel()
        {
            AccountListButtonCommand = new ExcuteCommand(AccountListButtonExecuted);
            _AccountList = new ObservableCollection<VAccountItemModel>();
            //账户信息菜单项默认打开状态
            ListViewHeight = StaticDataSource.OneGridLength;
            PhysicalHeight = StaticDataSource.ZeroGridLength;
        }


        #region 属性
        private DBKey _key;
        /// <summary>
        /// 账户体检唯一Id
        /// </summary>
        public DBKey Key
        {
            get
            {
                return _key;
            }
            set
            {
                // Also sets the detail model's key, which makes it resolve its account entity. No
                // change notification is raised for Key itself.
                _key = value;
                CurrentPhysicalItem.Key = value;
            }
        }

        private ObservableCollection<VAccountItemModel> _AccountList;
        /// <summary>
        /// 账户列表集
        /// </summary>
        public ObservableCollection<VAccountItemModel> AccountList
        {
            get
            {
                return _AccountList;
            }
            set
            {
                _AccountList = value;
                OnPropertyChanged("AccountList");
            }
        }

        private VAccountPhysicalModel _CurrentPhysicalItem;
        /// <summary>
        /// 账户体检当前项
        /// </summary>
        public VAccountPhysicalModel CurrentPhysicalItem
        {
            get
            {
                // Created lazily so the getter never returns null; creating it this way raises no
                // PropertyChanged.
                if (_CurrentPhysicalItem == null)
                {
                    _CurrentPhysicalItem = new VAccountPhysicalModel();
                }
                return _CurrentPhysicalItem;
            }
            set
            {
                _CurrentPhysicalItem = value;
                // Replacing the detail model notifies the view, but the new instance does not
                // receive this model's Key.
                OnPropertyChanged("CurrentPhysicalItem");
            }
        }

        private string _AccountName;
        /// <summary>
        /// 账户名称
        /// </summary>
        public string AccountName
        {
            get { return _AccountName; }
            set
            {
                _AccountName = value;
                OnPropertyChanged("AccountName");
            }
        }


        /// <summary>
        /// The methods here always set this together with PhysicalHeight, one to OneGridLength and
        /// the other to ZeroGridLength, so only one of the two rows is open.
        /// </summary>
        private GridLength _ListViewHeight;
        public GridLength ListViewHeight
        {
            get { return _ListViewHeight; }
            set
            {
                _ListViewHeight = value;
                OnPropertyChanged("ListViewHeight");
            }
        }

        private GridLength _PhysicalHeight;
        public GridLength PhysicalHeight
        {
            get { return _PhysicalHeight; }
            set
            {
                _PhysicalHeight = value;
                OnPropertyChanged("PhysicalHeight");
            }
        }

        /// <summary>
        /// Visible is the default value of the Visibility enum and the constructor does not set
        /// this field, so it reads Visible until the first reset.
        /// </summary>
        private Visibility _AccountVisible;
        /// <summary>
        /// 账户Button触发按钮可见
        /// </summary>
        public Visibility AccountVisible
        {
            get
            {
                return _AccountVisible;
            }
            set
            {
                _AccountVisible = value;
                OnPropertyChanged("AccountVisible");
            }
        }
        # endregion

        #region 命令绑定
        /// <summary>
        /// 账户信息Button绑定命令实体
        /// </summary>
        private ICommand _AccountListButtonCommand;
        /// <summary>
        /// 账户信息Button绑定命令
        /// </summary>
        public ICommand AccountListButtonCommand
        {
            // Set once in the constructor to run AccountListButtonExecuted; it has no can-execute
            // check.
            get
            {
                return _AccountListButtonCommand;
            }
            set
            {
                _AccountListButtonCommand = value;
            }
        }
        # endregion
        #region  方法和时间
        /// <summary>
        /// 账户信息菜单切换行为方法
        /// </summary>
        /// <param name="param"></param>
        public void AccountListButtonExecuted(object param)
        {
            // Acts only while the state is Visible, then returns to list mode and collapses the
            // button, so a second click does nothing until another account is opened.
            if (AccountVisible==Visibility.Visible)
            {
                //列表打开,体检项关闭，标题置空,状态重置
                ListViewHeight = StaticDataSource.OneGridLength;
                PhysicalHeight = StaticDataSource.ZeroGridLength;
                AccountName = "";
                AccountVisible = Visibility.Collapsed;
            }
        }

        #endregion

        #region 公用函数
        #region 刷新账户列表
        public void RefreshAccountList(List<ISettingItem> Settings)
        {
            // Clearing in place keeps the same collection instance, so the ObservableCollection
            // notifies bound views without AccountList's own change being raised.
            AccountList.Clear();

            // flag alternates per entry. With three settings, the first and third items get the
            // current time and the second gets null, so the template selectors show them as
            // checked, never checked, checked. Every item also gets score 100 and the same fixed
            // domain string, and the outer loop body runs once.
            bool flag = true;
            for (int i = 0; i < 1; i++)
            {
                VAccountItemModel item;
                // A null Settings list throws here after AccountList has already been cleared; an
                // empty one leaves AccountList empty.
                foreach (ISettingItem setting in Settings)
                {
                    item = new VAccountItemModel();
                    item.AccountName = setting.AccountName;
                    item.AccountId = setting.AccountID;
                    item.PlatformType = setting.Platform;
                    item.LastPhysicalScore = 100;
                    item.AccountDomain = "www.baidu.com";
                    if (flag)
                    {
                        item.LastPhysicalTime=System.DateTime.Now;
                        flag = false;
                    }
                    else
                    {
                        item.LastPhysicalTime=null;
                        flag = true;
                    }
                    AccountList.Add(item);
                } 
            }

            

        }
        #endregion

        #region 初始化账户体检信息
        
        /// <summary>
        /// 切换体检账户
        /// </summary>
        /// <param name="m">切换账户体检账户</param>
        public void InitAccountPhysical(VAccountItemModel m)
        {
            AccountName=m.AccountName;
            DBKey key = null;
            // Platforms other than the three handled leave key null, and that null is still passed
            // on to Key and to Factory.
            switch (m.PlatformType)
            {
                case PlatformType.baidu:
                    key = new DBKey() { Key = m.AccountId, Type = DBType.BaiduAccount };
                    break;
                case PlatformType.alimama:
                    key = new DBKey() { Key = m.AccountId, Type = DBType.TaobaoAccount };
                    break;
                case PlatformType.qihu:
                    key = new DBKey() { Key = m.AccountId, Type = DBType.QihuAccount };
                    break;
            }
            // Must precede InitAccountInfo: setting Key makes the detail model fetch its IAccount,
            // which InitAccountInfo reads.
            Key = key;
    
            // Switches to detail mode, the opposite height pair to the constructor and
            // AccountListButtonExecuted, with the account name as header text and the back button
            // shown.
            ListViewHeight = StaticDataSource.ZeroGridLength;
            PhysicalHeight = StaticDataSource.OneGridLength;
            AccountName = m.AccountName;
            AccountVisible = Visibility.Visible;
            // If the new key yields no account entity, the reused detail model keeps the previous
            // account's VAccountInfo.
            CurrentPhysicalItem.InitAccountInfo();
        }
        #endregion

        #region 命令绑定实现
        /// <summary>
        /// 复写命令绑定能否被状态
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool CanExecute(object param)
        {
            return true;
        }

        #endregion

        #endregion
    }


    /// <summary>
    /// 账户体检右侧体检项model
    /// </summary>
    public class VAccountPhysicalModel:GeneralNotifyModel
    {
        /// <summary>
        /// Account entity resolved from Key; InitAccountInfo does nothing while it is null.
        /// </summary>
        private IAccount _Account;

        #region  构造函数
        public VAccountPhysicalModel()
        {
            // The keyed constructor chains to this one, so PhysicalCommand exists on every
            // instance; its can-execute check always returns true.
            PhysicalCommand = new ExcuteCommand(CanPhysical, PhysicalExecuted);
        }

        public VAccountPhysicalModel(DBKey key):this()
        {
            Key = key;
        }
        #endregion

        #region 属性
        private DBKey _key;
        public DBKey Key
        {
            get { return _key; }
            set { _key = value;
            // Every assignment asks Factory for a new account entity and replaces the previous
            // one. No PropertyChanged is raised for Key.
            _Account = Factory.GetAccountEntity(value);
            }
        }

        private string _AccountName;
        /// <summary>
        /// 账户名称
        /// </summary>
        public string AccountName
        {
            get { return _AccountName; }
            set
            {
                _AccountName = value;
                OnPropertyChanged("AccountName");
            }
        }

       

        /// <summary>
        /// Starts null. Because the setter raises PropertyChanged, bound views update when a whole
        /// new collection is assigned.
        /// </summary>
        private ObservableCollection<PhysicalItem> _FaildList;
        /// <summary>
        /// 问题列表
        /// </summary>
        public ObservableCollection<PhysicalItem> FaildList
        {
            get
            {
                return _FaildList;
            }
            set
            {
                _FaildList = value;
                OnPropertyChanged("FaildList");
            }
        }

        private ObservableCollection<PhysicalItem> _SuccessList;
        /// <summary>
        /// 正常项目列表
        /// </summary>
        public ObservableCollection<PhysicalItem> SuccessList
        {
            get
            {
                return _SuccessList;
            }
            set
            {
                _SuccessList = value;
                OnPropertyChanged("SuccessList");
            }
        }

        private VAccountInfoModel _VAccountInfo;
        /// <summary>
        /// 账户概况
        /// </summary>
        public VAccountInfoModel VAccountInfo
        {
            get
            {
                return _VAccountInfo;
            }
            set
            {
                _VAccountInfo = value;
                OnPropertyChanged("VAccountInfo");
            }
        }

        private PhysicalGroup _AccountGroup;
        /// <summary>
        /// 账户体检项目分组
        /// </summary>
        public PhysicalGroup AccountGroup
        {
            get
            {
                return _AccountGroup;
            }
            set
            {
                _AccountGroup = value;
                OnPropertyChanged("AccountGroup");
            }
        }

        private PhysicalGroup _PlanGroup;
        /// <summary>
        /// 计划体检项目分组
        /// </summary>
        public PhysicalGroup PlanGroup
        {
            get
            {
                return _PlanGroup;
            }
            set
            {
                _PlanGroup = value;
                OnPropertyChanged("PlanGroup");
            }
        }

        private PhysicalGroup _GroupGroup;
        /// <summary>
        /// 单元体检项目分组
        /// </summary>
        public PhysicalGroup GroupGroup
        {
            get
            {
                return _GroupGroup;
            }
            set
            {
                _GroupGroup = value;
                OnPropertyChanged("GroupGroup");
            }
        }


        private PhysicalGroup _KeywordGroup;
        /// <summary>
        /// 关键词体检项目分组
        /// </summary>
        public PhysicalGroup KeywordGroup
        {
            get
            {
                return _KeywordGroup;
            }
            set
            {
                _KeywordGroup = value;
                OnPropertyChanged("KeywordGroup");
            }
        }

        private PhysicalGroup _IdeaGroup;
        /// <summary>
        /// 创意体检项目分组
        /// </summary>
        public PhysicalGroup IdeaGroup
        {
            get
            {
                return _IdeaGroup;
            }
            set
            {
                _IdeaGroup = value;
                OnPropertyChanged("IdeaGroup");
            }
        }

        private PhysicalGroup _SublinkGroup;
        /// <summary>
        /// 子链体检项目分组
        /// </summary>
        public PhysicalGroup SublinkGroup
        {
            get
            {
                return _SublinkGroup;
            }
            set
            {
                _SublinkGroup = value;
                OnPropertyChanged("SublinkGroup");
            }
        }

        private PhysicalGroup _VDomain;
        /// <summary>
        /// 域名体检项目分组
        /// </summary>
        public PhysicalGroup VDomain
        {
            get
            {
                return _VDomain;
            }
            set
            {
                _VDomain = value;
                OnPropertyChanged("VDomain");
            }
        }

        private int _Score;
        /// <summary>
        /// 体检分数
        /// </summary>
        public int Score
        {
            get
            {
                return _Score;
            }
            set
            {
                _Score = value;
                OnPropertyChanged("Score");
            }
        }
        #endregion

        #region 命令绑定
        /// <summary>
        /// 体检按命令绑定Model
        /// </summary>
        private ICommand _PhysicalCommand;
        /// <summary>
        /// 体检按钮绑定命令
        /// </summary>
        public ICommand PhysicalCommand
        {
            get
            {
                return _PhysicalCommand;
            }
            set
            {
                _PhysicalCommand = value;
                OnPropertyChanged("PhysicalCommand");
            }
        }

        #endregion
        #region 方法
        /// <summary>
        /// 体检按钮命令绑定方法
        /// </summary>
        /// <param name="param"></param>
        private bool CanPhysical(object param)
        {
            return true;
        }
        /// <summary>
        /// 体检按钮命令执行方法
        /// </summary>
        /// <param name="param"></param>
        private void PhysicalExecuted(object param)
        {
            
        }

        /// <summary>
        /// 初始化账户体检分组
        /// </summary>
        private void InitPhysicalAccountGroup()
        {
            // Assigned through the property rather than the field, so a view bound to AccountGroup
            // is notified of the new empty group.
            AccountGroup = new PhysicalGroup();
        }
        #endregion
        #region 查询账户概况
        
        /// <summary>
        /// 查询账户概况
        /// </summary>
        public void InitAccountInfo()
        {
            // Skipped when no entity was resolved, for example when no key was set or Factory
            // returned none; the previous VAccountInfo then stays.
            if (_Account != null)
            {
                VAccountInfo = _Account.GetAccountInfo();
            }
        }

        #endregion
    }



}
