/*
 * Once the control has loaded, fills the TextBlock_Idea text block with a sample ad: a title line,
 * a description line and a link whose target is ProSystemConfig.ProWebUrl.
 */
using System.Windows.Controls;
using System.Windows.Documents;
using Pro.Common;

namespace Pro.ProIdeaSearch.Control
{
    /// <summary>
    /// DemoView.xaml 的交互逻辑
    /// </summary>
    public partial class DemoView : UserControl
    {
        public DemoView()
        {
            InitializeComponent();
            this.Loaded += DemoView_Loaded;
        }

        void DemoView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Run r1 = new Run("品众精准大师-免费使用!极速竞价!");
            Run r2 = new Run("精准极速的调价软件免费给你使用!品众精准大师智能调价快速锁定排名!");
            // The link text is fixed; only NavigateUri comes from configuration.
            Hyperlink r3 = new Hyperlink(new Run("bidtool.example"));
            r3.NavigateUri = new System.Uri(ProSystemConfig.ProWebUrl);
            this.TextBlock_Idea.Inlines.Add(r1);
            // The LineBreak inlines put the title, the description and the link on separate lines.
            this.TextBlock_Idea.Inlines.Add(new LineBreak());
            this.TextBlock_Idea.Inlines.Add(r2);
            this.TextBlock_Idea.Inlines.Add(new LineBreak());
            this.TextBlock_Idea.Inlines.Add(r3);
        }
    }
}
