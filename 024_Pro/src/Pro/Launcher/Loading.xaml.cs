/*
 * Runs the login sequence for one product behind a progress window. The constructor starts a
 * background thread that decrypts the login key into a user and checks the user's status. It then
 * takes a per-user named mutex so the same user cannot be loaded twice for the product. Next it
 * calls AppLoginUser for products, contract settings and accounts, storing each result in the
 * public properties. Progress text and all mutex work are marshalled to the UI thread. After the
 * optional callbacks, the finally block keeps or releases the mutex and sets DialogResult, so the
 * window always closes and the caller reads LoginResult for the outcome.
 */
using Pro.Common;
using Pro.Common.EventHandler;
using Pro.Common.Log;
using Pro.ServicesAPI;
using Pro.ServicesAPI.Common;
using Pro.ServicesAPI.Model.Data;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace Pro.Launcher
{
    public partial class Loading : Window
    {
        #region 参数
        /// <summary>
        /// These are filled in order as each step succeeds and later ones stay null after a
        /// failure, so they are only complete when LoginResult is Normal.
        /// </summary>
        public UserViewModel User { get; set; }
        public ProductViewModel CurrentProduct { get; set; }
        public List<ProductViewModel> Products { get; set; }
        public List<AccountViewModel> Accounts { get; set; }
        public BidContractViewModel UserProductPermission { get; set; }
        #endregion

        /// <summary>
        /// The product being logged into; it chooses the mutex name and the product that
        /// LoginForProduct must find.
        /// </summary>
        ProductType _productType;

        public Loading(ProductType productType, string loadkey)
        {
            this.InitializeComponent();

            _productType = productType;

            // A background thread does not keep the process alive once the foreground threads end;
            // the key is handed over as the thread parameter.
            Thread thread = new Thread(LoadingUser);
            thread.IsBackground = true;
            thread.Start(loadkey);
        }

        /// <summary>
        /// The user's named mutex while loading; it is kept only on success, when it is handed to
        /// ProductMutexConfig.
        /// </summary>
        Mutex m = null;
        /// <summary>
        /// Starts as Error and only becomes Normal at the very end, so any early return reports a
        /// failure.
        /// </summary>
        public ELoginUserStatus LoginResult = ELoginUserStatus.Error;

        /// <summary>
        /// Called with the accounts' OutIds grouped by platform; a return value of 0 counts as
        /// success.
        /// </summary>
        public CallBackHandler UpdateDBHandler = null;
        /// <summary>
        /// Called with the user's Id once the accounts are loaded, before the database update.
        /// </summary>
        public CallBackHandler UpdateUserIndexHandler = null;
        private void LoadingUser(object  userkey)
        {
            bool isLoginSucess = false;
            bool bCreateNew = false;
            LoginResult = Loading.ELoginUserStatus.Error;
            try
            { 
                // Early returns also pass through the finally block, which closes the window with
                // LoginResult still Error.
                if (userkey == null || string.IsNullOrEmpty(userkey.ToString()))
                {
                    CommonLog.ServicesAPI.Print.Error("登录异常 LoadingUser Erro key is null");
                    return;
                }

                this.Dispatcher.Invoke(new Action(() =>
                {
                    label_ts.Content = "正在加载用户信息......";
                }));
                Thread.Sleep(1000);
               
                // The key is an encrypted JSON UserViewModel; an empty decryption result is
                // treated as a broken key.
                string userstr = MyEncryptor.Local.MyDecryption(userkey.ToString());
                if (string.IsNullOrEmpty(userstr))
                {
                    CommonLog.ServicesAPI.Print.Error("登录异常 LoadingUser Erro key is MyDecryption erro");
                    return;
                }

                UserViewModel muser = MyJson.Deserialize<UserViewModel>(userstr);

                Loading.ELoginUserStatus userstatus =  ValidUserInf(muser);
                if (userstatus != Loading.ELoginUserStatus.Normal)
                {
                    LoginResult = userstatus;
                    return;
                }

                if (string.IsNullOrEmpty(muser.Token))
                {
                    CommonLog.ServicesAPI.Print.Error("用户登录失败 LoadingUser ： Token is null");
                    LoginResult = Loading.ELoginUserStatus.Error;
                    return;
                }
                int userid=muser.Id;
                bool iscreate = false;
                // The mutex is created on the UI thread because a Mutex is owned by the thread
                // that acquires it and can only be released there; the finally block also releases
                // it through a dispatcher.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    string mutexname = "0F86F80A-AA53-B64C-6947-CDF0F052414V-" + userid;
                    // The practice product uses its own name prefix, so its lock and the lock used
                    // by every other product type for the same user id do not block each other.
                    if (this._productType == ProductType.BaiduBidPractice)
                        mutexname = "3606F80A-AA53-B64C-6947-CDF0F052360F-" + userid;
                 
                    // With initiallyOwned true, iscreate false means another holder already has
                    // this name, so this handle is closed at once and not kept.
                    m = new Mutex(true, mutexname, out iscreate);//启动锁
                    if (!iscreate)
                    {
                        m.Close();
                        m = null;
                    }
              
                }));

                bCreateNew = iscreate;
                // Another instance already holds the lock for this user, so the login is reported
                // as IsLogined.
                if (!bCreateNew)
                {
                    LoginResult = Loading.ELoginUserStatus.IsLogined;
                    return;
                }
      
                User = muser;
                // Stored globally in APIConfig before any AppLoginUser call is made.
                APIConfig.Token = this.User.Token;

                string msg = string.Empty;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    label_ts.Content = "正在加载用户权限......";
                }));
                List<ProductViewModel> userProducts=new List<ProductViewModel>();
                ProductViewModel usercurrentproduct = null;
                var tresult = AppLoginUser.LoginForProduct(out userProducts, out usercurrentproduct, this._productType, out msg);
                // A WebExceptionError result leaves LoginResult at Error, while any other failure
                // sets WebError; the same mapping follows the two later calls.
                if (tresult == null || tresult.Status != ServicesAPI.Model.Common.ResultStatus.Suceess)
                {
                    if (tresult != null && tresult.Status != ServicesAPI.Model.Common.ResultStatus.WebExceptionError)
                        LoginResult = Loading.ELoginUserStatus.WebError;
                     return;
                }
         
                this.Products = userProducts;
                this.CurrentProduct = usercurrentproduct;
              
                BidContractViewModel  userProductPermission = null;

                // usercurrentproduct is non-null here because LoginForProduct only returns Success
                // after finding a product with a ContractId of at least 0.
                tresult = AppLoginUser.LoginForPPermission(usercurrentproduct.ContractId, out userProductPermission, out msg);
                if (tresult == null || tresult.Status != ServicesAPI.Model.Common.ResultStatus.Suceess)
                {
                    if (tresult != null && tresult.Status != ServicesAPI.Model.Common.ResultStatus.WebExceptionError)
                        LoginResult = Loading.ELoginUserStatus.WebError;
                    return;
                }
     
                this.UserProductPermission = userProductPermission;

                this.Dispatcher.Invoke(new Action(() =>
                {
                    label_ts.Content = "正在加载用户账户......";
                }));
                List<AccountViewModel> accounts = new List<AccountViewModel>();
                tresult=  AppLoginUser.LoginForPAccount(usercurrentproduct.ContractId, out accounts, out msg);
                if (tresult == null || tresult.Status != ServicesAPI.Model.Common.ResultStatus.Suceess)
                {
                    if (tresult != null && tresult.Status != ServicesAPI.Model.Common.ResultStatus.WebExceptionError)
                        LoginResult = Loading.ELoginUserStatus.WebError;
                    return;
                }
  
                this.Accounts = accounts;


                //更新user
                if (UpdateUserIndexHandler != null)
                {
                    UpdateUserIndexHandler.Invoke(this.User.Id);
                }

                //更新数据库
                if (!callBackUpdateDatabase(this.Accounts))
                {
                    // A failed database update leaves LoginResult at Error, which also makes the
                    // finally block release the mutex.
                    return;
                }
                // Only reached when every step has succeeded.
                LoginResult = Loading.ELoginUserStatus.Normal;
                isLoginSucess = true;
            }
            catch(Exception eee)
            {
                CommonLog.ServicesAPI.Print.Error("登录失败异常 LoadingUser" , eee);
                LoginResult = Loading.ELoginUserStatus.Error;
            }
            finally 
            {
                // Runs for every outcome, including early returns and caught exceptions.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                       
                        // When no new mutex was created, m was already closed and set to null, so
                        // there is nothing to release or keep.
                        if (bCreateNew)
                        {
                            if (!isLoginSucess)
                            {
                                if (m != null)
                                {
                                    // Released before Close so the name becomes free for a later
                                    // login by this user.
                                    m.ReleaseMutex();
                                    m.Close();
                                    m = null;
                                }
        
                            }
                            else
                            {
                                // On success the owned mutex is stored instead of released, so a
                                // second login for the same user and product finds the name taken.
                                ProductMutexConfig.BidBaiduUserMutex = m;
                            }
                        }
                 
                        // Set in every case, which closes the dialog; the outcome is carried only
                        // by LoginResult.
                        DialogResult = true;
                    }
                    catch(Exception e)
                    {
                        CommonLog.ServicesAPI.Print.Error("信号量释放异常 LoadingUser", e);
                    }
                   
                }));
            }
       
        }

        /// <summary>
        /// Groups the accounts' OutIds by PlatformCode without duplicates and passes them to
        /// UpdateDBHandler. For example, accounts (P1, "a"), (P1, "a"), (P2, "b") and (P1, "") give
        /// {P1: ["a"], P2: ["b"]}. Returns true when there is no handler, no account or no OutId to
        /// send. Otherwise it returns true only if the handler returns 0, and false after a logged
        /// exception.
        /// </summary>
        private bool callBackUpdateDatabase(List<AccountViewModel> accounts)
        {
            try
            {

                if (UpdateDBHandler != null && accounts != null && accounts.Count > 0)
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        label_ts.Content = "正在加载初始化数据......";
                    }));

                    Dictionary<PlatEnum, List<string>> userdatas = new Dictionary<PlatEnum, List<string>>();
               
                    foreach (AccountViewModel item in accounts)
                    {
                        // Accounts without an OutId are skipped.
                        if (string.IsNullOrEmpty(item.OutId))
                        { }
                        else if (userdatas.ContainsKey(item.PlatformCode))
                        {
                            if (!userdatas[item.PlatformCode].Contains(item.OutId))
                                userdatas[item.PlatformCode].Add(item.OutId);
                        }
                        else
                        {
                            userdatas[item.PlatformCode] = new List<string>();
                            userdatas[item.PlatformCode].Add(item.OutId);
                        }
                    }

                    if (userdatas.Count > 0)
                        return  UpdateDBHandler.Invoke(userdatas) == 0;
                }
                return true;
            }
            catch(Exception eeee){
                CommonLog.ServicesAPI.Print.Error("数据初始化失败:" , eeee);
                return false;
            }

        }

        /// <summary>
        /// Maps the decoded user to a login status. A null user or an Id of 0 or less gives Error.
        /// The Normal, Delete and Pause statuses map to their matching values. Any other status is
        /// logged and treated as Error.
        /// </summary>
        private ELoginUserStatus ValidUserInf(UserViewModel muser)
        {
            if (muser == null ||
                muser.Id <= 0)
            {
                CommonLog.ServicesAPI.Print.Error("用户loading 转换异常");
                return Loading.ELoginUserStatus.Error;
            }
            else if (muser.Status == ServicesAPI.Model.Common.UserStatus.Normal)
            {
                //用户可用
                return Loading.ELoginUserStatus.Normal;
            }
            else if (muser.Status == ServicesAPI.Model.Common.UserStatus.Delete)
            {
                CommonLog.ServicesAPI.Print.Error("用户登录失败 状态： delete");

                return Loading.ELoginUserStatus.Delete;
            }
            else if (muser.Status == ServicesAPI.Model.Common.UserStatus.Pause)
            {
                CommonLog.ServicesAPI.Print.Error("用户登录失败 状态： pause");
                return Loading.ELoginUserStatus.Pause;
            }
            else
            {
                CommonLog.ServicesAPI.Print.Error("用户状态异常 状态："+muser.Status);
                return Loading.ELoginUserStatus.Error;
            }
        }

        #region 结果

        /// <summary>
        /// Outcome of a loading attempt, read by the caller after the dialog closes; numbering
        /// starts at 1, so no member is 0.
        /// </summary>
        public enum ELoginUserStatus
        {
            /// <summary>
            /// 成功
            /// </summary>
            Normal = 1,
            /// <summary>
            /// 暂停
            /// </summary>
            Pause = 2,
            /// <summary>
            /// 删除
            /// </summary>
            Delete = 3,
            /// <summary>
            /// web返回错误
            /// </summary>
            WebError = 4,
            /// <summary>
            /// 数据异常
            /// </summary>
            Error = 5,
            /// <summary>
            /// 已登录
            /// </summary>
            IsLogined = 6
        }

        #endregion

    }
}
