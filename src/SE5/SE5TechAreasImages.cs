/*
 * Tech area icon sheet layout: tiles sized 36, fourteen per row, read from ResourceName.
 */
using System.Windows.Forms;


namespace Genesis.SE5
{
    static class SE5TechAreasImages
    {
        public const int ImageSize = 36;
        public const int ImagesPerRow = 14;

        public const string ResourceName = "Pictures\\UI\\Bmp_TechIcons.bmp";
    }
}
