using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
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
		private static readonly Queue<KeyValuePair<JObject, Action<JObject>>> _requests = new Queue<KeyValuePair<JObject, Action<JObject>>>();
		private static readonly ConcurrentQueue<Action> _answers = new ConcurrentQueue<Action>();
		private static TimeSpan _serverClockOffset;

		/// <summary>
		/// Requests sent or waiting to be sent whose answers have not been handled yet.
		/// </summary>
		public static int pendingRequests
		{
			get { return _requests.Count; }
		}

		/// <summary>
		/// The server's time, as its last answer told it.
		/// </summary>
		public static DateTime ServerNow
		{
			get { return DateTime.UtcNow + _serverClockOffset; }
		}

		/// <summary>
		/// Queues the request; requests go one at a time, so that answers apply in order. Update
		/// hands the answer to onAnswer on the main thread.
		/// </summary>
		public static void Post(JObject request, Action<JObject> onAnswer)
		{
			_requests.Enqueue(new KeyValuePair<JObject, Action<JObject>>(request, onAnswer));
			if (_requests.Count == 1) SendNext();
		}

		private static void SendNext()
		{
			var request = _requests.Peek();
			var content = new StringContent(request.Key.ToString(), Encoding.UTF8, "application/json");
			_http.PostAsync(serverUrl, content).ContinueWith(t =>
			{
				var answer = JObject.Parse(t.Result.Content.ReadAsStringAsync().Result);
				_answers.Enqueue(() =>
				{
					_requests.Dequeue();
					if (_requests.Count > 0) SendNext();
					_serverClockOffset = answer.Value<DateTime>("serverTime") - DateTime.UtcNow;
					request.Value(answer);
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
