using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Genesis.SE5;

namespace Genesis.Forms
{
}
