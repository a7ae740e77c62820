// Stand-in for the PlayFab cloud player-data service: sign-in by Facebook token or device id, and
// each account's user data (string keys and values). Accounts are kept in memory for the run;
// nothing is sent anywhere. Answers come back before the call returns.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
	public class PlayFabError
	{
		public string ErrorMessage { get; set; }

		public override string ToString() => ErrorMessage;
	}

	public static class PlayFabClientAPI
	{
		class Account
		{
			public string playFabId;
			public readonly Dictionary<string, string> data = new Dictionary<string, string>();
		}

		/// <summary>Accounts by their sign-in: the login kind and the device id or token.</summary>
		static readonly Dictionary<(string, string), Account> bySignIn = new Dictionary<(string, string), Account>();
		static readonly Dictionary<string, Account> byId = new Dictionary<string, Account>();
		static Account session;

		static PlayFabClientAPI()
		{
			Engine.Resetting += () => { bySignIn.Clear(); byId.Clear(); session = null; };
		}

		/// <summary>Host side: the signed-in account's id, or null.</summary>
		public static string SessionPlayFabId => session?.playFabId;

		/// <summary>Host side: the account's stored value for the key, or null.</summary>
		public static string StoredValue(string playFabId, string key) =>
			playFabId != null && byId.TryGetValue(playFabId, out Account a) && a.data.TryGetValue(key, out string v) ? v : null;

		public static void LoginWithFacebook(LoginWithFacebookRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback) =>
			Login("Facebook", request.AccessToken, request.CreateAccount, resultCallback, errorCallback);

		public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback) =>
			Login("AndroidDevice", request.AndroidDeviceId, request.CreateAccount, resultCallback, errorCallback);

		public static void LoginWithIOSDeviceID(LoginWithIOSDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback) =>
			Login("IOSDevice", request.DeviceId, request.CreateAccount, resultCallback, errorCallback);

		/// <summary>Signs in to the account of that sign-in, making it when asked; the account
		/// becomes the session's.</summary>
		static void Login(string kind, string key, bool create, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (string.IsNullOrEmpty(key))
			{
				Fail(errorCallback, "No " + kind + " id or token given");
				return;
			}
			bool made = false;
			if (!bySignIn.TryGetValue((kind, key), out Account account))
			{
				if (!create)
				{
					Fail(errorCallback, "No account for this " + kind + " sign-in");
					return;
				}
				account = new Account { playFabId = NewId() };
				bySignIn[(kind, key)] = account;
				byId[account.playFabId] = account;
				made = true;
			}
			session = account;
			resultCallback?.Invoke(new LoginResult { PlayFabId = account.playFabId, NewlyCreated = made });
		}

		static string NewId()
		{
			string id;
			do id = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
			while (byId.ContainsKey(id));
			return id;
		}

		/// <summary>Reads the named account's data (the session's when no id is given): the asked
		/// keys that it has, or all of it when no keys are asked.</summary>
		public static void GetUserData(GetUserDataRequest request, Action<GetUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (session == null)
			{
				Fail(errorCallback, "Not logged in");
				return;
			}
			Account account = session;
			if (!string.IsNullOrEmpty(request.PlayFabId) && !byId.TryGetValue(request.PlayFabId, out account))
			{
				Fail(errorCallback, "Unknown account " + request.PlayFabId);
				return;
			}
			var data = new Dictionary<string, UserDataRecord>();
			if (request.Keys == null || request.Keys.Count == 0)
			{
				foreach (KeyValuePair<string, string> entry in account.data) data[entry.Key] = new UserDataRecord { Value = entry.Value };
			}
			else
			{
				foreach (string key in request.Keys)
					if (key != null && account.data.TryGetValue(key, out string value)) data[key] = new UserDataRecord { Value = value };
			}
			resultCallback?.Invoke(new GetUserDataResult { Data = data });
		}

		/// <summary>Writes the keys into the session's account.</summary>
		public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (session == null)
			{
				Fail(errorCallback, "Not logged in");
				return;
			}
			if (request.Data != null)
				foreach (KeyValuePair<string, string> entry in request.Data) session.data[entry.Key] = entry.Value;
			resultCallback?.Invoke(new UpdateUserDataResult());
		}

		static void Fail(Action<PlayFabError> errorCallback, string message) =>
			errorCallback?.Invoke(new PlayFabError { ErrorMessage = message });
	}
}

namespace PlayFab.ClientModels
{
	public class LoginWithFacebookRequest
	{
		public bool CreateAccount { get; set; }
		public string AccessToken { get; set; }
	}

	public class LoginWithAndroidDeviceIDRequest
	{
		public bool CreateAccount { get; set; }
		public string AndroidDeviceId { get; set; }
	}

	public class LoginWithIOSDeviceIDRequest
	{
		public bool CreateAccount { get; set; }
		public string DeviceId { get; set; }
	}

	public class LoginResult
	{
		public string PlayFabId { get; set; }
		public bool NewlyCreated { get; set; }
	}

	public class GetUserDataRequest
	{
		public string PlayFabId { get; set; }
		public List<string> Keys { get; set; }
	}

	public class UserDataRecord
	{
		public string Value { get; set; }
	}

	public class GetUserDataResult
	{
		public Dictionary<string, UserDataRecord> Data { get; set; }
	}

	public class UpdateUserDataRequest
	{
		public Dictionary<string, string> Data { get; set; }
	}

	public class UpdateUserDataResult
	{
	}
}
