/*
 * Declares the quadrant-click event delegate and an enum of three click modes: SelectMulti,
 * SelectSimple and FireEvent.
 */
using System.Windows.Forms;
using Genesis.SE5;
using MethodInvoker = System.Windows.Forms.MethodInvoker;
using SourceGrid2;
using SGBaseTypes = SourceGrid2.Types;
using Genesis.Calc.Cartesian;

namespace Genesis.Forms
{
    internal delegate void QuadrantClickEventHandler(object sender, QuadrantClickEventArgs e);
    internal enum QuadrantClickMode
    {
        SelectMulti,
        SelectSimple,
        FireEvent,
    }
}
