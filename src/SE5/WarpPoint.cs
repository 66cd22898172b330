/*
 * A stellar object that is one end of a Warp linking two solar systems. Loading takes two steps.
 * CreateWarpPoint reads the common fields and keeps only the destination system's name, leaving
 * the warp unset. Once all systems exist, FinishLoadingWarpPoint either finds a Warp in the shared
 * buildWarps list that joins the parent and that system, or creates one and appends it, so both
 * ends share one Warp. Store writes the destination system and the sector of the matching warp
 * point found there.
 */
using System;
using System.Collections.Generic;

namespace Genesis.SE5
{
    class WarpPoint : StellarObject
    {
        Warp _warp;
        SolarSystem _dest;
        /// <summary>
        /// Destination system name from the record. It is only used by FinishLoadingWarpPoint to
        /// resolve _dest.
        /// </summary>
        string _loadDestName;

        public WarpPoint(Warp warp, Data.StellarObjectType type, SolarSystem parent)
            : base(type)
        {
            _warp = warp;
            Name = "Warp Point";
            if (_warp != null)
            {
                // The destination is the end that is not the parent. If parent is neither end,
                // _dest becomes SolarSystemA.
                if (parent == _warp.SolarSystemA)
                    _dest = warp.SolarSystemB;
                else
                    _dest = warp.SolarSystemA;
            }
            else
            {
                _dest = null;
            }
        }

        internal Warp Warp { get { return _warp; } }

        public override void Store(System.IO.StreamWriter writer, string prefix)
        {
            WarpPoint otherEnd = null;
            // The other end is the first warp point in the destination whose Warp is the same
            // object, compared by reference.
            foreach (StellarObject obj in _dest.ObjectList)
            {
                WarpPoint wp = obj as WarpPoint;
                if (wp != null && wp.Warp == _warp)
                {
                    otherEnd = wp;
                    break;
                }
            }

            writer.WriteLine("{0,-50}:= {1}", prefix + "Physical Type", Enums.AsString(_type.PhysicalType));
            writer.WriteLine("{0,-50}:= {1}", prefix + "Sector Location", String.Format("{0}, {1}", _x, _y));
            writer.WriteLine("{0,-50}:= {1}", prefix + "Name", _name);
            writer.WriteLine("{0,-50}:= {1}", prefix + "WP Destination System", _dest.Name);
            writer.WriteLine("{0,-50}:= {1}", prefix + "WP Destination Sector", String.Format("{0}, {1}", otherEnd._x, otherEnd._y));
            writer.WriteLine("{0,-50}:= {1}", prefix + "Stellar Object Name", _type.Name);
            writer.WriteLine("{0,-50}:= {1}", prefix + "Number of Abilities", _abilities.Count);
            for (int i = 0; i < _abilities.Count; i++)
            {
                _abilities[i].Store(writer, String.Format("{0}Ability {1} ", prefix, i + 1));
            }
        }

        public void FinishLoadingWarpPoint(List<Warp> buildWarps, 
                                      List<SolarSystem> allSystems, 
                                      SolarSystem parentSystem)
        {
            _dest = null;
            foreach (Warp warp in buildWarps)
            {
                // Matches a warp in either orientation. The parent is compared by reference, while
                // the destination is compared by name.
                if (((warp.SolarSystemA == parentSystem) && (warp.SolarSystemB.Name == _loadDestName)) ||
                    ((warp.SolarSystemB == parentSystem) && (warp.SolarSystemA.Name == _loadDestName)))
                {
                    _warp = warp;
                    _dest = (_warp.SolarSystemA == parentSystem) ? _warp.SolarSystemB : _warp.SolarSystemA;
                    break;
                }
            }
            // _warp is still null here only when CreateWarpPoint built this object and no existing
            // warp matched.
            if (_warp == null)
            {
                foreach (SolarSystem system in allSystems)
                {
                    if (system.Name == _loadDestName)
                    {
                        _dest = system;
                        break;
                    }
                }
                if (_dest == null)
                {
                    throw new ApplicationException("Failed to load warp points because the specified destination was not found: " + _loadDestName);
                }

                // Appending the new warp lets the other end find it later. For example, a point in
                // Alpha naming Beta creates Warp(Alpha, Beta). Beta's point naming Alpha then
                // matches it through the SolarSystemB == parentSystem branch.
                _warp = new Warp(parentSystem, _dest);
                buildWarps.Add(_warp);
            }
        }

        public static WarpPoint CreateWarpPoint(Dictionary<string, string> properties, string prefix, Data.StellarObjectType type, GameData gameData, SolarSystem parentSystem)
        {
            string destinationSystemName = properties[prefix + "wp destination system"];
            // Passing a null warp makes the constructor leave _dest null. Create then reads the
            // name, location and abilities.
            WarpPoint wp = new WarpPoint(null, type, parentSystem);
            wp.Create(properties, prefix, gameData);
            wp._loadDestName = destinationSystemName;
            return wp;
        }
    }
}
