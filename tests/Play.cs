using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as the host does, with a fixed seed, its preferences in a
/// temporary file and no way out to the network; it reads what the game printed.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();

	protected Play()
	{
		Console.SetOut(output);
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ClosedPort());
		PlayerPrefs.path = prefs;
		Program.Start(1);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}

	protected string Printed
	{
		get { return output.ToString(); }
	}

	protected static GameController Game
	{
		get { return GameController.Instance; }
	}

	protected static PlayerControler Hero
	{
		get { return PlayerControler.instance; }
	}

	protected static EnemyControler Enemy
	{
		get { return EnemyControler.instance; }
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Commands.Run(command);
	}

	protected static GameObject Find(string name)
	{
		return Engine.Objects.First(g => g.name == name);
	}

	/// <summary>
	/// Runs frames until the condition holds, failing past the time given.
	/// </summary>
	protected static void Until(Func<bool> condition, float seconds = 10)
	{
		for (int frames = 0; !condition(); frames++)
		{
			Assert.True(frames < seconds * 60, "timed out");
			Engine.Step();
		}
	}

	/// <summary>
	/// Scene 1 against one kind of enemy (0 grabber, 1 blocker, 2 android, 3 teleporter),
	/// until the ki bar takes taps.
	/// </summary>
	protected static void Fight(int enemy)
	{
		Run("scene 1");
		Spawner.instance.enemies = new[] { Spawner.instance.enemies[enemy] };
		Until(() => KiBar.instance.canClick);
	}

	/// <summary>
	/// Starts a defend round, as an enemy's counter does, until its arrows show.
	/// </summary>
	protected static void DefendRound()
	{
		Game.mode = GameController.MODE_DEF;
		Game.NextRound();
		Until(() => Game.movelist.activeSelf);
	}

	protected static bool MarkerOnTarget()
	{
		Bounds marker = KiBar.instance.movingPart.GetComponent<BoxCollider2D>().bounds;
		Bounds target = KiBar.instance.targetPart.GetComponent<BoxCollider2D>().bounds;
		return marker.min.x > target.min.x && marker.max.x < target.max.x;
	}

	protected static string Result()
	{
		GameObject text = Find("ResultText");
		return text.activeSelf ? text.GetComponent<SpriteRenderer>().sprite.name : "";
	}

	/// <summary>
	/// Taps the screen half of each arrow of the defend round, in order.
	/// </summary>
	protected static void TapArrows()
	{
		MoveListController list = MoveListController.instance;
		for (int i = 0; i < list.numArrow; i++)
			Run(list.arrows[i].currentDirection == "right" ? "tap 960 360" : "tap 320 360");
	}

	static int ClosedPort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>
	/// While the action runs, a local HTTP server set as the proxy answers one request.
	/// </summary>
	protected static void Serve(string status, string body, Action action)
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task answer = Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				NetworkStream stream = client.GetStream();
				var request = new StringBuilder();
				var buffer = new byte[1024];
				while (!request.ToString().Contains("\r\n\r\n"))
					request.Append(Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length)));
				byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
				stream.Write(response, 0, response.Length);
			}
		});
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		try
		{
			action();
			Assert.True(answer.Wait(5000));
		}
		finally
		{
			listener.Stop();
		}
	}
}
