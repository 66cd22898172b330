using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Genesis.SE5;
using Genesis.Forms;
using Genesis.Calc.Cartesian;
using Genesis.Utility;

namespace Genesis
{
	public partial class MainForm : Form
	{
		// Data
		private SE5Resources _resources;
		private GameData _gameData;

		// Document
		private String _documentFileName;
		private List<SolarSystem> _systems;

		public MainForm()
		{
			this.InitializeComponent();
			this.Size = new System.Drawing.Size(1024, 768);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Try auto-detect folder
			_resources = null;
			try
			{
				_resources = new SE5Resources();
			}
			catch
			{
			}

			// Prompt if not found
			if (_resources == null)
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				dlg.Description = "Locate SE5 folder";
				while (true)
				{
					// Loops until a folder holding se5.exe is chosen or the dialog is cancelled.
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						String seFolder = dlg.SelectedPath;
						String seExe = Path.Combine(seFolder, "se5.exe");
						if (File.Exists(seExe))
						{
							// Found
							_resources = new SE5Resources(seFolder);
							break;
						}
						else
						{
							// Invalid folder
							MessageBox.Show(
								"Couldn't find se5.exe in the specified folder.",
								"Invalid folder", MessageBoxButtons.OK, MessageBoxIcon.None);
						}
					}
					else
					{
						break;
					}
				}
			}
			// Closing from OnLoad ends the app when no valid game folder was found or the dialog
			// was cancelled.
			if (_resources == null)
			{
				// User gave up or refused, exit the app
				this.Close();
				return;
			}

