using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class ConfigTests
{
	[Fact]
	public void ReturningPlayerReadsTheNoticeOfTheRemoteConfig()
	{
		// A player past the guide's first step, saved as the guide saves it at that step's last tap (mission 1-1).
		Game.StartInMainCity();
		ServiceManager.ServiceScene.GetMainRole().UpdateGuideStepInfo(0, 2);
		Game.Do("wait 1");
		Host.Quit();

		string screen = RunWithConfigStandIn("tap UI Root/Camera/loginui/StartBtn\nwait 6\nscreen\n");

		Assert.Contains("noticeui/content/CC/GameObject/LabelTitle \"Welcome to Flower Town\"", screen);
		Assert.Contains("noticeui/content/CC/GameObject/LabelContent \"Thank you for playing! New missions are on their way.\"", screen);
	}

	[Fact]
	public void NewPlayerOnTheGuidesFirstStepGetsNoNotice()
	{
		Game.Start(true);
		Host.Quit();

		string screen = RunWithConfigStandIn("tap UI Root/Camera/loginui/StartBtn\nwait 6\nscreen\n");

		Assert.Contains("uimaincity/content/CT/content/item_gold/num \"2,000\"", screen);
		Assert.DoesNotContain("noticeui", screen);
	}

	/// <summary>
	/// One run of the host program (a new process, as a player starts the game) on the tests' data folder,
	/// with its HTTP proxy set to a local server that answers as the config stand-in (stubs/ConfigServer):
	/// its Config.xml to every request. Returns what the run printed.
	/// </summary>
	internal static string RunWithConfigStandIn(string input)
	{
		byte[] config = File.ReadAllBytes(Path.Combine(Application.dataPath, "stubs", "ConfigServer", "Config.xml"));
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Thread server = new Thread(() => Answer(listener, config)) { IsBackground = true };
		server.Start();
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
		{
			WorkingDirectory = Application.dataPath,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["http_proxy"] = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		using (Process host = Process.Start(start))
		{
			host.StandardInput.Write(input);
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			listener.Stop();
			return output;
		}
	}

	static void Answer(TcpListener listener, byte[] body)
	{
		try
		{
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					NetworkStream stream = client.GetStream();
					StreamReader request = new StreamReader(stream, Encoding.ASCII);
					while (!string.IsNullOrEmpty(request.ReadLine()))
					{
					}
					stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
					stream.Write(body);
				}
			}
		}
		catch (SocketException)
		{
			// the listener stopped
		}
	}
}
