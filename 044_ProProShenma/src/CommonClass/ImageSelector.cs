/*
 * Lets the user pick a PNG or JPEG file and accepts it only when its pixel size matches the
 * requested width and height exactly and its file is no larger than weight thousand bytes. The
 * dialog reopens after each rejected file, and the method returns the chosen path, or an empty
 * string when the user cancels.
 */
using System;
using Microsoft.Win32;
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace Pro.ProShenma.CommonClass
{
    public class ImageSelector
    {
        /// <summary>
        /// 选择图片
        /// </summary>
        /// <param name="width">图片宽度</param>
        /// <param name="height">图片高度</param>
        /// <param name="weight">图片大小</param>
        /// <returns>图片路径</returns>
        public static string Selctor(int width, int height, int weight)
        {
            string path = "";
            Microsoft.Win32.OpenFileDialog ofg = new OpenFileDialog();
            ofg.RestoreDirectory = true;
            ofg.DefaultExt = ".jpg";
            ofg.Filter = "图像文件(*.png,*.jpeg,*.jpg)|*.png;*.jpg;*.jpeg";
            ofg.RestoreDirectory = true;

            // Loops until an image passes the checks or the dialog is cancelled; a rejected file
            // shows a message and reopens the dialog.
            while (ofg.ShowDialog() == true)
            {
                BitmapImage BIt = new BitmapImage(new Uri(ofg.FileName));

                double picWidth = Math.Round(BIt.Width);
                double picHeight = Math.Round(BIt.Height);
                double dpiX = Math.Round(BIt.DpiX);
                double dpiY = Math.Round(BIt.DpiY);

                double localDpiX = 96;
                double localDpiY = 96;
                try
                {
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        localDpiX = Math.Round(g.DpiX);
                        localDpiY = Math.Round(g.DpiY);
                    }
                }
                catch (Exception)
                {
                    localDpiX = 96;
                    localDpiY = 96;
                }

                //获取与PC的dpi对比比率
                if (dpiX != 96 || dpiY != 96)
                {
                    // BitmapImage.Width is in 1/96-inch units, so scaling by the file's DPI
                    // restores pixels: a 300 px image at 144 DPI reports 200, and 200 / 96 × 144 =
                    // 300.
                    picWidth = picWidth / 96.0 * dpiX;
                    picHeight = picHeight / 96.0 * dpiY;
                }

                // weight counts kilobytes of 1000 bytes, so weight 50 allows at most 50,000 bytes;
                // the long literal keeps the product from overflowing int.
                if (Math.Round(picWidth) != width
                    || Math.Round(picHeight) != height
                    || new FileInfo(ofg.FileName).Length > weight * 1000L)
                {
                    var msg = string.Format("该图片尺寸或大小不正确,请选择{0}*{1}且体积小于{2}k的图片文件.", width, height, weight);
                    MelriRio.MessageDialog.Show(System.Windows.Application.Current.MainWindow, msg);
                }
                else
                {
                    path = ofg.FileName;
                    break;
                }
            }
            return path;
        }
    }
}
