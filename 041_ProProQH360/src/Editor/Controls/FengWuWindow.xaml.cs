using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;
using Pro.API.QH360;
using Pro.API.QH360.Model;
using Pro.Common;
using MelriRio;
using MelriRio.Component;
using Pro.Log;
using Pro.Model.QH360;

namespace Pro.ProQH360.Editor.Controls
{
    /// <summary>
    ///     FengWuWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FengWuWindow : UserControl
    {
        private List<FW_Windows> _windows;

        /// <summary>
        ///     模型数据
        /// </summary>
        public VFengWu Fw = new VFengWu();

        private bool product4;

        private bool loaded;

        /// <summary>
        ///     初始化界面
        /// </summary>
        public FengWuWindow()
        {
            InitializeComponent();

            Loaded += FengWuWindow_Loaded;

            Button_ChangeImage1.Click += Button_ChangeImage_Click;
            Button_ChangeImage2.Click += Button_ChangeImage_Click;
            Button_ChangeImage3.Click += Button_ChangeImage_Click;
            Button_ChangeImage4.Click += Button_ChangeImage_Click;

            Button_Add.Click += Button_Add_Click;
            Button_Delete.Click += Button_Delete_Click;
        }

        /// <summary>
        /// Hiding the fourth slot only clears the flag and the panel's visibility; its text boxes,
        /// image and button Tag keep their values, so pressing Add again shows the same data and
        /// GetFwModel will include it again.
        /// </summary>
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            product4 = false;
            Grid_Product4.Visibility = Visibility.Hidden;
            Button_Add.Visibility = Visibility.Visible;
        }

        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            product4 = true;
            Grid_Product4.Visibility = Visibility.Visible;
            Button_Add.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// All four image buttons share this handler; it opens the image picker, updates that
        /// slot's preview and stores the picked path in the button's Tag for CreateWindow to read
        /// later.
        /// </summary>
        private void Button_ChangeImage_Click(object sender, RoutedEventArgs e)
        {
            var tg = sender as ToggleButton;

            try
            {
                BitmapImage img = null;
                var selector = new ImageSelector(ProSystemConfig.ProSubImagePath, 121, 75);
                selector.Owner = Application.Current.MainWindow;
                // Only a confirmed selection builds a preview bitmap; otherwise img stays null and
                // the matching slot's preview is cleared by the switch below.
                if (selector.ShowDialog().Value)
                {
                    img = new BitmapImage(new Uri(selector.GetTargetImage(), UriKind.Absolute));
                }
                // The Tag is set from the selector whether or not the dialog was confirmed, and
                // CreateWindow gives a non-null Tag priority over the image stored in the loaded
                // content.
                tg.Tag = selector.GetTargetImage();
                // The slot is chosen by the button's Name, so a button renamed in XAML matches no
                // case and only its Tag changes.
                switch (tg.Name)
                {
                    case "Button_ChangeImage1":
                        Image_Source1.Source = img;
                        break;
                    case "Button_ChangeImage2":
                        Image_Source2.Source = img;
                        break;
                    case "Button_ChangeImage3":
                        Image_Source3.Source = img;
                        break;
                    case "Button_ChangeImage4":
                        Image_Source4.Source = img;
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// WPF can raise Loaded again each time the control re-enters the visual tree; the flag
        /// keeps LoadData to the first time so later loads do not overwrite the user's edits.
        /// </summary>
        private void FengWuWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (!loaded)
            {
                LoadData();
                loaded = true;
            }
        }

        /// <summary>
        ///     加载数据
        /// </summary>
        private void LoadData()
        {
            // With empty Content nothing is parsed, _windows stays null and all slots keep their
            // blank XAML defaults.
            if (!string.IsNullOrEmpty(Fw.Content))
            {
                //创建反序列化对象
                _windows = MyJson.Deserialize<List<FW_Windows>>(Fw.Content);
                if (_windows == null || _windows.Count == 0)
                {
                    return;
                }
                // Entries map by index to slots 1 to 4 and any entries past the fourth are
                // ignored; for example, four entries fill every slot and the fourth also makes the
                // optional slot visible.
                for (int i = 0; i < _windows.Count; i++)
                {
                    FW_Windows item = _windows[i];
                    if (i == 0)
                    {
                        ItemName1.Text = item.title;
                        ItemDesc1.Text = item.description;
                        ItemURL1.Text = item.url;
                        Image_Source1.Source = GetImage(item.image);
                    }
                    if (i == 1)
                    {
                        ItemName2.Text = item.title;
                        ItemDesc2.Text = item.description;
                        ItemURL2.Text = item.url;
                        Image_Source2.Source = GetImage(item.image);
                    }
                    if (i == 2)
                    {
                        ItemName3.Text = item.title;
                        ItemDesc3.Text = item.description;
                        ItemURL3.Text = item.url;
                        Image_Source3.Source = GetImage(item.image);
                    }
                    if (i == 3)
                    {
                        ItemName4.Text = item.title;
                        ItemDesc4.Text = item.description;
                        ItemURL4.Text = item.url;
                        Image_Source4.Source = GetImage(item.image);
                        // The Add handler is called directly with null arguments, which it does
                        // not use, so the fourth slot is shown and the product4 flag is set.
                        Button_Add_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        ///     获取image
        /// </summary>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private BitmapImage GetImage(string base64Str)
        {
            BitmapImage bitmap = null;
            try
            {
                // Stored images are either a web address, loaded by URI, or Base64 image data
                // decoded in memory; a null string or invalid Base64 throws and is turned into a
                // null result by the catch below.
                if (base64Str.StartsWith("http://") || base64Str.StartsWith("https://"))
                {
                    bitmap = new BitmapImage(new Uri(base64Str, UriKind.RelativeOrAbsolute));
                }
                else
                {
                    byte[] bytes = Convert.FromBase64String(base64Str);
                    bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // The MemoryStream is not disposed, since without BitmapCacheOption.OnLoad the
                    // bitmap may still read from it after EndInit.
                    bitmap.StreamSource = new MemoryStream(bytes);
                    bitmap.EndInit();
                }
            }
            catch
            {
                bitmap = null;
            }
            return bitmap;
        }

        /// <summary>
        ///     创建商品
        /// </summary>
        /// <param name="name"></param>
        /// <param name="des"></param>
        /// <param name="url"></param>
        /// <param name="btn"></param>
        /// <param name="base64Str"></param>
        /// <returns></returns>
        private FW_Windows CreateWindow(MyTextBox name, MyTextBox des, MyTextBox url, ToggleButton btn, string base64Str = "")
        {
            // Text fields are trimmed but not checked, so empty title, description or URL values
            // pass through as empty strings.
            var win = new FW_Windows
                {
                    title = name.Text.Trim(),
                    description = des.Text.Trim(),
                    url = url.Text.Trim(),
                };

            // Image precedence: a file picked this session (path in Tag) is read and
            // Base64-encoded; otherwise the previously stored image string is reused; if neither
            // exists, image is left unset.
            if (btn.Tag != null)
            {
                try
                {
                    win.image = Convert.ToBase64String(File.ReadAllBytes(btn.Tag as string));
                }
                catch (Exception)
                {
                    // When the picked file cannot be read, the window is returned without an image
                    // and the stored image passed in is not used in its place.
                    return win;
                }
            }
            else if (!string.IsNullOrEmpty(base64Str))
            {
                win.image = base64Str;
            }
            return win;
        }

        /// <summary>
        ///     或许FW列表模型
        /// </summary>
        /// <returns></returns>
        public List<FW_Windows> GetFwModel()
        {
            // Slots 1 to 3 are always built and added in order; slot 4 is added only when the
            // optional panel is shown.
            var wins = new List<FW_Windows>();
            //必须包含默认3个必选widows
            var p = 0;
            var img = "";
            if (_windows != null && _windows.Count > 0)
            {
                // Slot n reuses _windows[n-1].image, so positions must line up with LoadData; for
                // example, content with two entries gives slot 3 an empty string, leaving it
                // imageless unless a new file is picked.
                img = _windows[0].image;
            }
            FW_Windows w1 = CreateWindow(ItemName1, ItemDesc1, ItemURL1, Button_ChangeImage1, img);
            if (w1 != null)
            {
                p++;
                wins.Add(w1);
            }
            else
            {
                Label_Error1.Content = "商品1信息需完善";
            }

            img = "";
            if (_windows != null && _windows.Count > 1)
            {
                img = _windows[1].image;
            }
            FW_Windows w2 = CreateWindow(ItemName2, ItemDesc2, ItemURL2, Button_ChangeImage2, img);
            if (w2 != null)
            {
                p++;
                wins.Add(w2);
            }
            else
            {
                Label_Error2.Content = "商品2信息需完善";
            }

            img = "";
            if (_windows != null && _windows.Count > 2)
            {
                img = _windows[2].image;
            }
            FW_Windows w3 = CreateWindow(ItemName3, ItemDesc3, ItemURL3, Button_ChangeImage3, img);
            if (w3 != null)
            {
                p++;
                wins.Add(w3);
            }
            else
            {
                Label_Error3.Content = "商品3信息需完善";
            }

            //必须要修改过才保存
            if (product4)
            {
                // The same slot-index lookup as above, for the fourth entry.
                img = "";
                if (_windows != null && _windows.Count > 3)
                {
                    img = _windows[3].image;
                }
                FW_Windows w4 = CreateWindow(ItemName4, ItemDesc4, ItemURL4, Button_ChangeImage4, img);
                if (w4 != null)
                {
                    wins.Add(w4);
                }
            }
            return wins;
        }

        /// <summary>
        ///     获取图片
        /// </summary>
        /// <param name="downUrl"></param>
        /// <returns></returns>
        private string DownLoadOnlineImg(string downUrl)
        {
            // Downloads the resource at downUrl and returns its bytes as a Base64 string, the same
            // form GetImage decodes for stored images.
            HttpWebRequest request = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(downUrl);
                // HttpWebRequest.Timeout is in milliseconds.
                request.Timeout = 360000; //6分钟
                // Setting Proxy to null makes the request bypass the system proxy; when the
                // setting is on, the default proxy stays in place.
                if (!MyConfig.IsSysProxy)
                {
                    request.Proxy = null;
                }
                // The response is read in 1024-byte chunks and each chunk's bytes are appended to
                // the list until Read returns 0, which marks the end of the stream.
                var list = new List<byte>();
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        var bytes = new byte[1024];
                        int size = 0;
                        size = stream.Read(bytes, 0, 1024);
                        while (size > 0)
                        {
                            for (int k = 0; k < size; k++)
                            {
                                list.Add(bytes[k]);
                            }
                            size = stream.Read(bytes, 0, 1024);
                        }
                    }
                    response.Close();
                }
                return Convert.ToBase64String(list.ToArray());
            }
            catch (WebException wex)
            {
                // Web errors are logged with their status and rethrown to the caller, while any
                // other failure aborts the request and falls through to return an empty string.
                MyLog.Bll.Print.Error("错误状态：" + wex.Status + ",错误信息：" + wex.Message, wex);
                throw wex;
            }
            catch (Exception)
            {
                if (request != null)
                {
                    request.Abort();
                    request = null;
                }
            }
            return "";
        }
    }
}
