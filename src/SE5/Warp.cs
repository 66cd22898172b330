/*
 * Links two solar systems and gives the direction from either end toward the other as radians.
 */
using System;

namespace Genesis.SE5
{
	internal class Warp
	{
		private SolarSystem _systemA, _systemB;

		public Warp(SolarSystem systemA, SolarSystem systemB)
		{
			_systemA = systemA; _systemB = systemB;
		}

		public SolarSystem SolarSystemA
		{
			get { return _systemA; }
		}
		public SolarSystem SolarSystemB
		{
			get { return _systemB; }
		}
		public double RadiansFrom(SolarSystem system)
		{
			SolarSystem start;
			SolarSystem end;
			if (system == _systemA)
			{ start = _systemA; end = _systemB; }
			else if (system == _systemB)
			{ start = _systemB; end = _systemA; }
			else
				throw new ArgumentException("Cannot calculate " +
					"angle of warp because the specified system is invalid for this warp point");
			// Passing a system that is neither end throws ArgumentException.
			return GetWarpAngle(start, end);
		}
		public static double GetWarpAngle(SolarSystem system1, SolarSystem system2)
		{
			double angleInRadians = Math.Atan2(system2.Y - system1.Y,
				system2.X - system1.X);
			// Atan2 returns values from -π to π, and adding 2π maps them into 0 to 2π. A system
			// straight down (dx 0, dy -1) gives -π/2, which becomes 3π/2.
			if (angleInRadians < 0.0)
			{
				angleInRadians += 2.0 * Math.PI;
			}
			return angleInRadians;
		}
	}
}
