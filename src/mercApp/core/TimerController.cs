using System;
using System.Collections.Generic;
using System.Linq;

namespace mercApp.core
{
	public static class TimerController
	{
		public class Timer
		{
			public DateTime end;
			public DateTime nextTick;
			public Action<double> onSecond;
		}

		private static readonly List<Timer> _timers = new List<Timer>();

		/// <summary>
		/// Calls back once a second with the seconds left until end, the last time with 0.
		/// </summary>
		public static Timer RegisterTimer(DateTime end, Action<double> secondsLeft)
		{
			var timer = new Timer { end = end, nextTick = DateTime.UtcNow.AddSeconds(1), onSecond = secondsLeft };
			_timers.Add(timer);
			return timer;
		}

		public static void DeregisterTimer(Timer timer)
		{
			_timers.Remove(timer);
		}

		/// <summary>
		/// GameController calls it each frame.
		/// </summary>
		public static void Update()
		{
			foreach (var timer in _timers.Where(t => t.nextTick <= DateTime.UtcNow).ToList())
			{
				timer.nextTick = timer.nextTick.AddSeconds(1);
				double left = Math.Max(0, (timer.end - App.ServerNow).TotalSeconds);
				if (left == 0) _timers.Remove(timer);
				timer.onSecond(left);
			}
		}
	}
}
