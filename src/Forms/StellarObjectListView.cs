/*
 * Lists the game data's stellar object types in a list view, optionally narrowed by a filter
 * predicate, and tracks one selected type by name. Populate rebuilds the items only once both
 * SetBinding has supplied data and OnLoad has run, whichever comes last, and keeps the selection
 * by name across rebuilds. A user's click flows through OnSelectedIndexChanged into the
 * SelectedObjectName setter, which brings the list's selection in line and raises
 * SelectedObjectNameChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Genesis.SE5;
using Genesis.SE5.Data;

namespace Genesis.Forms
{
	internal partial class StellarObjectListView : UserControl
	{
		// State
		private GameData _gameData;
		private String _selectedName;
		private Predicate<StellarObjectType> _filter;
		/// <summary>
		/// Set only in OnLoad; until then Populate returns at once, so a SetBinding made before
		/// load defers the fill to OnLoad.
		/// </summary>
		private bool _loaded;

		public StellarObjectListView()
		{
			this.InitializeComponent();
		}

		public void SetBinding(GameData gameData, ImageList objectImages)
		{
			_gameData = gameData;
			_list.LargeImageList = objectImages;
			this.Populate();
		}

		public Predicate<StellarObjectType> Filter
		{
			get { return _filter; }
			set
			{
				if (_filter != value)
				{
					// A different filter rebuilds the list at once, so items the predicate rejects
					// disappear immediately.
					_filter = value;
					this.Populate();
				}
			}
		}

		public event EventHandler SelectedObjectNameChanged;

		public String SelectedObjectName
		{
			get { return _selectedName; }
			set
			{
				// Only update if the value has changed
				if (value != _selectedName)
				{
					// Save the name
					_selectedName = value;

					// Find the list view item to select
					int listIndex = -1;
					// Matching is by exact item text and the first match wins, so with duplicate
					// names only the first one is selected.
					for (int i = 0; i < _list.Items.Count; i++)
					{
						if (_list.Items[i].Text == value)
						{
							listIndex = i;
							break;
						}
					}

					// Update selection
					if (listIndex >= 0 && (!_list.Items[listIndex].Selected))
					{
						// Because _selectedName was already stored, the SelectedIndexChanged this
						// raises re-enters the setter with the same name and returns without
						// effect.
						_list.Items[listIndex].Selected = true;
					}
					// When the name is absent (listIndex -1), for example null, this clears every
					// selection.
					for (int i = 0; i < _list.Items.Count; i++)
					{
						if (i != listIndex && _list.Items[i].Selected)
						{
							_list.Items[i].Selected = false;
						}
					}

					// Raise the event
					if (this.SelectedObjectNameChanged != null)
					{
						this.SelectedObjectNameChanged.Invoke(this, EventArgs.Empty);
					}
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_loaded = true;
			this.Populate();
		}

		public void Populate()
		{
			// Do nothing if we don't yet have a data reference
			if (_gameData == null || !_loaded)
			{
				return;
			}

			// Build a list of object types, applying the filter if there is one.
			List<StellarObjectType> objectTypes;
			if (_filter == null)
			{
				// Unfiltered, the game data's own list is used directly rather than a copy.
				objectTypes = _gameData.StellarObjectTypes;
			}
			else
			{
				objectTypes = new List<StellarObjectType>();
				foreach (StellarObjectType objectType in _gameData.StellarObjectTypes)
				{
					if (_filter(objectType))
					{
						objectTypes.Add(objectType);
					}
				}
			}

			// Save the previous value selected in the list
			String prevSelection = _selectedName;
			if (_list.SelectedIndices.Count > 0)
			{
				// A live selection in the list wins over the stored name.
				prevSelection = _list.Items[_list.SelectedIndices[0]].Text;
			}

			// Populate the list
			_list.BeginUpdate();
			_list.Items.Clear();
			foreach (StellarObjectType so in objectTypes)
			{
				// The picture index is shifted down by one to index the image list, so
				// PictureIndex 1 shows image 0.
				_list.Items.Add(so.Name, so.PictureIndex - 1);
			}
			_list.EndUpdate();

			// Reset the selection
			int index = -1;
			if (prevSelection != null)
			{
				for (int i = 0; i < _list.Items.Count; i++)
				{
					if (_list.Items[i].Text == prevSelection)
					{
						index = i;
						break;
					}
				}
			}
			if (index >= 0)
			{
				_list.Items[index].Selected = true;
			}
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			String name = null;
			if (_list.SelectedIndices.Count > 0)
			{
				name = _list.Items[_list.SelectedIndices[0]].Text;
			}
			// Null when nothing is selected.
			this.SelectedObjectName = name;
		}

		public new event EventHandler ItemActivate
		{
			// Handlers attach to the inner list view, so they receive it, not this control, as the
			// sender.
			add { _list.ItemActivate += value; }
			remove { _list.ItemActivate -= value; }
		}
	}
}
