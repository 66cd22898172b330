/*
 * Tests loading a mod's game data and the parts it is built from: choosing a mod, reading decimals
 * under another culture, keeping a hand-chosen game folder, mod files overriding stock ones, size
 * lists, the property reader, the record parser, and saving and reloading a generated map. Tests
 * that change the culture or the game folder put the global state back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Genesis.Forms;
using Genesis.SE5;
using Genesis.SE5.Data;
using Microsoft.Win32;
using Xunit;

namespace Genesis.Tests
{
    public class GameDataTests
    {
        [Fact]
        public void ChooseModListsModsByModNameAndLoadsTheChosenOne()
        {
            ModSelectForm form = new ModSelectForm(Game.Resources);
            ListBox list = Game.Field<ListBox>(form, "_listMods");
            // The list shows each mod's display name, which differs from its folder name, as the
            // folder set next shows.
            Assert.Equal(new[] { "Big Planets", "Standard Game" }, list.Items.Cast<object>().Select(item => item.ToString()).OrderBy(name => name));

            form.SelectedMod = "BigPlanets";
            // GameData takes the mod folder relative to the game root, so the chosen folder name
            // is prefixed with GameTypes.
            GameData data = new GameData(Game.Resources, "GameTypes\\" + form.SelectedMod);

            Assert.Equal(60, data.Settings.MaxSystems);
            Assert.Equal(new[] { "Scattered", "Clusters", "Spiral", "Diffuse", "Grid" }, data.QuadrantTypes.Select(type => type.Name));
            Assert.Equal(2, data.QuadrantTypes[0].Locations.Length);
            Assert.Equal(4, data.SystemTypes.Count);
            Assert.Equal(new[] { "Standard", "Sparse" }, data.SystemTypesHeader.ChanceTypes.Select(type => type.Name));
            Assert.Equal(SystemPhysicalType.BlackHole, data.SystemTypes[3].PhysicalType);
            Assert.Equal(3, data.StellarAbilityTypes.Count);
            Assert.Equal(1000, data.StellarAbilityTypes[2].Abilities[0].Chance);
            Assert.Equal(80, data.SystemNames.Count);

            string root = Path.GetDirectoryName(Game.Resources.GetResourcePath("se5.exe"));
            // A temporary game root holding one empty mod folder; going up two parents from
            // GameTypes\Empty gives the root's full path.
            string noMods = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GenesisNoMods", "GameTypes", "Empty")).Parent.Parent.FullName;
            try
            {
                Assert.Empty(Game.Field<ListBox>(new ModSelectForm(new SE5Resources(noMods)), "_listMods").Items);
            }
            finally
            {
                // Creating resources with the real root again makes it the stored game folder, as
                // the hand-chosen folder test shows, so later tests don't find the empty one.
                new SE5Resources(root);
            }
        }

        [Fact]
        public void DecimalGameDataReadsTheSameInEveryCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting uses a comma as the decimal separator, so numbers parsed by the
            // current culture would come out wrong here.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // A new GameData instead of Game.Load, since cached data read under the original
                // culture would test nothing.
                SystemType blackHole = new GameData(Game.Resources, "GameTypes\\Standard").SystemTypes.Single(type => type.PhysicalType == SystemPhysicalType.BlackHole);
                Assert.Equal(0.5f, blackHole.BlackHoleSpin);
                Assert.Equal(0.25f, blackHole.BlackHolePull);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AGameFolderChosenByHandIsWrittenToTheRegistryEvenWithoutTheGamesKey()
        {
            // The install's one value is put back afterwards, or the key taken away if it wasn't there.
            const string vendor = @"SOFTWARE\Strategy First";
            RegistryKey key = Registry.LocalMachine.OpenSubKey(vendor + @"\Space Empires V");
            object installPath = key?.GetValue("Install Path");
            key?.Close();
            string se5 = Game.Resources.GetResourcePath("se5.exe");
            // Passing false makes the delete quiet when the key is already absent, so the test
            // starts without the game's key either way.
            Registry.LocalMachine.DeleteSubKeyTree(vendor, false);
            try
            {
                new SE5Resources(Path.GetDirectoryName(se5));
                // A fresh resources object, given no folder, finds the executable in the folder
                // chosen by hand, so that choice has been stored.
                Assert.Equal(se5, new SE5Resources().GetResourcePath("se5.exe"));
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(vendor, false);
                if (installPath != null)
                    Registry.LocalMachine.CreateSubKey(vendor + @"\Space Empires V").SetValue("Install Path", installPath);
            }
        }

        [Fact]
        public void AModsOwnDataFileOverridesTheStockOne()
        {
            // Every stellar object type of this mod comes from its own file, and the default mod's
            // list has none of them, so the mod's file replaces the stock one rather than adding
            // to it.
            Assert.All(Game.Load("BigPlanets").StellarObjectTypes, type => Assert.StartsWith("Big ", type.Name));
            Assert.DoesNotContain(Game.Load().StellarObjectTypes, type => type.Name.StartsWith("Big "));
            // Both mods read the stock system types, which the mod doesn't have.
            Assert.Equal(Game.Load().SystemTypes.Count, Game.Load("BigPlanets").SystemTypes.Count);
        }

        [Fact]
        public void SizesAreDistinctAndInSizeOrder()
        {
            // Each size appears once, ordered by size rather than alphabetically.
            Assert.Equal(new[] { "Small", "Medium", "Large", "Huge" }, Game.Load().GetSizes(StellarObjectPhysicalType.Planet));
            Assert.Equal(new[] { "Small", "Large" }, Game.Load().GetSizes(StellarObjectPhysicalType.Storm));
        }

        [Fact]
        public void PropertyStreamGivesPropertiesAndBreaksAndPassesOverOtherLines()
        {
            // Traced: the header lines and "*BEGIN*" have no ":=" and are passed over; name and
            // value come trimmed; the formula splits only at its first ":=", so its value keeps
            // the second; the line of spaces is a break; "*END*" is passed over; the last line is
            // read though no newline ends it.
            string text = "=====\r\nMAP DATA FILE\r\n*BEGIN*\r\nSystem Name   :=  Vega \r\nFormula := [%Amount1%] := 2\r\n   \r\n*END*\r\nLast:=1";
            List<string> read = new List<string>();
            using (PropertyStream stream = new PropertyStream(new StringReader(text)))
            {
                string name, value;
                while (stream.ReadNext(out name, out value))
                {
                    read.Add(name == null ? "<break>" : name + "=" + value);
                }
            }
            Assert.Equal(new[] { "System Name=Vega", "Formula=[%Amount1%] := 2", "<break>", "Last=1" }, read);
        }

        [Fact]
        public void RecordParserHandsEachRecordOverUnderLowerCaseNames()
        {
            // Traced: the header is passed over; each blank line with nothing pending adds no
            // record; A ends at the blank after it; B, with keys in other cases, is flushed when
            // the stream ends, since the do-while treats the final null name as a break.
            string text = "Header line\r\n\r\nName := A\r\nNumber Of Abilities := 0\r\n\r\n\r\nNAME := B\r\nnumber of abilities := 0\r\n";
            using (PropertyStream stream = new PropertyStream(new StringReader(text)))
            {
                Assert.Equal(new[] { "A", "B" }, RecordParser.ParseRecords<StellarAbilityType>(stream, null).Select(type => type.Name));
            }
        }

        [Fact]
        public void SaveThenOpenGivesTheSameMap()
        {
            GameData data = Game.Load();
            List<SolarSystem> systems = new List<SolarSystem>();
            // The first quadrant type, warps up to 99 units long and at most 12 systems.
            Universe.Create(data.QuadrantTypes[0], 99, 12, data, systems);
            // An ability with a distinct value in each field, so the check after loading can tell
            // if any field is lost or swapped.
            systems[0].AbilityList.Add(new AbilityEntry { AbilityType = "Test Ability", Scope = "System - All", Description = "d", Amount1Formula = "1", Amount2Formula = "2", RangeFormula = "3" });
            systems[0].IsCommonStartPosition = true;
            string file = Path.GetTempFileName();

            SolarSystem.Store(systems, file, data);
            List<SolarSystem> loaded = SolarSystem.Load(file, data);

            // Loading builds new objects, so the maps are compared through their Describe text
            // rather than by reference.
            Assert.Equal(systems.Select(Describe), loaded.Select(Describe));
            Assert.True(loaded[0].IsCommonStartPosition);
            AbilityEntry ability = loaded[0].AbilityList.Last();
            Assert.Equal(new[] { "Test Ability", "System - All", "d", "1", "2", "3" },
                new[] { ability.AbilityType, ability.Scope, ability.Description, ability.Amount1Formula, ability.Amount2Formula, ability.RangeFormula });
            // Both ends of each warp share one Warp again.
            foreach (SolarSystem system in loaded)
            {
                foreach (WarpPoint warpPoint in system.ObjectList.OfType<WarpPoint>())
                {
                    SolarSystem other = warpPoint.Warp.SolarSystemA == system ? warpPoint.Warp.SolarSystemB : warpPoint.Warp.SolarSystemA;
                    // Exactly one warp point there refers to the same Warp object, so loading
                    // joined both ends instead of making two warps.
                    Assert.Single(other.ObjectList.OfType<WarpPoint>(), end => end.Warp == warpPoint.Warp);
                }
            }
            File.Delete(file);
        }

        /// <summary>
        /// Turns a system into text covering name, position, physical type, ability count and each
        /// object's name, type, position, ability count, planet values and warp destination by
        /// name.
        /// </summary>
        static string Describe(SolarSystem system)
        {
            return string.Format("{0} {1},{2} {3} {4} [{5}]", system.Name, system.X, system.Y, system.SystemType.PhysicalType, system.AbilityList.Count,
                string.Join("; ", system.ObjectList.Select(obj =>
                {
                    Planet planet = obj as Planet;
                    string values = planet == null ? "" : string.Format(" {0} {1} {2} {3} {4}", planet.ValueMin, planet.ValueOrg, planet.ValueRad, planet.Conditions, planet.Temperature);
                    WarpPoint warpPoint = obj as WarpPoint;
                    string destination = warpPoint == null ? "" : " to " + (warpPoint.Warp.SolarSystemA == system ? warpPoint.Warp.SolarSystemB : warpPoint.Warp.SolarSystemA).Name;
                    return string.Format("{0} {1} {2},{3} {4}{5}{6}", obj.Name, obj.StellarObjectType.Name, obj.X, obj.Y, obj.Abilities.Count, values, destination);
                })));
        }

        [Fact]
        public void AMapThatCantBeReadThrows()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "System Name := Vega\r\nSystem Physical Type := Normal\r\n");
            // Without the portrait picture index key, the loader's lookup throws
            // KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => SolarSystem.Load(file, Game.Load()));
            File.WriteAllText(file, "System Name := Vega\r\nSystem Physical Type := Spiral Galaxy\r\nPortrait Picture Index := 1\r\n");
            // With that key present the load gets further and fails on a physical type it can't
            // convert, with ArgumentException.
            Assert.Throws<ArgumentException>(() => SolarSystem.Load(file, Game.Load()));
            File.Delete(file);
        }
    }
}
