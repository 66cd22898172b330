/*
 * Contract for a control that picks a stellar object by name, binds to game data and planet
 * images, and stores defaults.
 */
using System;
using System.Windows.Forms;
using SourceGrid2;
using Genesis.SE5;
using SGBaseTypes = SourceGrid2.Types;

namespace Genesis.Forms
{
    interface IStellarObjectSelectControl
    {
        void SetBinding(GameData gameData, ImageList planetImages);
        string SelectedObjectName { get; set; }
        event EventHandler ItemActivate;
        event EventHandler SelectedObjectNameChanged;
        void StoreDefaults();
    }
}
