/*
 * Planet image sheet layout: tiles sized 42, thirty per row, read from ResourceName.
 */
using System.Windows.Forms;


namespace Genesis.SE5
{
    static class SE5PlanetImages
    {
        public const int ImageSize = 42;
        public const int ImagesPerRow = 30;

        public const string ResourceName = "Pictures\\Planets\\Planets.bmp";
    }
}
