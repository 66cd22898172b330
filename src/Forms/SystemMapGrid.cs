/*
 * Declares the system-click event delegate and its two click modes, Select and FireEvent.
 */
using Genesis.SE5;
using SourceGrid2;
using System.Windows.Forms;
using Genesis.Calc.Cartesian;

namespace Genesis.Forms
{
    internal delegate void SystemClickEventHandler(object sender, SystemClickEventArgs e);
    internal enum SystemClickMode
    {
        Select,
        FireEvent,
    }
}
