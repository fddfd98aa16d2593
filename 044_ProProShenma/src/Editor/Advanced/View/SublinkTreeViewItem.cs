/*
 * Two WPF item types, one for a list and one for a tree, that carry plan and group identifiers and
 * display counts as dependency properties that item templates can bind to. SublinkTreeViewItem
 * also holds a database key, a parent link and an add command. Assigning its ItemType through the
 * CLR property also sets ItemIcon to a plan or group image.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Pro.Model;
using Pro.Model.TreeModels;

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>
    /// 第三级列表按钮
    /// </summary>
    public class SublinkListBoxItem : ListBoxItem
    {
        /// <summary>
        /// 计划uuid
        /// </summary>
        private string planUuid;

        /// <summary>
        /// 推广组uuid
        /// </summary>
        private string groupUuid;

        /// <summary>
        /// 计划UUID
        /// </summary>
        public string PlanUuid
        {
            get { return planUuid; }
            set { planUuid = value; }
        }

        /// <summary>
        /// 推广组UUID
        /// </summary>
        public string GroupUuid
        {
            get { return groupUuid; }
            set { groupUuid = value; }
        }

        #region 图片组数量

        //图片组数量
        public static readonly DependencyProperty PicNumProperty =
           DependencyProperty.RegisterAttached("PicNum", typeof(String), typeof(SublinkListBoxItem), new PropertyMetadata("0"));

        //图片组数量
        public string PicNum
        {
            // Counts are kept as strings, defaulting to "0", and are written with SetValue so that
            // bindings see the change.
            get { return (String)this.GetValue(PicNumProperty); }
            set { this.SetValue(PicNumProperty, value); }
        }
        #endregion
    }

    /// <summary>
    /// 第二级数列表按钮
    /// </summary>
    public class SublinkTreeViewItem : TreeViewItem
    {
        #region 推广组数量
        //推广组数量
        public static readonly DependencyProperty GroupNumProperty =
           DependencyProperty.RegisterAttached("GroupNum", typeof(String), typeof(SublinkTreeViewItem), new PropertyMetadata("0"));

        /// <summary>
        /// 推广组数量
        /// </summary>
        public string GroupNum
        {
            get { return (String)this.GetValue(GroupNumProperty); }
            set { this.SetValue(GroupNumProperty, value); }
        }
        #endregion

        #region 是否显示数量
        /// <summary>
        /// Registered without metadata, so VisibleNum reads false until it is set; the same holds
        /// for IsShowPicNum below.
        /// </summary>
        public static readonly DependencyProperty VisibleNumProperty =
           DependencyProperty.RegisterAttached("VisibleNum", typeof(Boolean), typeof(SublinkTreeViewItem));
        /// <summary>
        /// 是否显示数量
        /// </summary>
        public bool VisibleNum
        {
            get
            {
                return (bool)this.GetValue(VisibleNumProperty);
            }
            set
            {
                this.SetValue(VisibleNumProperty, value);
            }
        }
        #endregion

        #region 图片组数量
        //图片组数量
        public static readonly DependencyProperty PicNumProperty =
           DependencyProperty.RegisterAttached("PicNum", typeof(String), typeof(SublinkTreeViewItem), new PropertyMetadata("0"));

        //图片组数量
        public string PicNum
        {
            // This is separate from SublinkListBoxItem.PicNumProperty, because each is registered
            // with its own owner type.
            get { return (String)this.GetValue(PicNumProperty); }
            set { this.SetValue(PicNumProperty, value); }
        }
        #endregion

        #region 是否显示图片组数量
        //是否显示图片组数量
        public static readonly DependencyProperty IsShowPicNumProperty =
           DependencyProperty.RegisterAttached("IsShowPicNum", typeof(Boolean), typeof(SublinkTreeViewItem));

        //是否显示图片组数量
        public bool IsShowPicNum
        {
            get
            {
                return (bool)this.GetValue(IsShowPicNumProperty);
            }
            set
            {
                this.SetValue(IsShowPicNumProperty, value);
            }
        }
        #endregion

        #region Extbox相关属性的定义
        /// <summary>
        /// DataBase类型的定义
        /// </summary>
        public DBKey DBKey { get; set; }

        /// <summary>
        /// 树菜单的UUID
        /// </summary>
        public string ItemUuid { get; set; }

        /// <summary>
        /// 父级菜单
        /// </summary>
        public SublinkTreeViewItem ParentItem { get; set; }

        /// <summary>
        /// 树菜单的Icon
        /// </summary>
        public static readonly DependencyProperty ItemIconProperty =
           DependencyProperty.RegisterAttached("ItemIcon", typeof(BitmapImage), typeof(SublinkTreeViewItem));
        /// <summary>
        /// 菜单图标
        /// </summary>
        public BitmapImage ItemIcon
        {
            get
            {
                // There is no default icon; it stays null until set directly or through ItemType.
                return (BitmapImage)this.GetValue(ItemIconProperty);
            }
            set
            {
                this.SetValue(ItemIconProperty, value);
            }
        }

        /// <summary>
        /// 菜单增加命令
        /// </summary>
        public static readonly DependencyProperty CommandAddProperty =
           DependencyProperty.RegisterAttached("CommandAdd", typeof(MyRoutedCommand), typeof(SublinkTreeViewItem));
        /// <summary>
        /// 添加快捷键
        /// </summary>
        public MyRoutedCommand CommandAdd
        {
            get
            {
                // Stored like the other properties; nothing in this class invokes the command.
                return (MyRoutedCommand)this.GetValue(CommandAddProperty);
            }
            set
            {
                this.SetValue(CommandAddProperty, value);
            }
        }

        private bool _visibleNum = false;
        private bool _IsShowPicNum = false;
        private BitmapImage _itemicon;
        //冗余的实现的原因是取菜单类型时用的是菜单的类型，取的String的，没法写switch语句
        public TreeItemType IItemType
        {
            // Mirrors the last value assigned through ItemType's CLR setter.
            get { return _itemtype; }
        }
        private TreeItemType _itemtype;
        /// <summary>
        /// 菜单类型
        /// </summary>
        public static readonly DependencyProperty ItemTypeProperty =
           DependencyProperty.RegisterAttached("ItemType", typeof(TreeItemType), typeof(SublinkTreeViewItem));
        /// <summary>
        /// 菜单类型
        /// </summary>
        public TreeItemType ItemType
        {
            get
            {
                // Reads the dependency property, which can differ from IItemType when the value
                // was set with SetValue or by binding, since those bypass this setter.
                return (TreeItemType)this.GetValue(ItemTypeProperty);
            }
            set
            {
                this.SetValue(ItemTypeProperty, value);
                // Only assignments through this setter update IItemType and the icon.
                _itemtype = value;
                switch (value)
                {
                    case TreeItemType.推广计划:
                        // Icons are pack-relative URIs into the Pro.Resources assembly.
                        _itemicon = new BitmapImage(new Uri(@"/Pro.Resources;component/BaseResources/" + "png_tree_plan_default.png", UriKind.Relative));
                        break;
                    case TreeItemType.推广组:
                        _itemicon = new BitmapImage(new Uri(@"/Pro.Resources;component/BaseResources/" + "png_tree_group_default.png", UriKind.Relative));
                        break;
                    // For any other type, _itemicon keeps its previous value (null if never set)
                    // and is still written below, so an ItemIcon set earlier is overwritten;
                    // assign ItemIcon after ItemType to keep a custom icon.
                    default: break;
                }
                this.SetValue(ItemIconProperty, _itemicon);
            }
        }
        #endregion
    }
}
