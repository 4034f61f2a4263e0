/*
 * Drives the town camera, the map camera and the older free camera with scripted touches and
 * checks where each one ends up. Each Touches call hands the game one frame of fingers, each given
 * by its position, its phase and, where shown, its movement since the last frame, so a finger's
 * earlier position is its position minus that delta. The map test is one long sequence whose steps
 * share camera state: every pan, zoom and frame starts where the previous step left the camera.
 * Ground positions are measured by casting camera rays onto the y = 0 plane, and the Screen helper
 * turns a world point back into a tap position.
 */
using mercApp.core;
using mercApp.map;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraTests : GameTest
{
	[Fact]
	public void TownCameraPansOnTheGroundAndZoomsWithinBounds()
	{
		Start();
		var camera = Find<Camera>("townCamera");
		// At 0.0625 units per pixel, a move of 80 and -48 px shifts the camera 5 and 3 units
		// across the ground, and its height stays at 20.
		Touches(At(500, 400, TouchPhase.Moved, 80, -48));
		// Pan speed is FOV over dpi: 20 / 320.
		Assert.Equal(new[] { -25f, 20f, 37f }, new[] { camera.transform.position.x, camera.transform.position.y, camera.transform.position.z });
		// At that speed a 1000 px drag would cover 62.5 units, so x -17 and z 49 are where the
		// pan's limits stop it.
		Touches(At(500, 400, TouchPhase.Moved, 1000, 1000));
		Assert.Equal(-17f, camera.transform.position.x);
		Assert.Equal(49f, camera.transform.position.z);

		// Fingers 100 px apart spread to 200: the FOV narrows by 100 * 0.02.
		Touches(At(400, 400, TouchPhase.Moved, -50, 0), At(600, 400, TouchPhase.Moved, 50, 0));
		Assert.Equal(18f, camera.fieldOfView, 3);
		// These fingers were 200 px apart and end 1000 apart. At 0.02 per pixel, 800 * 0.02 = 16
		// would take the FOV from 18 to 2, so it stops at its floor of 15.
		Touches(At(0, 400, TouchPhase.Moved, -400, 0), At(1000, 400, TouchPhase.Moved, 400, 0));
		Assert.Equal(15f, camera.fieldOfView);
	}

	[Fact]
	public void MapCameraPansZoomsAndFramesTheTappedSector()
	{
		Start();
		var map = Scene.map;
		map.SetActive(true);
		var controller = map.GetComponent<MapController>().cameraController;
		var camera = controller.camera;
		// This is the horizontal plane through the origin, and each ground point below is where a
		// camera ray meets it.
		var ground = new Plane(Vector3.up, Vector3.zero);
		Host.Frame();

		// The ground point under the finger stays under it.
		var start = ground.GetIntersection(camera.ScreenPointToRay(new Vector2(500, 400)));
		Touches(At(500, 400, TouchPhase.Began));
		Touches(At(560, 430, TouchPhase.Moved));
		AssertNear(start, ground.GetIntersection(camera.ScreenPointToRay(new Vector2(560, 430))));
		Touches(At(560, 430, TouchPhase.Ended));

		// After a pan, spreading from 200 to 400 px halves the FOV about the pinch centre.
		Touches(At(260, 300, TouchPhase.Began));
		// A single finger pans from 260,300 to 212,284 before the second finger lands.
		Touches(At(212, 284, TouchPhase.Moved));
		// Fingers at 212 and 412 have their midpoint at 312, so the pinch centre's ground point is
		// taken before the pinch starts.
		var centre = ground.GetIntersection(camera.ScreenPointToRay(new Vector2(312, 284)));
		Touches(At(212, 284, TouchPhase.Stationary), At(412, 284, TouchPhase.Began));
		// The fingers go from 200 to 400 px apart, so the FOV halves from 14 to 7.
		Touches(At(112, 284, TouchPhase.Moved), At(512, 284, TouchPhase.Moved));
		Assert.Equal(7f, camera.fieldOfView, 3);
		AssertNear(centre, ground.GetIntersection(camera.ScreenPointToRay(new Vector2(312, 284))));
		// At the same ratio, spreading to 1000 px would give 7 * 400 / 1000 = 2.8, so the FOV is
		// held at the minimum instead.
		Touches(At(0, 284, TouchPhase.Moved), At(1000, 284, TouchPhase.Moved));
		Assert.Equal(MapCameraController.MIN_FIELD_OF_VIEW, camera.fieldOfView);
		// Both fingers lift in one frame; the rotator follows the FOV in the next frame.
		Touches(At(0, 284, TouchPhase.Ended), At(1000, 284, TouchPhase.Ended));
		Touches();
		var rotation = GameObject.Find("interface").transform.localRotation;
		Assert.Equal(Quaternion.Euler(2, 180, 0), rotation);

		// A long drag stops where the view's corner meets the map's bounding box.
		Touches(At(500, 400, TouchPhase.Began));
		Touches(At(1000, 700, TouchPhase.Moved));
		Touches(At(3000, 3000, TouchPhase.Moved));
		// Viewport 0,0 is the bottom-left corner of the view. Its ground x stopping at -8 shows
		// the 3000 px drag was cut short.
		Assert.Equal(-8f, ground.GetIntersection(camera.ViewportPointToRay(Vector2.zero)).x, 3);
		Touches(At(3000, 3000, TouchPhase.Ended));

		// A touch over the UI does not pan.
		var panel = Host.Make<Image>("panel");
		// The 200 by 200 panel spans 400 to 600 across and 300 to 500 up, so both the touch at
		// 500,400 and the move to 450,350 land on it.
		panel.transform.position = new Vector3(500, 400, 0);
		((RectTransform)panel.transform).sizeDelta = new Vector2(200, 200);
		var before = controller.transform.position;
		Touches(At(500, 400, TouchPhase.Began));
		Touches(At(450, 350, TouchPhase.Moved));
		AssertNear(before, controller.transform.position);
		Touches(At(450, 350, TouchPhase.Ended));
		// Removing the panel lets the tap below reach the map.
		Object.Destroy(panel.gameObject);

		// A tap frames the sector under it.
		var target = map.GetComponent<MapController>().sectors[14].bounds.center;
		// This is the screen pixel of sector 14's centre, so the tap lands on that sector.
		var tap = Screen(camera, target);
		Touches(At(tap.x, tap.y, TouchPhase.Began));
		Touches(At(tap.x, tap.y, TouchPhase.Ended));
		Assert.True(controller.IsAnimating());
		// The fingers are cleared so the animation frames run without touches. After twelve frames
		// the camera is expected at sector 14's stored view.
		Host.SetTouches();
		for (int i = 0; i < 12; i++) Host.Frame();
		AssertNear(MapCameraController.VIEW_MAP_SECTORS[14].position, controller.transform.localPosition);
		Assert.Equal(6.5f, camera.fieldOfView);
	}

	[Fact]
	public void OldMapCameraPansPastItsDeadZoneZoomsAndEasesToAFocusPoint()
	{
		Start();
		var camera = Host.Make<CameraController>("oldMapCamera");
		// These speed limits and this scale set the pan, and the dead zone and the x steps below
		// depend on them.
		camera.moveMinSpeed = 0.5f;
		camera.moveMaxSpeed = 5;
		camera.moveSpeedFactor = 0.1f;
		camera.transform.position = new Vector3(0, 20, 0);
		camera.FocusPoint(camera.transform.position);

		Touches(At(500, 400, TouchPhase.Began));
		// A 10 px move stays inside the dead zone, so the camera does not move and moved stays
		// false.
		Touches(At(510, 400, TouchPhase.Moved, 10, 0));
		Assert.Equal(0f, camera.transform.position.x);
		Assert.False(camera.moved);
		// The next move crosses the dead zone, and the camera moves 2 units in the opposite
		// direction along x.
		Touches(At(520, 400, TouchPhase.Moved, 1, 0));
		Assert.Equal(-2f, camera.transform.position.x);
		Assert.True(camera.moved);
		Touches(At(520, 400, TouchPhase.Moved, 100, 0));
		Assert.Equal(-13f, camera.transform.position.x);
		Touches(At(520, 400, TouchPhase.Ended));
		Assert.False(camera.moved);

		// Spreading by 4 px moves forward by 2 along the camera's z.
		Touches(At(400, 400, TouchPhase.Moved, -2, 0), At(504, 400, TouchPhase.Moved, 2, 0));
		Assert.Equal(2f, camera.transform.position.z);

		Host.SetTouches();
		camera.FocusPoint(new Vector3(5, 20, -5));
		// One frame closes half of the 18-unit x gap between -13 and 5, putting the camera at -4.
		Host.Frame();
		Assert.Equal(-4f, camera.transform.position.x, 3);
		for (int i = 0; i < 20; i++) Host.Frame();
		Assert.True(Vector3.Distance(new Vector3(5, 20, -5), camera.transform.position) <= 0.4f);
	}

	/// <summary>
	/// Maps a world point to pixels from its x and z offset to the camera, around the centre
	/// 512,384 of a 1024 by 768 screen. The vertical half-extent is 30 times the tangent of half
	/// the FOV, and the horizontal one is that times 1024/768. Camera rotation is not used, so a
	/// point at the camera's own x and z maps to 512,384.
	/// </summary>
	private static Vector2 Screen(Camera camera, Vector3 world)
	{
		float half = 30 * (float)System.Math.Tan(camera.fieldOfView * System.Math.PI / 360);
		var c = camera.transform.position;
		return new Vector2(512 + (world.x - c.x) / (half * 1024 / 768f) * 512, 384 + (world.z - c.z) / half * 384);
	}

	/// <summary>
	/// Vectors count as equal within 0.01, so rounding does not fail the test, and the failure
	/// message shows both vectors.
	/// </summary>
	private static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}
}
