using System.Windows.Controls;
using Pro.Model.Permissions;
using Pro.ProIdeaSearch.Model;

namespace Pro.ProIdeaSearch.Control
{
    /// <summary>
    /// 选中创意的预览：标题、两行描述与显示网址
    /// </summary>
    public partial class IdeaView : UserControl
    {
        /// <summary>
        /// 创意拓展的权限
        /// </summary>
        public PIdeaSearch ideas;

        public IdeaView()
        {
            InitializeComponent();
        }

        public void SetIdea(MIdea idea)
        {
            if (idea == null || idea.Loading)
            {
                ClearView();
                return;
            }
            TextBlock_Title.Text = idea.IdeaTitle;
            TextBlock_Description1.Text = idea.Description1;
            TextBlock_Description2.Text = idea.Description2;
            TextBlock_ShowUrl.Text = idea.ShowUrl;
        }

        public void ClearView()
        {
            TextBlock_Title.Text = string.Empty;
            TextBlock_Description1.Text = string.Empty;
            TextBlock_Description2.Text = string.Empty;
            TextBlock_ShowUrl.Text = string.Empty;
        }
    }
}
