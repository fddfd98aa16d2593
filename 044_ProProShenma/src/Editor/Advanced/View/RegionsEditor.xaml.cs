/*
 * Lets the user choose ad regions in one of three ways: all regions, the account's regions
 * (offered only by LoadPlanRegions), or an explicit set picked from a three-level checkbox tree.
 * The choice goes back through Tag, with DialogResult set to true. The caller constructs the
 * window with a DataType, calls LoadAccountRegions(string) or LoadPlanRegions before showing it,
 * and reads Tag afterwards. Each radio button's Checked handler rebuilds the tree bound to
 * RegionsTree. A stored choice is either a DisplayConvert sentinel string or a JSON array of
 * region names. StrRegions keeps the deserialized names so the tree can be re-checked whenever it
 * is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Xml;
using Pro.Common;
using MelriRio.TreeView;
using Pro.Error;
using Pro.Model.Enum;
using Pro.ProjectInterfaces;

namespace Pro.ProShenma.Editor.Advanced.View
{
    /// <summary>
    /// RegionsEditor.xaml 的交互逻辑
    /// </summary>
    public partial class RegionsEditor : FixedWindow
    {
        /// <summary>
        /// Region names deserialized from the incoming JSON; SetDisplayRegions re-checks these in
        /// every freshly built tree.
        /// </summary>
        private string[] _strRegions;

        /// <summary>
        /// Root node whose Children collection is bound to RegionsTree.ItemsSource; every Load
        /// method replaces it, which discards any earlier check states.
        /// </summary>
        private TreeNodeView myTreeNodes;

        /// <summary>
        /// Decides in ButtonSure_Click how an empty selection is reported: as all regions for
        /// Shenma, as account regions for Plan.
        /// </summary>
        private DataType _datatype;

        public RegionsEditor(DataType datatype)
        {
            _datatype = datatype;
            InitializeComponent();
        }

        public string[] StrRegions
        {
            get { return _strRegions; }
            set { _strRegions = value; }
        }

        /// <summary>
        /// 加载账户选择的地域
        /// </summary>
        /// <param name="strRegions"></param>
        public void LoadAccountRegions(string strRegions)
        {
            // The account-level editor has no "use account regions" choice, so that option is
            // hidden; strRegions must be non-null because Equals is called on it.
            RdbUseAccountRegions.Visibility = Visibility.Collapsed;
            StrRegions = MyJson.Deserialize<string[]>(strRegions);
            if (strRegions.Equals(DisplayConvert.strAllRegions))
            {
                RdbAllRegions.IsChecked = true;
                LoadAllRegions();
            }
            else
            {
                RdbSetRegions.IsChecked = true;
                SetDisplayRegions();
            }
        }

        public void LoadPlanRegions(string strRegions)
        {
            // The plan editor offers falling back to the account's regions, so the option is
            // shown.
            RdbUseAccountRegions.Visibility = Visibility.Visible;
            // Null or empty input returns before any radio button is checked or any tree is
            // loaded.
            if (string.IsNullOrEmpty(strRegions))
            {
                return;
            }
            // Three stored forms are handled: the all-regions sentinel, the account-regions
            // sentinel, or a JSON array of names that StrRegions receives before the tree is built
            // and checked.
            if (strRegions.Equals(DisplayConvert.strAllRegions))
            {
                RdbAllRegions.IsChecked = true;
                LoadAllRegions();
            }
            else
            {
                if (strRegions.Equals(DisplayConvert.strAccountRegions))
                {
                    RdbUseAccountRegions.IsChecked = true;
                    LoadAccountRegions();
                }
                else
                {
                    StrRegions = MyJson.Deserialize<string[]>(strRegions);
                    RdbSetRegions.IsChecked = true;
                    SetDisplayRegions();
                }
            }
        }
        
        /// <summary>
        /// 选择器的取消按钮的处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Closing without setting DialogResult makes ShowDialog return false and leaves Tag
            // untouched.
            Close();
        }

        /// <summary>
        /// 选择器的确定按钮的处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonSure_Click(object sender, RoutedEventArgs e)
        {
            string[] valueArrays;
            string strSelectValue = string.Empty;
            List<string> selectValueList = new List<string>();
            //所有地域选中的处理
            if (RdbAllRegions.IsChecked == true)
            {
                strSelectValue = DisplayConvert.strAllRegions;
            }
            //账户使用的地域选中的处理
            else if (RdbUseAccountRegions.IsChecked == true)
            {
                strSelectValue = DisplayConvert.strAccountRegions;
            }
            //设置地域选中的处理
            else if (RdbSetRegions.IsChecked == true)
            {
                //循环获取节点的值
                TreeNodeView treeViewCurrent = new TreeNodeView();
                // A throwaway root wraps the bound collection so GetSelectedValue can start from
                // the top-level nodes.
                treeViewCurrent.Children = RegionsTree.ItemsSource as ObservableCollection<TreeNodeView>;
                string strCurrentValue = "";
                strSelectValue = GetSelectedValue(treeViewCurrent, ref strCurrentValue);
                // GetSelectedValue yields names in "A;B;" form, so the trailing ';' leaves an
                // empty last element that is dropped below. Example: "X;Y;X;" splits into X, Y, X
                // and "", and ends up as the JSON array of X and Y.
                valueArrays = strSelectValue.Split(new char[] { ';' });
                if (valueArrays.Length > 0)
                {
                    foreach (string str in valueArrays)
                    {
                        if (!string.IsNullOrEmpty(str))
                        { 
                            selectValueList.Add(str);   
                        }

                    }
                    // De-duplicating and sorting make the same set of names give the same JSON
                    // string whatever order the tree produced them in, which matters for the
                    // string checks below.
                    selectValueList = selectValueList.Distinct().ToList();
                    selectValueList.Sort();
                    strSelectValue = MyJson.SerializeObject(selectValueList);
                }
                else
                {
                    strSelectValue = DisplayConvert.strAllRegions;
                }
            }
            // Shenma: a result whose hash equals MyTools.ShenmaAllRegionsHashCode, or an empty
            // array, is stored as the all-regions sentinel; anything else is stored as the JSON
            // itself.
            if (_datatype == DataType.Shenma)
            {
                if(strSelectValue.GetHashCode() == MyTools.ShenmaAllRegionsHashCode)
                {
                    this.Tag = DisplayConvert.strAllRegions;
                }else if (strSelectValue.Equals(@"[]"))

                    this.Tag = DisplayConvert.strAllRegions;

                else

                    this.Tag = strSelectValue;

                this.DialogResult = true;
                this.Close();
            }

            // Plan: the same hash check applies, but an empty array means falling back to the
            // account's regions. For any other DataType the window stays open and Tag is not set.
            if (_datatype == DataType.Plan)
            {
                // 全部地域
                if (strSelectValue.GetHashCode() == MyTools.ShenmaAllRegionsHashCode)
                {
                    this.Tag = DisplayConvert.strAllRegions;
                }
                    //账户投放地域
                else if (strSelectValue == "[]")
                {
                    this.Tag = DisplayConvert.strAccountRegions;
                }
                else
                {
                    this.Tag = strSelectValue;
                }

                this.DialogResult = true;
                this.Close();
            }
        }

      
        /// <summary>
        /// 清除错误提示
        /// </summary>
        private void ClearErroInf()
        {
            LabErrorInf.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 获取地域树中选中的节点
        /// </summary>
        /// <param name="myNodesView"></param>
        /// <param name="strSelectedValue"></param>
        /// <returns></returns>
        private string GetSelectedValue(TreeNodeView myNodesView, ref string strSelectedValue)
        {
            // Depth-first walk that appends "Name;" for each selected node into the ref
            // accumulator and also returns it.
            if (myNodesView != null)
            {
                foreach (TreeNodeView ctvCurrent in myNodesView.Children)
                {
                    // A checked node below province level is emitted whole and its children are
                    // not visited, so a checked city stands for all its counties.
                    if (ctvCurrent.IsChecked == true)
                    {
                        if (ctvCurrent.RegionsType != RegionsEnum.Country)
                        {
                            strSelectedValue = strSelectedValue + ctvCurrent.Name + ";";
                        }
                        else
                        {
                            GetSelectedValue(ctvCurrent, ref strSelectedValue);
                        }
                    }
                    else if (ctvCurrent.IsChecked == null && ctvCurrent.Count > 0)
                    {
                        GetSelectedValue(ctvCurrent, ref strSelectedValue);
                    }

                }
            }
            return strSelectedValue;
        }

        /// <summary>
        /// 载入账户使用的地域
        /// </summary>
        private void LoadAccountRegions()
        {
            // A single checked, disabled placeholder node shows the choice in the tree without
            // letting the user edit it; ButtonSure_Click never reads the tree for this option.
            myTreeNodes = new TreeNodeView();
            TreeNodeView checkBoxTreeView = new TreeNodeView(myTreeNodes);
            checkBoxTreeView.Name = "账户投放地域";
            checkBoxTreeView.IsChecked = true;
            checkBoxTreeView.IsEnabled = false;
            myTreeNodes.Add(checkBoxTreeView);
            RegionsTree.ItemsSource = myTreeNodes.Children;

        }

        /// <summary>
        /// 载入全部地域
        /// </summary>
        private void LoadAllRegions()
        {
            // Same placeholder pattern as LoadAccountRegions, used for the all-regions option.
            myTreeNodes = new TreeNodeView();
            TreeNodeView checkBoxTreeView = new TreeNodeView(myTreeNodes);
            checkBoxTreeView.Name = "全部地域";
            checkBoxTreeView.IsChecked = true;
            checkBoxTreeView.IsEnabled = false;
            myTreeNodes.Add(checkBoxTreeView);
            RegionsTree.ItemsSource = myTreeNodes.Children;

        }

        /// <summary>
        /// 载入设置的地域
        /// </summary>
        private void LoadSetRegions()
        {
            myTreeNodes = new TreeNodeView();
            //获取节点资源文件
            string strRegionsXmlContent = Properties.Strings.ShenmaEnum_Regions_Location;

            XmlDocument docXml = new XmlDocument();

            docXml.InnerXml = strRegionsXmlContent;

            XmlNodeList regionsNodesList = docXml.GetElementsByTagName("Regions");

            if (regionsNodesList.Count > 0)
            {
                // 循环获取所有省的信息
                foreach (XmlNode provise in regionsNodesList[0].ChildNodes)
                {
                    XmlElement proviseNode = provise as XmlElement;

                    TreeNodeView firstCheckBox = new TreeNodeView(myTreeNodes);
                    firstCheckBox.Name = proviseNode.GetAttribute("Name");
                    // Province codes are read from the "id" attribute, while city and county codes
                    // come from "Code".
                    firstCheckBox.Code = proviseNode.GetAttribute("id");

                    // RegionsType drives GetSelectedValue: Country nodes are expanded, while
                    // Parent and Inherite nodes are emitted by name.
                    firstCheckBox.RegionsType = RegionsEnum.Country;
                    // Nodes are editable only if the set-regions option is already checked when
                    // the tree is built, which is the case when RdbSetRegions_Checked reaches this
                    // through SetDisplayRegions.
                    firstCheckBox.IsEnabled = RdbSetRegions.IsChecked == true ? true : false;

                    // 循环获取每个省的所有市的信息
                    foreach (XmlNode city in provise.ChildNodes)
                    {
                        XmlElement cityNode = city as XmlElement;
                        TreeNodeView secondCheckBox = new TreeNodeView(firstCheckBox);
                        secondCheckBox.Name = cityNode.GetAttribute("Name");
                        secondCheckBox.Code = cityNode.GetAttribute("Code");

                        secondCheckBox.RegionsType = RegionsEnum.Parent;
                        secondCheckBox.IsEnabled = RdbSetRegions.IsChecked == true ? true : false;

                        // 循环获取某个市下面所有的区域的信息
                        foreach (XmlNode county in city.ChildNodes)
                        {
                            XmlElement countyNode = county as XmlElement;
                            TreeNodeView thirdCheckBox = new TreeNodeView(secondCheckBox);
                            thirdCheckBox.Name = countyNode.GetAttribute("Name");
                            thirdCheckBox.Code = countyNode.GetAttribute("Code");

                            thirdCheckBox.RegionsType = RegionsEnum.Inherite;

                            thirdCheckBox.IsEnabled = RdbSetRegions.IsChecked == true ? true : false;
                            // Each child is appended before its parent is attached, so a parent
                            // enters the tree complete.
                            secondCheckBox.Append(thirdCheckBox);
                        }
                        firstCheckBox.Append(secondCheckBox);
                    }
                    myTreeNodes.Append(firstCheckBox);
                }
            }
            // Rebinding replaces the tree's items, so earlier checks are lost; SetDisplayRegions
            // reapplies StrRegions afterwards.
            RegionsTree.ItemsSource = myTreeNodes.Children;
        }

        /// <summary>
        /// “全部地域”的单机处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RdbAllRegions_Checked(object sender, RoutedEventArgs e)
        {
            LoadAllRegions();
            ClearErroInf();
        }

        /// <summary>
        /// “设置地域”的单机处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RdbSetRegions_Checked(object sender, RoutedEventArgs e)
        {
            // The tree is rebuilt and the stored names re-checked every time this option is
            // chosen, so checks the user made on an earlier visit give way to StrRegions.
            RegionsTree.IsEnabled = true;
            SetDisplayRegions();
            ClearErroInf();
        }

        /// <summary>
        /// “使用账户投放地域”的单机处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RdbUseAccountRegions_Checked(object sender, RoutedEventArgs e)
        {
            LoadAccountRegions();
        }

        /// <summary>
        /// 设置选中状态
        /// </summary>
        private void SetDisplayRegions()
        {
            // Order matters: SetRegions searches myTreeNodes, so the tree must be built first.
            LoadSetRegions();
            SetRegions(StrRegions);
        }

        /// <summary>
        /// 设置错误提示
        /// </summary>
        /// <param name="vResult"></param>
        private void SetErrosInf(ValidResult vResult)
        {
            SetLableStyle(LabErrorInf, vResult.Message);
        }

        /// <summary>
        /// 设置Lable的样式
        /// </summary>
        /// <param name="myLabel"></param>
        /// <param name="message"></param>
        private void SetLableStyle(Label myLabel, string message)
        {
            // Shows the message in red; ClearErroInf collapses the label again.
            myLabel.Visibility = Visibility.Visible;
            myLabel.Foreground = Brushes.Red;
            myLabel.Content = message;
        }


        /// <summary>
        /// 设置选择的地域在树中为选中状态
        /// </summary>
        /// <param name="Regions"></param>
        private void SetRegions(string[] Regions)
        {
            // Null names (nothing deserialized yet) leave the tree unchecked.
            if (Regions == null)
            {
                return;
            }
            for (int i = 0; i < Regions.Length; i++)
            {
                // Each name is searched from the root, so n names over a tree of m nodes cost up
                // to n times m visits.
                SetTreeNodeValue(myTreeNodes, Regions[i]);
            }
        }

        /// <summary>
        /// 递归设置选中状态的树节点
        /// </summary>
        /// <param name="myNodesView"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private string SetTreeNodeValue(TreeNodeView myNodesView, string strValue)
        {
            // An empty string tells the recursive caller that nothing was found.
            string strSelectedValue = "";

            if (myNodesView != null)
            {
                foreach (TreeNodeView ctvCurrent in myNodesView.Children)
                {
                    // Matching is by display name, and only the first match in the whole tree is
                    // checked (the one the name stands for, as RegionManagerV3.GetRegionItemByName
                    // reads it); the returned name tells the callers above to stop.
                    if (ctvCurrent.Name == strValue)
                    {
                        ctvCurrent.IsChecked = true;
                        strSelectedValue = strValue;
                        break;
                    }
                    else
                    {
                        // Leaf nodes are not descended into, and a match found in a subtree stops
                        // the loop at this level too.
                        if (ctvCurrent.Children.Count > 0)
                        {
                            strSelectedValue = SetTreeNodeValue(ctvCurrent, strValue);
                            if (strSelectedValue != "") break;
                        }
                    }
                }
            }
            return strSelectedValue;
        }

        /// <summary>
        /// 窗体装载时的处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
