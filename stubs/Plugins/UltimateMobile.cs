// Stands in for Stan's Assets Ultimate Mobile (SA.Common.Pattern.Singleton<T> and the UM_ types): push registration
// answers a device id made from this machine's name; local notifications and their cancel are printed; the game service's
// player is signed out (empty id) until Connect signs it in. Nothing is sent anywhere.
using System;
using System.Security.Cryptography;
using System.Text;
using SA.Common.Pattern;
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		// the one on the scene, else a new object that carries it
		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent(typeof(T)) as T;
				}
				return instance;
			}
		}

		protected virtual void Awake()
		{
			if (instance == null) instance = this as T;
		}
	}
}

public class UM_PushRegistrationResult
{
	internal UM_PushRegistrationResult(string id) { deviceId = id; }

	public bool IsSucceeded { get { return deviceId != null; } }
	public string deviceId { get; private set; }
}

public class UM_NotificationController : Singleton<UM_NotificationController>
{
	int lastId;

	public static event Action<UM_PushRegistrationResult> OnPushIdLoadResult;

	// this machine's id, the same on every run
	internal static string DeviceId(int length)
	{
		byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
		return Convert.ToHexString(h).ToLowerInvariant().Substring(0, length);
	}

	public void RetrieveDevicePushId()
	{
		if (OnPushIdLoadResult != null) OnPushIdLoadResult(new UM_PushRegistrationResult(DeviceId(64)));
	}

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		Console.WriteLine("ScheduleLocalNotification " + ++lastId + " in " + seconds + "s: " + title + ": " + message);
		return lastId;
	}

	public void CancelAllLocalNotifications() { Console.WriteLine("CancelAllLocalNotifications"); }
}

public class UM_PlayerTemplate
{
	internal UM_PlayerTemplate(string id) { PlayerId = id; }

	public string PlayerId { get; private set; }
}

public class UM_GameServiceManager : Singleton<UM_GameServiceManager>
{
	UM_PlayerTemplate player = new UM_PlayerTemplate(string.Empty);

	public UM_PlayerTemplate Player { get { return player; } }

	// signs in this machine's player
	public void Connect() { player = new UM_PlayerTemplate("g" + UM_NotificationController.DeviceId(20)); }
}
