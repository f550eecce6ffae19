/*
 * Planet subclass whose SimulPlanetLevel repeats PlanetLevel's clamping and output updates. It
 * skips the achievement event, the upgrade-cost update and the manager check.
 */
using Mono.Math;

namespace PM_Data
{ public class SimulPlanetInfo : Data_Planet
	{

		public int SimulPlanetLevel	{
			get{ return _PlanetLevel; }
			set{ 
				if (value < 1) return;

				_PlanetLevel = 1 <= MaxUpgradCount 
					? ( value < MaxUpgradCount ? value : MaxUpgradCount )
					: value;
				if (TopLevel < _PlanetLevel)
					TopLevel = _PlanetLevel;

				UpdateAchieveAdvantage();
				UpdateCollectTimeInterval();
				UpdateCollectCrystal();
			}
		}

	} /// ~com
} // ~for namespace
