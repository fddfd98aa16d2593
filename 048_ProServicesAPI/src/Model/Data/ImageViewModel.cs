using System;
using System.IO;

namespace Pro.ServicesAPI.Model.Data
{
    /// <summary>
    /// A picture code: its key, sent back with the typed code, and the picture (base64).
    /// </summary>
    public class ImageViewModel
    {
        public string Key { get; set; }

        public string Image { get; set; }

        /// <summary>
        /// The picture, or null when there is none.
        /// </summary>
        public System.Drawing.Image GetImage()
        {
            if (string.IsNullOrEmpty(Image))
                return null;
            return System.Drawing.Image.FromStream(new MemoryStream(Convert.FromBase64String(Image)));
        }
    }
}
