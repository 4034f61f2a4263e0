using System;
using Newtonsoft.Json;

namespace mercApp.models
{
	public abstract class ChangeEventSource<T> where T : ChangeEventSource<T>
	{
		public static event EventHandler<ChangedArgs<T>> Changed;

		/// <summary>
		/// Raises Changed with now when its data differ from those of before.
		/// </summary>
		public static void MaybeFireChanged(T before, T now)
		{
			if (Changed != null && JsonConvert.SerializeObject(before) != JsonConvert.SerializeObject(now))
			{
				Changed(now, new ChangedArgs<T> { Now = now });
			}
		}
	}
}
