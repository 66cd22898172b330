/*
 * Provides a modal property-grid editor that replaces a stellar object's type name with one picked
 * in a selection form. The editor holds no game data of its own; each edit raises the static
 * GetEditorBinding event, whose handlers fill the event args with the game data and planet image
 * list the form needs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using SourceGrid2;
using Genesis.SE5;
using Genesis.Forms;

namespace Genesis.SE5
{
    /// <summary>
    /// Filled in by GetEditorBinding handlers; both properties stay null unless a handler sets
    /// them.
    /// </summary>
    internal class GetEditorBindingEventArgs : EventArgs
    {
        private GameData _gameData = null;
        private ImageList _planetImages = null;

        public GetEditorBindingEventArgs()
            : base()
        {
        }

        public GameData GameData
        {
            get { return _gameData; }
            set { _gameData = value; }
        }

        public ImageList PlanetImages
        {
            get { return _planetImages; }
            set { _planetImages = value; }
        }
    }

    internal class StellarObjectTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Static, so one set of handlers serves every editor instance; all handlers receive the
        /// same args, and the last one to set a property wins.
        /// </summary>
        private static GetEditorBindingEventHandler _getEditorBinding;
        public static event GetEditorBindingEventHandler GetEditorBinding
        {
            add { _getEditorBinding += value; }
            remove { _getEditorBinding -= value; }
        }

        public StellarObjectTypeEditor()
            : base()
        {               
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no handler, or with either binding left null, the value comes back unchanged; a
            // missing editor service returns null instead.
            if (_getEditorBinding != null)
            {
                GetEditorBindingEventArgs args = new GetEditorBindingEventArgs();
                _getEditorBinding(this, args);
                if (args.GameData != null && args.PlanetImages != null)
                {
                    IWindowsFormsEditorService editor;
                    editor = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                    if (editor == null)
                        return null;

                    // Casts the edited instance to StellarObject; the form receives that object's
                    // physical type and current type name.
                    StellarObject sObj = (StellarObject)context.Instance;

                    Genesis.Forms.SelectObjectSingleForm form = new Genesis.Forms.SelectObjectSingleForm(args.GameData, args.PlanetImages, sObj.StellarObjectType.PhysicalType);
                    form.SelectedObjectName = sObj.StellarObjectType.Name;
                    // Cancelling keeps the original value; OK replaces it with the chosen name.
                    if (editor.ShowDialog(form) == DialogResult.OK)
                    {
                        value = form.SelectedObjectName;
                    }
                    form.Dispose();
                }
            }

            return value;
        }
    }
}
