/*
 * Contract for map region controllers: a display mode that defaults to DEFAULT, showing, hiding
 * and refreshing sectors, and a sector's index.
 */
using UnityEngine;

namespace mercApp.map
{
	interface IRegionController
	{
		void SetDisplayMode(RegionDisplayMode mode = RegionDisplayMode.DEFAULT);

		void ShowSectors();

		void HideSectors();

		void UpdateSectors();

		int GetSectorIndex(GameObject sector);
	}
}
