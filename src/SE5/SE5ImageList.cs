using System.Drawing;
using System.Windows.Forms;

namespace Genesis.SE5
{
    /// <summary>
    /// The tiles of a sprite sheet as an ImageList: square tiles of one size, a given number to a
    /// row, read left to right and top to bottom.
    /// </summary>
    internal class SE5ImageList
    {
        private SE5Resources _resources;
        private string _path;
        private int _imageSize;
        private int _imagesPerRow;
        private Color _transparentColor;
        private ImageList _imageList;

        public SE5ImageList(SE5Resources resources, string path, int imageSize, int imagesPerRow, Color transparentColor)
        {
            _resources = resources;
            _path = path;
            _imageSize = imageSize;
            _imagesPerRow = imagesPerRow;
            _transparentColor = transparentColor;
        }

        /// <summary>
        /// Cuts the sheet on the first call; later calls give the same list.
        /// </summary>
        public ImageList GetImageList()
        {
            if (_imageList == null)
            {
                Bitmap sheet = (Bitmap)_resources.GetResource(_path);
                ImageList imageList = new ImageList();
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.ImageSize = new Size(_imageSize, _imageSize);
                imageList.TransparentColor = _transparentColor;
                int columns = System.Math.Min(_imagesPerRow, sheet.Width / _imageSize);
                for (int row = 0; row < sheet.Height / _imageSize; row++)
                {
                    for (int column = 0; column < columns; column++)
                    {
                        Rectangle tile = new Rectangle(column * _imageSize, row * _imageSize, _imageSize, _imageSize);
                        imageList.Images.Add(sheet.Clone(tile, sheet.PixelFormat));
                    }
                }
                _imageList = imageList;
            }
            return _imageList;
        }
    }
}
