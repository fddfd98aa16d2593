/*
 * Dialog that edits three persisted flags through check boxes: the constructor loads them from
 * Settings.Default, and they are written back only when Sure is clicked.
 */
using System.Windows;
using Pro.DeskTopVip.Properties;
namespace Pro.DeskTopVip.Operation
{
    public partial class Closing : Pro.ProjectInterfaces.FixedWindow
    {
        public Closing()
        {
            this.InitializeComponent();
            base.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            // The noExit box is bound to SettingMinimizeValue.
            this.noExit.IsChecked = new bool?(Settings.Default.SettingMinimizeValue);
            this.Exit.IsChecked = new bool?(Settings.Default.SettingExitValue);
            this.IsTips.IsChecked = new bool?(Settings.Default.SettingTipsValue);
            this.Sure.Click += new RoutedEventHandler(this.Sure_Click);
            this.Cancel.Click += new RoutedEventHandler(this.Cancel_Click);
        }
        #region 取消
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // On a dialog shown with ShowDialog, this closes it and returns false to the caller,
            // leaving settings untouched.
            this.DialogResult = false;
        } 
        #endregion

        #region 确定
        private void Sure_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.SettingTipsValue = (bool)this.IsTips.IsChecked;
            Settings.Default.SettingExitValue = (bool)this.Exit.IsChecked;
            Settings.Default.SettingMinimizeValue = (bool)this.noExit.IsChecked;
            // Without Save the new values would last only for this run.
            Settings.Default.Save();
            this.DialogResult = true;
        } 
        #endregion
    }
}
