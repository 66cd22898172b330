using System;
using System.Linq;
using System.Windows.Forms;
using Genesis.SE5;
using Genesis.SE5.Data;

namespace Genesis.Forms
{
    /// <summary>
    /// Defines a user control that manages the settings which search definitions
    /// to use when picking planets.
    /// </summary>
    internal partial class SelectPlanetControl : UserControl, IStellarObjectSelectControl
    {
        #region IStellarObjectSelectControl

        /// <summary>
        /// Overriden. See <see cref="IStellarObjectSelectControl"/>
        /// </summary>
        public event EventHandler SelectedObjectNameChanged
        {
            add { _listObjects.SelectedObjectNameChanged += value; }
            remove { _listObjects.SelectedObjectNameChanged -= value; }
        }

        /// <summary>
        /// Overriden. See <see cref="IStellarObjectSelectControl"/>
        /// </summary>
        public event EventHandler ItemActivate
        {
            add { _listObjects.ItemActivate += value; }
            remove { _listObjects.ItemActivate -= value; }
        }

        /// <summary>
        /// Overriden. See <see cref="IStellarObjectSelectControl"/>
        /// </summary>
        public string SelectedObjectName
        {
            get
            {
                return _listObjects.SelectedObjectName;
            }

            set
            {
                // Before SetBinding has run there is no game data, and the assignment is ignored
                // entirely.
                if (_gameData != null)
                {
                    foreach (StellarObjectType sot in _gameData.StellarObjectTypes)
                    {
                        if (sot.Name == value)
                        {
                            // Setting _updating stops the three SelectedIndex assignments below from
                            // each running SetToSelection and repopulating the list; it is cleared
                            // before the single call that follows.
                            _updating = true;

                            // A missing or unlisted size selects "Any" at index 0, since IndexOf's
                            // -1 would make SetToSelection index the item list with -1.
                            _listAtmos.SelectedIndex = _listAtmos.Items.IndexOf(Enums.AsString(sot.PlanetAtmos));
                            _listComp.SelectedIndex = _listComp.Items.IndexOf(Enums.AsString(sot.PlanetComp));
                            _listSize.SelectedIndex = Math.Max(0, _listSize.Items.IndexOf(sot.StellarSize ?? "Any"));

                            _updating = false;

                            SetToSelection();
                            break;
                        }
                    }

                    // The name is applied after the filters are reset, so the matching planet is
                    // present in the freshly populated list when it is selected.
                    _listObjects.SelectedObjectName = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// These defaults are static, so every instance shares them and they last for the life of
        /// the process once StoreDefaults runs.
        /// </summary>
        private static int DefaultSizeIndex = 3;
        private static int DefaultAtmosIndex = 3;
        private static int DefaultCompIndex = 1;
        private static string DefaultSelection = null;

        private bool _updating;
        /// <summary>
        /// "Any" is the sentinel for no size filter; it matches the first entry SetBinding adds to
        /// the size list.
        /// </summary>
        private string _selectedSize = "Any";
        private PlanetAtmosphere _selectedAtmos;
        private PlanetComposition _selectedComp;
        private GameData _gameData;

        /// <summary>
        /// Creates an uninitialized planet selection control.
        /// </summary>
        public SelectPlanetControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds this control to a game data instance and a list of images to pick from.
        /// </summary>
        /// <param name="gameData"></param>
        /// <param name="planetImages"></param>
        public void SetBinding(GameData gameData, ImageList planetImages)
        {
            // The flag stays set while the lists are filled and defaults chosen, so filling and
            // selecting do not trigger a populate each time.
            _updating = true;

            _gameData = gameData;

            _listObjects.SetBinding(gameData, planetImages);
            _listObjects.Filter = FilterObject;

            var allSizes = gameData.GetSizes(StellarObjectPhysicalType.Planet);

            _listSize.BeginUpdate();
            _listSize.Items.Clear();
            // "Any" occupies index 0, so the real sizes start at index 1 and a stored size index
            // counts it.
            _listSize.Items.Add("Any");
            foreach (var s in allSizes)
                _listSize.Items.Add(s);
            _listSize.EndUpdate();

            _listAtmos.BeginUpdate();
            _listAtmos.Items.Clear();
            foreach (PlanetAtmosphere a in Enum.GetValues(typeof(PlanetAtmosphere)))
                _listAtmos.Items.Add(Enums.AsString(a));
            _listAtmos.EndUpdate();

            _listComp.BeginUpdate();
            _listComp.Items.Clear();
            foreach (PlanetComposition c in Enum.GetValues(typeof(PlanetComposition)))
                _listComp.Items.Add(Enums.AsString(c));
            _listComp.EndUpdate();

            // A stored index may exceed the list when different data is bound, so it falls back to
            // the first entry instead of throwing.
            if (DefaultSizeIndex < _listSize.Items.Count)
                _listSize.SelectedIndex = DefaultSizeIndex;
            else
                _listSize.SelectedIndex = 0;

            if (DefaultAtmosIndex < _listAtmos.Items.Count)
                _listAtmos.SelectedIndex = DefaultAtmosIndex;
            else
                _listAtmos.SelectedIndex = 0;

            if (DefaultCompIndex < _listComp.Items.Count)
                _listComp.SelectedIndex = DefaultCompIndex;
            else
                _listComp.SelectedIndex = 0;

            if (DefaultSelection != null)
                _listObjects.SelectedObjectName = DefaultSelection;

            _updating = false;

            // One populate is run after all three selections are in place.
            SetToSelection();
        }

        /// <summary>
        /// Stores this control's current selection as new defaults.
        /// </summary>
        public void StoreDefaults()
        {
            // Indexes, not values, are stored, so they only mean the same choice while the lists
            // are built in the same order.
            DefaultAtmosIndex = _listAtmos.SelectedIndex;
            DefaultCompIndex = _listComp.SelectedIndex;
            DefaultSizeIndex = _listSize.SelectedIndex;
            DefaultSelection = _listObjects.SelectedObjectName;
        }

        /// <summary>
        /// Filters planet types.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool FilterObject(StellarObjectType obj)
        {
            if (obj.PhysicalType != StellarObjectPhysicalType.Planet)
                return false;

            // The size comparison is an exact, case-sensitive string match.
            if (_selectedSize != "Any" && obj.StellarSize != _selectedSize)
                return false;

            // The enum value 0 means no filter; with the default compile-time order this is the
            // first member listed.
            if (_selectedAtmos != 0 && obj.PlanetAtmos != _selectedAtmos)
                return false;

            if (_selectedComp != 0 && obj.PlanetComp != _selectedComp)
                return false;

            return true;
        }

        /// <summary>
        /// Selected index changed handler.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Changes made while _updating is set are skipped; the code that set it calls
            // SetToSelection itself afterwards.
            if (!_updating)
                SetToSelection();
        }

        /// <summary>
        /// Translates the selection to the result view.
        /// </summary>
        private void SetToSelection()
        {
            // Each list must have a selection here; a SelectedIndex of -1 makes the item lookup
            // throw.
            _selectedSize = (string)_listSize.Items[_listSize.SelectedIndex];
            _selectedAtmos = Enums.AsPlanetAtmosphere((string)_listAtmos.Items[_listAtmos.SelectedIndex]);
            _selectedComp = Enums.AsPlanetComposition((string)_listComp.Items[_listComp.SelectedIndex]);

            _listObjects.Populate();
        }
  }
}
