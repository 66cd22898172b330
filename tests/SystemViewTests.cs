/*
 * Exercises the solar-system editor on one system of a generated five-system quadrant. It covers
 * picking a system from the small quadrant map; selecting, dragging, adding and deleting objects
 * on the hex map; editing through the property grids; and managing abilities. The constructor
 * rerolls the third system as a Normal Star System, shows and binds the view, selects that system,
 * and pumps messages until the hex map clears its loading flag. Hex clicks are turned into pixels
 * through the map's own coordinate conversion. Two further tests cover the image-sheet splitter
 * and the several-object chooser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Genesis.Forms;
using Genesis.SE5;
using Genesis.SE5.Data;
using Xunit;

namespace Genesis.Tests
{
    public class SystemViewTests : IDisposable
    {
        readonly GameData _data = Game.Load();
        readonly List<SolarSystem> _systems = new List<SolarSystem>();
        readonly SystemEditControl _view = new SystemEditControl();
        readonly Form _form;
        readonly SystemControl _hexMap;
        readonly SolarSystem _system;

        public SystemViewTests()
        {
            // Fills _systems with five systems for quadrant type 1. The third is then rerolled so
            // its objects come from a known system type.
            Universe.Create(_data.QuadrantTypes[1], 99, 5, _data, _systems);
            _system = _systems[2];
            _system.Randomize(_data.SystemTypes.Single(type => type.Name == "Normal Star System"), _data);
            _form = Game.Show(_view);
            _view.SetBinding(_systems, _data);
            _hexMap = Game.Field<SystemControl>(_view, "_systemControl");
            _view.SelectSystem(_system);
            // Application.DoEvents processes queued messages on each pass, so the loop ends once
            // the map has cleared its loading flag.
            while (Game.Field<bool>(_hexMap, "_isLoading"))
            {
                Application.DoEvents();
            }
        }

        public void Dispose()
        {
            // The form returned by Game.Show is disposed after each test.
            _form.Dispose();
        }

        Point HexCenter(int x, int y)
        {
            // The hex is converted to client coordinates, and the float point is rounded to the
            // nearest pixel for the mouse event.
            PointF center = (PointF)Game.Call(_hexMap, "ToClientCoords", new Point(x, y), true);
            return Point.Round(center);
        }

        void ClickHex(int x, int y)
        {
            Point p = HexCenter(x, y);
            Game.Call(_hexMap, "OnMouseDown", Game.Mouse(MouseButtons.Left, p.X, p.Y));
            // Down and up on the same pixel with no move in between make a plain click.
            Game.Call(_hexMap, "OnMouseUp", Game.Mouse(MouseButtons.Left, p.X, p.Y));
        }

        T Selected<T>(string grid) where T : class
        {
            // Gives null when the grid shows nothing or an object of another type.
            return Game.Field<PropertyGrid>(_view, grid).SelectedObject as T;
        }

        [Fact]
        public void TheQuadrantMapPicksTheSystemAndMiddleDragScrolls()
        {
            QuadrantControl quadrant = Game.Field<QuadrantControl>(_view, "_quadControl");
            SolarSystem other = _systems[4];
            // This map uses four pixels a quadrant unit, so the point lands on the fifth system.
            // Releasing the left button there loads that system into both the hex map and the
            // selection grid.
            Game.Call(quadrant, "OnMouseUp", Game.Mouse(MouseButtons.Left, other.X * 4 + 1, other.Y * 4));
            Assert.Same(other, Game.Field<SolarSystem>(_hexMap, "_system"));
            Assert.Same(other, Selected<SolarSystem>("_gridSelection"));

            Game.Call(_hexMap, "OnMouseDown", Game.Mouse(MouseButtons.Middle, 300, 300));
            Game.Call(_hexMap, "OnMouseMove", Game.Mouse(MouseButtons.Middle, 250, 280));
            Game.Call(_hexMap, "OnMouseUp", Game.Mouse(MouseButtons.Middle, 250, 280));
            // Starting from no scroll, the middle drag of -50,-20 pixels becomes scroll position
            // -50,-20; the view follows the mouse one to one.
            Assert.Equal(new Point(-50, -20), _hexMap.CustomScrollPosition);
        }

        [Fact]
        public void AClickSelectsTheObjectOfAHexADragMovesItAndDeleteRemovesIt()
        {
            StellarObject star = _system.ObjectList.First(obj => obj is Star);
            star.X = 0;
            star.Y = 0;
            // The star is put at 0,0 alone, so clicking that hex has one object to pick. Hex 4,3
            // is cleared as the drop target.
            _system.ObjectList.RemoveAll(obj => obj != star && obj.X == 0 && obj.Y == 0);
            _system.ObjectList.RemoveAll(obj => obj.X == 4 && obj.Y == 3);

            ClickHex(0, 0);
            Assert.Same(star, _hexMap.SelectedObject);
            Assert.Same(star, Selected<StellarObject>("_gridSelection"));

            Point from = HexCenter(0, 0), to = HexCenter(4, 3);
            Game.Call(_hexMap, "OnMouseDown", Game.Mouse(MouseButtons.Left, from.X, from.Y));
            // A short 10-pixel move comes first, then the move onto the target hex.
            Game.Call(_hexMap, "OnMouseMove", Game.Mouse(MouseButtons.Left, from.X + 10, from.Y));
            Game.Call(_hexMap, "OnMouseMove", Game.Mouse(MouseButtons.Left, to.X, to.Y));
            Game.Call(_hexMap, "OnMouseUp", Game.Mouse(MouseButtons.Left, to.X, to.Y));
            Assert.Equal(new Point(4, 3), new Point(star.X, star.Y));
            Assert.True(_view.IsDirty);

            // The star has left 0,0, so clicking there now selects nothing.
            ClickHex(0, 0);
            Assert.Null(_hexMap.SelectedObject);
            ClickHex(4, 3);
            Game.Call(_hexMap, "OnMouseDown", Game.Mouse(MouseButtons.Left, to.X, to.Y));
            Game.Call(_hexMap, "OnMouseMove", Game.Mouse(MouseButtons.Left, to.X + 10, to.Y));
            // Delete arrives mid-drag with the left button still down. The move after it must not
            // put the star back, and the selection ends up empty.
            Game.Call(_hexMap, "OnKeyDown", new KeyEventArgs(Keys.Delete));
            Game.Call(_hexMap, "OnMouseMove", Game.Mouse(MouseButtons.Left, from.X, from.Y));
            Assert.DoesNotContain(star, _system.ObjectList);
            Assert.Null(_hexMap.SelectedObject);
        }

        [Fact]
        public void PicturesAreTheSheetsTilesLeftToRightThenTopToBottom()
        {
            string sheetFile = Path.Combine(Path.GetTempPath(), "GenesisTestSheet.png");
            // A 24x15 sheet: four 6-pixel tile columns and two 6-pixel tile rows, plus a 3-pixel
            // strip below them.
            using (Bitmap sheet = new Bitmap(4 * 6, 2 * 6 + 3))
            {
                for (int x = 0; x < sheet.Width; x++)
                {
                    for (int y = 0; y < sheet.Height; y++)
                    {
                        // Each pixel's colour depends only on its tile: red is 10 plus 40 per tile
                        // column, green is 10 plus 100 per tile row, and blue is 200.
                        sheet.SetPixel(x, y, Color.FromArgb(10 + x / 6 * 40, 10 + y / 6 * 100, 200));
                    }
                }
                sheet.Save(sheetFile);
            }

            ImageList images = new SE5ImageList(Game.Resources, sheetFile, 6, 3, Color.Black).GetImageList();

            // Six 6x6 images come back, three per tile row, so the fourth tile column and the
            // 3-pixel strip are not used.
            Assert.Equal(6, images.Images.Count);
            Assert.Equal(new Size(6, 6), images.ImageSize);
            for (int i = 0; i < 6; i++)
            {
                // Image i is tile column i%3 of tile row i/3, sampled at its middle pixel 3,3.
                // Image 4, for instance, expects red 50 and green 110.
                Assert.Equal(Color.FromArgb(10 + i % 3 * 40, 10 + i / 3 * 100, 200).ToArgb(), ((Bitmap)images.Images[i]).GetPixel(3, 3).ToArgb());
            }
            File.Delete(sheetFile);
        }

        [Fact]
        public void TheChooserOfAHexWithSeveralObjectsGivesTheOneActivated()
        {
            List<StellarObject> objects = _system.ObjectList.Take(2).ToList();
            SelectObjectForm chooser = new SelectObjectForm(_system, objects);
            chooser.Show();
            ListView list = Game.Field<ListView>(chooser, "_list");
            // Rows show the objects' names in the order of the given list.
            Assert.Equal(objects.Select(obj => obj.Name), list.Items.Cast<ListViewItem>().Select(item => item.Text));
            list.Items[1].Selected = true;
            // Activating the selected second row makes it the answer and sets the dialog result to
            // OK.
            Game.Call(chooser, "OnItemActivate", list, EventArgs.Empty);
            Assert.Same(objects[1], chooser.SelectedObject);
            Assert.Equal(DialogResult.OK, chooser.DialogResult);
            chooser.Dispose();
        }

        [Fact]
        public void AddObjectsPlacesAnObjectOfTheChosenTypeWhereClicked()
        {
            // Hex 3,-2 is emptied first, so the later click lands on a free hex.
            _system.ObjectList.RemoveAll(obj => obj.X == 3 && obj.Y == -2);
            ToolStripComboBox types = Game.Field<ToolStripComboBox>(_view, "_listTypes");
            _view.SetBinding(_systems, _data);
            // Binding fills the type list with one entry fewer than the game has object types. The
            // system is then selected again on the rebound view.
            Assert.Equal(_data.StellarObjectTypes.Count - 1, types.Items.Count);
            _view.SelectSystem(_system);

            // Turns on add mode; the type chosen afterwards is the one used at the click.
            Game.Call(_view, "OnClickAddObjects", null, EventArgs.Empty);
            types.SelectedItem = _data.StellarObjectTypes.Single(type => type.Name == "Medium Ice Planet (Oxygen)");
            ClickHex(3, -2);

            Planet planet = Assert.IsType<Planet>(_hexMap.SelectedObject);
            Assert.Contains(planet, _system.ObjectList);
            Assert.Equal(new Point(3, -2), new Point(planet.X, planet.Y));
            // New planets are named after the system plus a space, as in "Vega II" from the naming
            // test.
            Assert.StartsWith(_system.Name + " ", planet.Name);
            Assert.True(_view.IsDirty);
        }

        [Fact]
        public void ThePropertyGridEditsTheSystemAndTheObjectsType()
        {
            // Going through TypeDescriptor, as the property grid does, runs the property's own
            // setter.
            PropertyDescriptor name = TypeDescriptor.GetProperties(_system)["Name"];
            name.SetValue(_system, "Renamed");
            Assert.Equal("Renamed", _system.Name);
            // An empty name is refused. The setter's ApplicationException may arrive wrapped, so
            // its base exception is checked.
            Assert.IsType<ApplicationException>(Assert.ThrowsAny<Exception>(() => name.SetValue(_system, "")).GetBaseException());

            Planet planet = _system.ObjectList.OfType<Planet>().First();
            Game.Call(_view, "SelectObject", planet);
            // The dialog is built for the planet's physical type, which gives it the planet
            // selector.
            SelectObjectSingleForm dialog = new SelectObjectSingleForm(_data, _hexMap.PlanetImages.GetImageList(), planet.StellarObjectType.PhysicalType);
            Game.Show(new Panel()).Dispose();
            Assert.IsType<SelectPlanetControl>(Game.Field<object>(dialog, "_selector"));
            dialog.SelectedObjectName = "Large Ice Planet (Oxygen)";
            Assert.Equal("Large Ice Planet (Oxygen)", dialog.SelectedObjectName);

            PropertyDescriptor type = TypeDescriptor.GetProperties(planet)["StellarObjectTypeName"];
            // Setting the type by name switches the planet to the new type, and its composition
            // follows. A star type name is refused for a planet.
            type.SetValue(planet, dialog.SelectedObjectName);
            Assert.Equal("Large Ice Planet (Oxygen)", planet.StellarObjectType.Name);
            Assert.Equal("Ice", planet.Composition);
            Assert.ThrowsAny<Exception>(() => type.SetValue(planet, "Yellow Star"));

            // Null event arguments are enough for the handler to mark the editor dirty.
            Game.Call(_view, "OnPropertyValueChanged", null, new PropertyValueChangedEventArgs(null, null));
            Assert.True(_view.IsDirty);
        }

        [Fact]
        public void AbilitiesAreAddedToTheSelectionAndRemoved()
        {
            ListView list = Game.Field<ListView>(_view, "_listAbil");
            int count = _system.AbilityList.Count;
            // With the system itself selected, Add appends a system-scoped ability and shows it in
            // the ability grid.
            Game.Call(_view, "OnAbilClickAdd", null, EventArgs.Empty);
            AbilityEntry added = _system.AbilityList.Last();
            Assert.Equal(count + 1, _system.AbilityList.Count);
            Assert.Equal("System - All", added.Scope);
            Assert.Same(added, Selected<AbilityEntry>("_gridAbility"));
            Assert.True(_view.IsDirty);

            added.AbilityType = "Edited";
            // A grid edit refreshes the list entry, so the last row shows the new ability type.
            Game.Call(_view, "OnPropertyValueChanged", null, new PropertyValueChangedEventArgs(null, null));
            Assert.Equal("Edited", list.Items[list.Items.Count - 1].Text);

            // Remove takes out the entry just added, bringing both the ability list and the list
            // view back to the starting count.
            Game.Call(_view, "OnAbilClickRemove", null, EventArgs.Empty);
            Assert.Equal(count, _system.AbilityList.Count);
            Assert.Equal(count, list.Items.Count);

            Planet planet = _system.ObjectList.OfType<Planet>().First();
            Game.Call(_view, "SelectObject", planet);
            // With a planet selected, the new ability goes to the planet with "Space Object" scope
            // instead of to the system.
            Game.Call(_view, "OnAbilClickAdd", null, EventArgs.Empty);
            Assert.Equal("Space Object", planet.Abilities.Last().Scope);
        }
    }
}
