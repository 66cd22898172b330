/*
 * Drives the quadrant editor through its private handlers to check how systems are randomized,
 * added, selected, moved, linked by warps, deleted and activated. Each test gets a fresh view
 * bound to its own system list, and systems added to that list appear on the map without
 * rebinding. Mouse and key input go straight to the inner map's protected handlers. Their pixel
 * coordinates are divided by ten to get quadrant units. A counter on the map's change event
 * records whether an edit was announced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Genesis.Forms;
using Genesis.SE5;
using Xunit;

namespace Genesis.Tests
{
    public class QuadrantViewTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the data, the list, the view and the
        /// change count start fresh every time.
        /// </summary>
        readonly GameData _data = Game.Load();
        readonly List<SolarSystem> _systems = new List<SolarSystem>();
        readonly QuadrantEditControl _view = new QuadrantEditControl();
        readonly QuadrantControl _map;
        /// <summary>
        /// Number of QuadrantChanged events raised since the constructor; tests compare it before
        /// and after an edit.
        /// </summary>
        int _changes;

        public QuadrantViewTests()
        {
            _view.SetBinding(_systems, _data);
            // The map is read from the view after binding, and the handler below counts every
            // change it reports.
            _map = Game.Field<QuadrantControl>(_view, "_quadrantControl");
            _map.QuadrantChanged += delegate { _changes++; };
        }

        SolarSystem AddSystem(string name, int x, int y)
        {
            SolarSystem system = new SolarSystem { Name = name, X = x, Y = y };
            // Every helper-made system gets SystemTypes[0], which the reroll test expects to read
            // as "Normal Star System".
            system.Randomize(_data.SystemTypes[0], _data);
            _systems.Add(system);
            return system;
        }

        // The map draws 10 pixels a quadrant unit.
        void Click(MouseButtons button, int x, int y, int toX, int toY)
        {
            // Down, move and up go in this order with the same button, so equal start and end
            // points make a plain click and different ones a drag.
            Game.Call(_map, "OnMouseDown", Game.Mouse(button, x, y));
            Game.Call(_map, "OnMouseMove", Game.Mouse(button, toX, toY));
            Game.Call(_map, "OnMouseUp", Game.Mouse(button, toX, toY));
        }

        void PressDelete()
        {
            Game.Call(_map, "OnKeyDown", new KeyEventArgs(Keys.Delete));
        }

        static Warp[] Warps(SolarSystem system)
        {
            // A warp joining two systems has a warp point in each, so the same Warp appears in
            // both systems' arrays.
            return system.ObjectList.OfType<WarpPoint>().Select(warpPoint => warpPoint.Warp).ToArray();
        }

        [Fact]
        public void RandomizeQuadrantTakesTheChosenTypeAndACountFromTwoToTheMaximum()
        {
            // Quadrant type 2 limits the drawn system types to the two names checked at the end.
            Game.Field<ToolStripComboBox>(_view, "_listQuadrant").SelectedIndex = 2;
            ToolStripTextBox count = Game.Field<ToolStripTextBox>(_view, "_txtSystems");
            // "1" is below two, "61" is above the maximum and "ten" is not a number; each must
            // cancel validation and leave a following randomize without effect.
            foreach (string refused in new[] { "1", "61", "ten" })
            {
                count.Text = refused;
                CancelEventArgs validating = new CancelEventArgs();
                Game.Call(_view, "OnSystemsValidating", count, validating);
                Assert.True(validating.Cancel);
                Game.Call(_view, "OnClickRandomize", null, EventArgs.Empty);
                Assert.Empty(_systems);
                Assert.False(_view.IsDirty);
            }

            count.Text = "25";
            Game.Call(_view, "OnClickRandomize", null, EventArgs.Empty);

            // Before a mod is loaded, as when the program closes after the mod choice was cancelled.
            QuadrantEditControl noMod = new QuadrantEditControl();
            CancelEventArgs closing = new CancelEventArgs();
            // With no mod bound, validation must not cancel, whatever the box holds.
            Game.Call(noMod, "OnSystemsValidating", Game.Field<ToolStripTextBox>(noMod, "_txtSystems"), closing);
            Assert.False(closing.Cancel);

            Assert.Equal(25, _systems.Count);
            Assert.All(_systems, system => Assert.Contains(system.SystemType.Name, new[] { "Normal Star System", "Ion Nebula" }));
            Assert.True(_view.IsDirty);
        }

        [Fact]
        public void AddSystemsCreatesANamedSystemWhereClicked()
        {
            Game.Call(_view, "OnClickAdd", null, EventArgs.Empty);
            Assert.Equal(QuadrantClickMode.FireEvent, _map.ClickMode);

            // At ten pixels a unit, 205,107 truncates to 20,10. The second click at 201,101 falls
            // in the same unit, and the single-system assertion shows that an occupied spot gets
            // no second system.
            Click(MouseButtons.Left, 205, 107, 205, 107);
            Click(MouseButtons.Left, 201, 101, 201, 101);

            SolarSystem system = Assert.Single(_systems);
            Assert.Equal(20, system.X);
            Assert.Equal(10, system.Y);
            Assert.Contains(system.Name, _data.SystemNames);
            Assert.NotEmpty(system.ObjectList);
            Assert.True(_view.IsDirty);

            // A second Add click leaves add mode, and the map returns to multi-selection.
            Game.Call(_view, "OnClickAdd", null, EventArgs.Empty);
            Assert.Equal(QuadrantClickMode.SelectMulti, _map.ClickMode);
        }

        [Fact]
        public void ClickAndBoxSelectThenDragMovesTheSelection()
        {
            SolarSystem a = AddSystem("A", 5, 5), b = AddSystem("B", 20, 20), c = AddSystem("C", 40, 30);

            // 52,48 is 5.2,4.8 units, close to A at 5,5, so a click near a system selects it.
            Click(MouseButtons.Left, 52, 48, 52, 48);
            Assert.Equal(new[] { a }, _map.Selection);

            // The box from 15,15 to 45,35 units holds B (20,20) and C (40,30) but not A, and
            // replaces the earlier selection.
            Click(MouseButtons.Left, 150, 150, 450, 350);
            Assert.Equal(new[] { b, c }, _map.Selection);

            // Hovering over a selected system with no button pressed shows the move cursor.
            Game.Call(_map, "OnMouseMove", Game.Mouse(MouseButtons.None, 200, 200));
            Assert.Equal(Cursors.SizeAll, _map.Cursor);
            // The 35,12-pixel drag is 3.5,1.2 units and moves both selected systems by whole units
            // 3,1. B goes from 20,20 to 23,21 and C from 40,30 to 43,31, while the unselected A
            // stays put.
            Click(MouseButtons.Left, 200, 200, 235, 212);
            Assert.Equal(new[] { 23, 21, 43, 31, 5, 5 }, new[] { b.X, b.Y, c.X, c.Y, a.X, a.Y });
            Assert.True(_changes > 0);
        }

        [Fact]
        public void RightDragMakesAWarpThatAClickSelectsAndDeleteRemoves()
        {
            SolarSystem a = AddSystem("A", 5, 5), b = AddSystem("B", 20, 20), c = AddSystem("C", 40, 30);

            // A right drag from A to C makes a warp. The reverse drag from C back to A adds no
            // second one, and a right drag that starts and ends on B links nothing.
            Click(MouseButtons.Right, 50, 50, 400, 300);
            Click(MouseButtons.Right, 400, 300, 52, 52);
            Click(MouseButtons.Right, 200, 200, 201, 201);
            Warp warp = Assert.Single(Warps(a));
            Assert.Equal(new[] { warp }, Warps(c));
            // C, where the first drag ended, is the warp's B end.
            Assert.Same(c, warp.SolarSystemB);
            Assert.Empty(Warps(b));

            // 226,174 is 22.6,17.4 units, almost midway along the A-C line from 5,5 to 40,30 and
            // away from every system. The click therefore picks the warp and clears the system
            // selection.
            Click(MouseButtons.Left, 226, 174, 226, 174);
            Assert.Empty(_map.Selection);
            Assert.Same(warp, Game.Field<Warp>(_map, "_selectedWarp"));
            // Delete on a selected warp removes its warp points from both ends and keeps all three
            // systems.
            PressDelete();

            Assert.Empty(Warps(a));
            Assert.Empty(Warps(c));
            Assert.Equal(3, _systems.Count);
        }

        [Fact]
        public void DeleteRemovesTheSelectedSystemsAndTheirWarps()
        {
            SolarSystem a = AddSystem("A", 5, 5), b = AddSystem("B", 20, 20), c = AddSystem("C", 40, 30), d = AddSystem("D", 60, 40);
            // Warps A-B and then C-A, so A holds two warp points.
            Click(MouseButtons.Right, 50, 50, 200, 200);
            Click(MouseButtons.Right, 400, 300, 50, 50);

            // 200,200 selects B. Deleting it also drops the A-B warp, so A and C keep only the
            // warp they share.
            Click(MouseButtons.Left, 200, 200, 200, 200);
            PressDelete();

            Assert.Equal(new[] { a, c, d }, _systems);
            Assert.Single(Warps(a));
            Assert.Single(Warps(c));
            Assert.Empty(_map.Selection);

            int changes = _changes;
            // 600,400 selects D, which has no warps; removing it must still raise a change event.
            Click(MouseButtons.Left, 600, 400, 600, 400);
            PressDelete();
            Assert.Equal(new[] { a, c }, _systems);
            Assert.True(_changes > changes);
        }

        [Fact]
        public void RandomizeSystemsRerollsTheSelectionKeepingItsWarps()
        {
            SolarSystem a = AddSystem("A", 5, 5), b = AddSystem("B", 20, 20);
            // Links A and B so the reroll can be checked for keeping the warp.
            Click(MouseButtons.Right, 50, 50, 200, 200);
            ToolStripComboBox systemTypes = Game.Field<ToolStripComboBox>(_view, "_listSystemType");
            // Picks the type by its displayed name rather than by a fixed index.
            systemTypes.SelectedIndex = systemTypes.Items.Cast<object>().Select(item => item.ToString()).ToList().IndexOf("Ion Nebula");
            // A alone is selected, by adding it to the map's selection directly.
            _map.Selection.Add(a);

            Game.Call(_view, "OnClickRandomizeSystem", null, EventArgs.Empty);

            Assert.Equal("Ion Nebula", a.SystemType.Name);
            Assert.Equal("Normal Star System", b.SystemType.Name);
            // The same warp stays in both systems after A's reroll.
            Assert.Equal(Warps(b), Warps(a));
            Assert.True(_view.IsDirty);
        }

        [Fact]
        public void DoubleClickOnOneSystemActivatesIt()
        {
            SolarSystem a = AddSystem("A", 5, 5);
            int activated = 0;
            _view.SystemActivated += delegate { activated++; };
            // With nothing selected, a double-click activates nothing. After the click on A at
            // 5,5, the second double-click raises SystemActivated once and A becomes the selected
            // system.
            Game.Call(_view, "OnQuadDoubleClick", null, EventArgs.Empty);
            Click(MouseButtons.Left, 50, 50, 50, 50);
            Game.Call(_view, "OnQuadDoubleClick", null, EventArgs.Empty);
            Assert.Equal(1, activated);
            Assert.Same(a, _view.SelectedSystem);
        }
    }
}