			// Prompt for mod
			this.SelectMod();
		}

		private void SelectMod()
		{
			ModSelectForm dlg = new ModSelectForm(_resources);
			if (_gameData != null)
			{
				String modFolder = _gameData.ModFolder;
				// Passes only the last path segment, e.g. "GameTypes\Foo" gives "Foo", to
				// preselect the current mod.
				dlg.SelectedMod = modFolder.Substring(modFolder.LastIndexOf('\\') + 1);
			}
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				this.Cursor = Cursors.WaitCursor;
				try
				{
					// On failure _gameData keeps its earlier value, so a previously loaded mod
					// stays active with its map.
					_gameData = new GameData(_resources, "GameTypes\\" + dlg.SelectedMod);
					this.Cursor = Cursors.Arrow;
				}
				catch (Exception ex)
				{
					this.Cursor = Cursors.Arrow;
					MessageBox.Show(
						String.Format("Failed to load the selected mod.\n\n{0}", ex.ToString()),
						"Loading mod", MessageBoxButtons.OK, MessageBoxIcon.Error);
					if (_gameData != null)
					{
						return;
					}
				}
				// A fresh empty map replaces the current one whenever a mod loads; unsaved edits
				// are not asked about here.
				if (_gameData != null)
				{
					this.SetDocument(null, new List<SolarSystem>());
				}
				else
				{
					// A null list turns off Save and Save As until a mod is loaded.
					this.SetDocument(null, null);
				}
			}
		}

		private void SetCaption()
		{
			String caption = "Untitled";
			if (_documentFileName != null)
			{
				caption = Path.GetFileNameWithoutExtension(_documentFileName);
			}
			if (_quadrantView.IsDirty || _systemView.IsDirty)
			{
				caption += "*";
			}
			this.Text = caption;
		}

		/// <summary>
		/// Every document change goes through here so both views and the Save menu items stay in
		/// step with _systems.
		/// </summary>
		private void SetDocument(String fileName, List<SolarSystem> systems)
		{
			_documentFileName = fileName;
			_systems = systems;

			_quadrantView.SetBinding(_systems, _gameData);
			_systemView.SetBinding(_systems, _gameData);

			// Save stays disabled while no mod is loaded, since the views have nothing to save.
			menuFileSave.Enabled = menuFileSaveAs.Enabled = (_systems != null);

			SetCaption();
		}

		private void OnClickFileNew(object sender, EventArgs e)
		{
			if (_quadrantView.IsDirty || _systemView.IsDirty)
			{
				String message = "The current map has unsaved data.  Are you sure you want to create a new map?";
				if (MessageBox.Show(message, "Create new", MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}

			this.SetDocument(null, new List<SolarSystem>());
		}

		private bool CheckModSelected()
		{
			if (_gameData == null)
			{
				MessageBox.Show(
					"The specified action cannot be performed without first loading a mod.",
					"Choose mod", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		private void OnClickFileOpen(object sender, EventArgs e)
		{
			// Check for mod selection before proceeding
			if (!this.CheckModSelected())
			{
				return;
			}

			if (_quadrantView.IsDirty || _systemView.IsDirty)
			{
				String message = "The current map has unsaved data.  Are you sure you want to open another map?";
				if (MessageBox.Show(message, "Open", MessageBoxButtons.YesNo,
					MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}

			// Browse for a specific file
			if (_documentFileName != null)
			{
				_dlgOpen.FileName = _documentFileName;
			}
			if (_dlgOpen.ShowDialog(this) == DialogResult.OK)
			{
				List<SolarSystem> systems = null;
				try
				{
					String fileName = _dlgOpen.FileName;
					this.SetDocument(fileName, systems = SolarSystem.Load(fileName, _gameData));
				}
				catch (Exception ex)
				{
					// A map that can't be read leaves the current map and its edits as they were.
					// A failure while binding the read map must not leave the views bound to it
					// half way, so an empty map is bound instead.
					if (systems != null)
					{
						if (_gameData == null)
						{
							this.SetDocument(null, null);
						}
						else
						{
							this.SetDocument(null, new List<SolarSystem>());
						}
					}
					MessageBox.Show(
						"Failed to load the specified file.  Please note that load errors might be caused by having an incompatible mod selected.\n\n" + ex.ToString(),
						"Open error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void OnClickFileSave(object sender, EventArgs e)
		{
			this.DoSave();
		}

		private void OnClickFileSaveAs(object sender, EventArgs e)
		{
			if (this.ChooseSaveFileName())
			{
				this.DoSave();
			}
		}

		private void OnClickFileCompile(object sender, EventArgs e)
		{
			// Check for mod selection before proceeding
			if (!this.CheckModSelected())
			{
				return;
			}

			// Try to launch the user's utility
			String mapCompiler = _gameData.Resources.GetResourcePath(
				@"Utilities\mapcompiler\SE5MapCompiler.exe");
			if (File.Exists(mapCompiler))
			{
				try
				{
					// Determine the game data files that we have to copy to the SE5 folder.
					// NOTE: This functionality is not needed with SE5 1.65+, because it fixes the issue.
					//       However, previous releases that people may still want to use still have this issue.
					String[] dataFileNames = new String[]
					{
						@"Data\StellarObjectTypes.txt",
						@"Data\Formulas.txt",
					};
					String[] seFiles = new String[dataFileNames.Length];
					String[] modFiles = new String[dataFileNames.Length];
					for (int i = 0; i < dataFileNames.Length; i++)
					{
						seFiles[i] = _gameData.Resources.GetResourcePath(dataFileNames[i]);
						// The mod path and the stock path may be the same; the comparisons below
						// rely on that to skip a file.
						modFiles[i] = _gameData.Resources.GetResourcePath(_gameData.ModFolder, dataFileNames[i]);
					}

					// Compile maps can only be done with stock files in SE5, so temporarily move
					// custom file sets into place.  This is only necessary for SE5 versions before 1.65.
					bool hasDifferentFiles = false;
					String productVersion = Win32Util.GetProductVersion(_gameData.Resources.GetResourcePath("se5.exe"));
					// No version resource means no swap at all; the compiler is launched with
					// whatever files are in place.
					if (productVersion != null && productVersion != String.Empty)
					{
						VersionNumber se5Version = new VersionNumber(productVersion);
						VersionNumber v165 = new VersionNumber(new int[] { 1, 65, 0, 0 });
						if (se5Version < v165)
						{
							for (int i = 0; i < dataFileNames.Length; i++)
							{
								// Paths are compared case-insensitively, as Windows paths are.
								// Equal paths mean the mod uses the stock file for that entry, so
								// nothing is swapped.
								if (String.Compare(seFiles[i], modFiles[i], true) != 0)
								{
									hasDifferentFiles = true;
									break;
								}
							}
							if (hasDifferentFiles)
							{
								String message =
									"WARNING: This version of the SE5 map compiler doesn't " +
									"work on maps created with non-stock data files.  Genesis will " +
									"now backup your stock files and copy the mod files into place.  " +
									"These changes will be automatically reverted when the map compiler " +
									"exits.";
								MessageBox.Show(message, "Launch compiler", 
									MessageBoxButtons.OK, MessageBoxIcon.Information);
							}
						}
					}

					// Perform the compile
					try
					{
						if (hasDifferentFiles)
						{
							for (int i = 0; i < dataFileNames.Length; i++)
							{
								if (String.Compare(seFiles[i], modFiles[i], true) != 0)
								{
									// The stock file is renamed aside before the mod file moves
									// into its path, since File.Move fails if the destination
									// exists. The mod file itself is moved, not copied, so the mod
									// folder lacks it until the finally block runs.
									File.Move(seFiles[i], Path.ChangeExtension(seFiles[i], ".genesisbak"));
									File.Move(modFiles[i], seFiles[i]);
								}
							}
						}
						System.Diagnostics.Process proc = System.Diagnostics.Process.Start(mapCompiler);
						// Only when files were swapped does the app block on the compiler process;
						// the restore in finally must not run until it exits. Otherwise the
						// compiler runs detached.
						if (hasDifferentFiles)
						{
							WaitForExitForm dlg = new WaitForExitForm(proc);
							dlg.ShowDialog(this);
						}
					}
					finally
					{
						// Restore mod files if needed
						if (hasDifferentFiles)
						{
							for (int i = 0; i < dataFileNames.Length; i++)
							{
								if (String.Compare(seFiles[i], modFiles[i], true) != 0)
								{
									// Reverse of the swap order: the mod file goes back first to
									// free the stock path for the backup. If the swap threw
									// partway, only the moves it made are undone: the mod file
									// is gone from the mod folder only if it was moved in, and
									// the stock path is empty only if its file was moved aside.
									String backup = Path.ChangeExtension(seFiles[i], ".genesisbak");
									if (!File.Exists(modFiles[i]))
									{
										File.Move(seFiles[i], modFiles[i]);
									}
									if (!File.Exists(seFiles[i]) && File.Exists(backup))
									{
										File.Move(backup, seFiles[i]);
									}
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.ToString());
				}
			}
			else
			{
				MessageBox.Show("Couldn't find map compiler: " + mapCompiler);
			}
		}

		private void OnClickFileExit(object sender, EventArgs e)
		{
			this.Close();
		}

		private bool ChooseSaveFileName()
		{
			if (_documentFileName != null)
			{
				_dlgSave.FileName = _documentFileName;
			}
			if (_dlgSave.ShowDialog(this) == DialogResult.OK)
			{
				// The name is kept even if the save that follows fails.
				_documentFileName = _dlgSave.FileName;
				return true;
			}
			return false;
		}

		private bool DoSave()
		{
			bool saved = false;
			if (_documentFileName == null)
			{
				if (!this.ChooseSaveFileName())
				{
					return false;
				}
			}

			try
			{
				SolarSystem.Store(_systems, _documentFileName, _gameData);
				// Dirty flags are cleared only after Store returns; if it throws they stay set and
				// the caption keeps its asterisk.
				_quadrantView.IsDirty = false;
				_systemView.IsDirty = false;
				saved = true;
				this.SetCaption();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Save error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return saved;
		}

		private void OnDirtyChanged(object sender, EventArgs e)
		{
			this.SetCaption();
		}

		private void OnClickMod(object sender, EventArgs e)
		{
			this.SelectMod();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			if (_quadrantView.IsDirty || _systemView.IsDirty)
			{
				DialogResult result = MessageBox.Show(
					"The current map has unsaved data.  Do you want to save?",
					"Save changes", MessageBoxButtons.YesNoCancel,
					MessageBoxIcon.Question);
				if (result == DialogResult.Cancel)
				{
					e.Cancel = true;
					return;
				}
				// Choosing Yes but then cancelling the file dialog or failing to save keeps the
				// window open.
				if ((result == DialogResult.Yes) && (!this.DoSave()))
				{
					e.Cancel = true;
					return;
				}
			}
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			// If the user selects the system view tab, update its state
			if (this.tabControl.SelectedTab == this.tabPageSystem)
			{
				// The system view is refreshed only when its tab is shown, not on every edit.
				_systemView.NotifyVisible();
			}
		}

		private void OnSystemActivated(object sender, EventArgs e)
		{
			// When the user double-clicks a system in the quadrant view, switch to the system view
			// and select the double-clicked system.
			SolarSystem system = _quadrantView.SelectedSystem;
			if (system != null)
			{
				tabControl.SelectedIndex = tabControl.TabPages.IndexOf(tabPageSystem);
				_systemView.SelectSystem(system);
			}
		}
	}
}
