using Pro.Analytics;
using Pro.Common;
using MelriRio;
using Pro.Log;
using Pro.RoutedProtocol;
using System;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pro.DeskTopVip {
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public class App : Application {
        Mutex m;
        private bool _contentLoaded;
        private string MutexCode = "zï.ŏrŎÈvʤʦʸ˘˖˪˺ΌΆΠΤΦҘ";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public App() {
            // GBK and the other code pages of .NET Framework, which the report files use.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            // UI线程未捕获异常处理事件（UI主线程）
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;

            // Task线程内未捕获异常处理事件
            System.AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            //初始化路由协议
            RoutedManager.Register();
            //初始化服务
            ServiceManage.Initialize();

            //初始化统计
            AnalyticsManager.Initialize();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStartup(StartupEventArgs e) {
            try {
                base.OnStartup(e);

                bool ret;
                m = new Mutex(true, MutexCode, out ret);
                if (!ret) {
                    MessageDialog.Show(Application.Current.MainWindow, "z¬.ŭrųvǏǍǟǱ˨ˢ˶˴΄ΊΙҁҏҜҞ٠ں۬۞", "z¬.ŭrųvǏǍǟǱ˨ˢ˶˴΄ΊΙҁҏҜ");

                    Environment.Exit(1);
                    return;
                }

                //字段：系统版本
                ProSystemConfig.ProVersion = Assembly.GetExecutingAssembly().GetName().Version;
                //字段：系统产品类型
                ProSystemConfig.ProType = ProTypeEnum.SearchDirector;

                AnalyticsManager.RecordOpenSoft();

            }
            catch (Exception ex) {
                MyLog.Windows.Print.Error("ÕĮÔ", ex);
                Environment.Exit(1);
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnExit(ExitEventArgs e) {
            AnalyticsManager.RecordCloseSoft();
            base.OnExit(e);
            if (m != null) {
                m.ReleaseMutex();
            }
        }
        #region ExceptionHanling

        //App_DispatcherUnhandledException方法拦截主线的异常，CurrentDomain_UnhandledException方法拦截未知线程的异常。
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            try {
                if (!(e.ExceptionObject is Exception))
                    return;
                AnalyticsManager.SetErrorMessages((Exception)e.ExceptionObject);
                HandleException((Exception)e.ExceptionObject);
            }
            catch (Exception ex) {
                HandleException(ex);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            try {
                AnalyticsManager.SetErrorMessages(e.Exception);
                this.HandleException(e.Exception);
                e.Handled = true;
            }
            catch (Exception ex) {
                this.HandleException(ex);
            }
        }

        /// <summary>
        /// 处理未到达Safe Code的异常
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleException(Exception ex) {
            //记录异常日志
            MyLog.Windows.Print.Error("Õļ÷ýâñø÷·\r", ex);
        }
        #endregion

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            this.StartupUri = new System.Uri("z±3Ÿ¨ş±ÿ±vźš˚˝˗Ο΅҅ҼҺҒҞ٤٩ۉ", System.UriKind.Relative);

            System.Uri resourceLocater = new System.Uri("z«,ž¦şªşųzŦķŪſŹ\u0378ϏϣϧϫϰϻҋҾҵҋҵ", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThreadAttribute()]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main() {
            DeskTopVip.App app = new DeskTopVip.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
