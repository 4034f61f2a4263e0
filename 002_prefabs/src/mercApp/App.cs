using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace mercApp
{
	public static class App
	{
		/// <summary>
		/// The server's address, from the settings file that ships with the game.
		/// </summary>
		public static string serverUrl = JObject.Parse(Resources.Load<TextAsset>("settings").text).Value<string>("server");

		private static readonly HttpClient _http = new HttpClient();
		private static readonly ConcurrentQueue<Action> _answers = new ConcurrentQueue<Action>();
		private static TimeSpan _serverClockOffset;

		/// <summary>
		/// Requests sent whose answers have not been handled yet.
		/// </summary>
		public static int pendingRequests { get; private set; }

		/// <summary>
		/// The server's time, as its last answer told it.
		/// </summary>
		public static DateTime ServerNow
		{
			get { return DateTime.UtcNow + _serverClockOffset; }
		}

		/// <summary>
		/// Posts the request; Update hands the answer to onAnswer on the main thread.
		/// </summary>
		public static void Post(JObject request, Action<JObject> onAnswer)
		{
			pendingRequests++;
			var content = new StringContent(request.ToString(), Encoding.UTF8, "application/json");
			_http.PostAsync(serverUrl, content).ContinueWith(t =>
			{
				var answer = JObject.Parse(t.Result.Content.ReadAsStringAsync().Result);
				_answers.Enqueue(() =>
				{
					pendingRequests--;
					_serverClockOffset = answer.Value<DateTime>("serverTime") - DateTime.UtcNow;
					onAnswer(answer);
				});
			});
		}

		/// <summary>
		/// Handles the answers that have arrived; GameController calls it each frame.
		/// </summary>
		public static void Update()
		{
			Action handle;
			while (_answers.TryDequeue(out handle)) handle();
		}
	}
}
