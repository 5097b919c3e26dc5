// Stand-in for the mobile game-service and share plug-in (no sign-in service is reached): the
// connection completes on the next frame, scores are kept here per leaderboard and the
// leaderboard and share sheet are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState
{
	DISCONNECTED,
	CONNECTED
}

public class BaseIOSFeaturePreview : MonoBehaviour
{
}

/// <summary>
/// One instance, made on first use, that survives scene loads.
/// </summary>
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T current;

	public static T instance
	{
		get
		{
			if (current == null)
			{
				var holder = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(holder);
				current = holder.AddComponent<T>();
			}
			return current;
		}
	}
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected;
	public UM_ConnectionState ConnectionSate = UM_ConnectionState.DISCONNECTED;
	readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public void Connect()
	{
		StartCoroutine(ConnectOnNextFrame());
	}

	IEnumerator ConnectOnNextFrame()
	{
		yield return null;
		ConnectionSate = UM_ConnectionState.CONNECTED;
		if (OnPlayerConnected != null)
			OnPlayerConnected();
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
			bestScores[leaderboardId] = score;
	}

	public void ShowLeaderBoardUI(string leaderboardId)
	{
		long best;
		bestScores.TryGetValue(leaderboardId, out best);
		Debug.Log("[leaderboard] " + leaderboardId + ": " + best);
	}
}

public static class UM_ShareUtility
{
	public static void FacebookShare(string text)
	{
		Debug.Log("[share] " + text);
	}
}
