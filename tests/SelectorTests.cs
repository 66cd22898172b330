/*
 * Binds each stellar-object selector to the loaded game data and checks which object names its
 * filter combo boxes leave in the inner list. It then checks that the multi-type finder reports
 * the choice of its current tab. Within a test, filters carry over between calls, because Listed
 * sets only the combos it is given. The Find handler is also run on an unbound system editor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Genesis.Forms;
using Genesis.SE5;
using Xunit;

namespace Genesis.Tests
{
    public class SelectorTests
    {
        readonly GameData _data = Game.Load();

        T Bind<T>(T selector) where T : Control, IStellarObjectSelectControl
        {
            // Each selector is shown before it is bound, with an empty image list, since only
            // names are compared.
            Game.Show(selector);
            selector.SetBinding(_data, new ImageList());
            return selector;
        }

        static string[] Listed(Control selector, params string[] filters)
        {
            // Filters alternate combo field name and item text, and the even positions are the
            // names. ("_listSize","Small","_listAtmos","None") gives combos _listSize and
            // _listAtmos, with their values at positions 1 and 3.
            string[] combos = filters.Where((text, i) => i % 2 == 0).ToArray();
            for (int i = 0; i < combos.Length; i++)
            {
                ComboBox combo = Game.Field<ComboBox>(selector, combos[i]);
                // An item text the combo lacks gives index -1, and the next assertion turns that
                // into a failure instead of a silently unfiltered list.
                combo.SelectedIndex = combo.Items.IndexOf(filters[2 * i + 1]);
                Assert.NotEqual(-1, combo.SelectedIndex);
            }
            ListView list = Game.Field<ListView>(Game.Field<StellarObjectListView>(selector, "_listObjects"), "_list");
            // Names are sorted, so the expected arrays don't depend on the list's order.
            return list.Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void PlanetsFilterBySizeAtmosphereAndComposition()
        {
            SelectPlanetControl planets = Bind(new SelectPlanetControl());
            Assert.Equal(new[] { "Small Rock Planet (None)" }, Listed(planets, "_listSize", "Small", "_listAtmos", "None", "_listComp", "Rock"));
            Assert.Equal(new[] { "Large Ice Planet (Oxygen)", "Medium Ice Planet (Oxygen)", "Small Ice Planet (Oxygen)" },
                Listed(planets, "_listSize", "Any", "_listAtmos", "Oxygen", "_listComp", "Ice"));
            Assert.Equal(new[] { "Huge Gas Giant (Hydrogen)" }, Listed(planets, "_listSize", "Huge", "_listAtmos", "Any", "_listComp", "Any"));
            // Atmosphere and composition are still Any from the previous call, so this counts
            // every planet.
            Assert.Equal(13, Listed(planets, "_listSize", "Any").Length);
        }

        [Fact]
        public void StarsFilterBySizeAgeColourAndLuminosity()
        {
            SelectStarControl stars = Bind(new SelectStarControl());
            Assert.Equal(new[] { "Blue Giant", "Destroyed Star", "Red Dwarf", "White Supergiant", "Yellow Star" },
                Listed(stars, "_listSize", "Any", "_listAge", "Any", "_listColor", "Any", "_listLuminosity", "Any"));
            // Size, age and colour stay Any from the first call, so only luminosity filters here.
            Assert.Equal(new[] { "Red Dwarf" }, Listed(stars, "_listLuminosity", "Dim"));
            Assert.Equal(new[] { "White Supergiant" }, Listed(stars, "_listLuminosity", "Super Bright"));
            // Colour and size are still Any, so age alone narrows the list to one star.
            Assert.Equal(new[] { "Blue Giant" }, Listed(stars, "_listLuminosity", "Any", "_listAge", "Young"));
            // Luminosity is Any again from the previous line, so age Any, colour Yellow and size
            // Medium leave one star.
            Assert.Equal(new[] { "Yellow Star" }, Listed(stars, "_listAge", "Any", "_listColor", "Yellow", "_listSize", "Medium"));
            // Colour is still Yellow from the line above, and adding size Small leaves nothing.
            Assert.Empty(Listed(stars, "_listSize", "Small"));

            stars.SelectedObjectName = "Destroyed Star";
            Assert.Equal("Destroyed Star", stars.SelectedObjectName);
        }

        [Fact]
        public void AsteroidFieldsFilterBySizeAndComposition()
        {
            SelectFieldControl fields = Bind(new SelectFieldControl());
            // Fields offer exactly Any, Small and Large, in that order.
            Assert.Equal(new[] { "Any", "Small", "Large" }, Game.Field<ComboBox>(fields, "_listSize").Items.Cast<string>());
            // Size and composition both start at Any here, so every field type is listed.
            Assert.Equal(new[] { "Large Ice Asteroids", "Small Rock Asteroids" }, Listed(fields, "_listSize", "Any", "_listComp", "Any"));
            Assert.Equal(new[] { "Large Ice Asteroids" }, Listed(fields, "_listSize", "Large", "_listComp", "Ice"));
            Assert.Empty(Listed(fields, "_listSize", "Large", "_listComp", "Rock"));
            Assert.Equal(new[] { "Small Rock Asteroids" }, Listed(fields, "_listSize", "Any", "_listComp", "Rock"));
        }

        [Fact]
        public void StormsFilterBySize()
        {
            SelectStormControl storms = Bind(new SelectStormControl());
            // Storms offer the same three sizes as fields.
            Assert.Equal(new[] { "Any", "Small", "Large" }, Game.Field<ComboBox>(storms, "_listSize").Items.Cast<string>());
            Assert.Equal(new[] { "Large Ion Storm", "Small Ion Storm" }, Listed(storms, "_listSize", "Any"));
            Assert.Equal(new[] { "Small Ion Storm" }, Listed(storms, "_listSize", "Small"));
        }

        [Fact]
        public void FindGivesTheTypeChosenOnTheCurrentTab()
        {
            SelectObjectMultiForm find = new SelectObjectMultiForm(_data, new ImageList());
            find.Show();
            // Tab 3 holds the storm selector. Both the storm and planet selectors get a choice,
            // and the form's answer follows whichever tab is shown.
            Game.Field<TabControl>(find, "_tabControl").SelectedIndex = 3;
            Game.Field<SelectStormControl>(find, "_selectStorm").SelectedObjectName = "Large Ion Storm";
            Game.Field<SelectPlanetControl>(find, "_selectPlanet").SelectedObjectName = "Huge Gas Giant (Hydrogen)";

            Assert.Equal("Large Ion Storm", find.SelectedObjectName);
            // A choice on the shown tab enables OK.
            Assert.True(Game.Field<Button>(find, "_btnOK").Enabled);
            Game.Field<TabControl>(find, "_tabControl").SelectedIndex = 0;
            Assert.Equal("Huge Gas Giant (Hydrogen)", find.SelectedObjectName);
            find.Dispose();

            using (SystemEditControl unbound = new SystemEditControl())
            {
                // The handler on an unbound editor must return without throwing; nothing else is
                // asserted.
                Game.Call(unbound, "OnClickFind", null, EventArgs.Empty);
            }
        }
    }
}
