/*
 * Ship set image sheet layout: tiles sized 42, nine per row, read from ResourceName.
 */
using System.Windows.Forms;

namespace Genesis.SE5
{
    static class SE5ShipSetImages
    {
        public const int ImageSize = 42;
        public const int ImagesPerRow = 9;

        public const string ResourceName = "Empires\\Jraenar\\Jraenar_ShipSet.bmp";
    }
}
