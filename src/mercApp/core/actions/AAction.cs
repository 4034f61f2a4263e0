using System;
using mercApp.core.serverEvent;
using mercApp.models;
using mercApp.models.Constants;
using Newtonsoft.Json.Linq;

namespace mercApp.core.actions
{
	/// <summary>
	/// A request to the server, named by its class and carrying its public fields.
	/// </summary>
	public abstract class AAction<TResult>
	{
		public void Run()
		{
			Run(null);
		}

		/// <summary>
		/// Sends the action. The answer's models replace those in Models, each raising Changed when
		/// its data differ; then its server events fire and the callback gets the result. An error
		/// answer shows the error dialog instead, and the callback is not called.
		/// </summary>
		public void Run(Action<TResult> callback)
		{
			var request = new JObject { { "action", GetType().Name }, { "fields", JObject.FromObject(this) } };
			App.Post(request, answer => OnAnswer(answer, callback));
		}

		private static void OnAnswer(JObject answer, Action<TResult> callback)
		{
			if (answer["error"] != null)
			{
				Dialog.Show(Models.i18n.Get("error"), (string)answer["error"]);
				return;
			}

			if (answer["con"] != null) Models.con = answer["con"].ToObject<Config>();
			Apply(answer, "i18n", ref Models.i18n);
			Apply(answer, "user", ref Models.user);
			Apply(answer, "town", ref Models.town);
			Apply(answer, "group", ref Models.group);

			foreach (JObject e in answer["events"] ?? new JArray())
			{
				var type = Type.GetType(typeof(IServerEvent).Namespace + "." + e["name"] + "Event");
				((IServerEvent)e.ToObject(type)).Fire();
			}

			if (callback != null) callback(answer["result"] == null ? default(TResult) : answer["result"].ToObject<TResult>());
		}

		private static void Apply<T>(JObject answer, string key, ref T model) where T : ChangeEventSource<T>
		{
			if (answer.Property(key) == null) return;
			var before = model;
			model = answer[key].ToObject<T>();
			ChangeEventSource<T>.MaybeFireChanged(before, model);
		}
	}
}
