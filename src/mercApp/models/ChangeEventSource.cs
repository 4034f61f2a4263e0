using System;
using Newtonsoft.Json;

namespace mercApp.models
{
	public abstract class ChangeEventSource<T> where T : ChangeEventSource<T>
	{
		private static EventHandler<ChangedArgs<T>> _changed;
		private static T _now;

		/// <summary>
		/// Raised when the model's data change; a handler added while a model is kept runs at once
		/// with it.
		/// </summary>
		public static event EventHandler<ChangedArgs<T>> Changed
		{
			add
			{
				_changed += value;
				if (_now != null) value(_now, new ChangedArgs<T> { Now = _now });
			}
			remove { _changed -= value; }
		}

		/// <summary>
		/// Keeps now and raises Changed with it when its data differ from those of before.
		/// </summary>
		public static void MaybeFireChanged(T before, T now)
		{
			_now = now;
			if (_changed != null && JsonConvert.SerializeObject(before) != JsonConvert.SerializeObject(now))
			{
				_changed(now, new ChangedArgs<T> { Now = now });
			}
		}
	}
}
