// Stand-in for the Unity engine (UnityEngine.WWW): fetches the URL with HttpClient in the background;
// a coroutine that yields it resumes once isDone.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task mTask;
		byte[] mBytes;
		string mError;

		public WWW(string url)
		{
			mTask = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await sClient.GetAsync(url))
					{
						mBytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) mError = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { mError = e.Message; }
			});
		}

		public bool isDone { get { return mTask.IsCompleted; } }
		public string error { get { return isDone ? mError : null; } }
		public byte[] bytes { get { return isDone && mBytes != null ? mBytes : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public void Dispose() { }
	}
}
