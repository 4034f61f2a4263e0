/*
 * Tutorial step shown on the first two iterations of each 25-iteration cycle, from iteration 26
 * onward.
 */
using mercApp.models;
using UnityEngine;

namespace mercApp.tutorial
{
	public class MapRestarted : ATutorialStep
	{
		public static string stepName = "mapRestarted";
		
		public MapRestarted()
		{
			_name = stepName;
			_text = Models.i18n.Get( "tutorial.step.mapRestarted_" + ( (int)(Models.user.iteration/25f) % 5 ) );
		}
		
		public override bool Init()
		{
			int iteration = Models.user.iteration;
			// Example: 50 and 51 pass (remainders 0 and 1), and text variant 50/25 = 2 is used; 52
			// and 25 return false.
			if (iteration < 26 || iteration % 25 >= 2)
			{
				return false;
			}
			
			Complete();
			return true;
		}
	}
}
