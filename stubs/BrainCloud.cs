// Stand-in for the brainCloud statistics server and its sign-in: one player's statistics, kept in memory.
using System;
using System.Collections.Generic;
using BrainCloud;

public static class BrainCloudWrapper
{
	internal static BrainCloudClient client = new BrainCloudClient();

	public static BrainCloudClient GetBC()
	{
		return client;
	}
}

namespace BrainCloud
{
	public delegate void SuccessCallback(string jsonResponse, object cbObject);
	public delegate void FailureCallback(int status, int reasonCode, string jsonError, object cbObject);

	public class BrainCloudClient
	{
		bool signedIn;
		public readonly BrainCloudPlayerStatistics PlayerStatisticsService;

		public BrainCloudClient()
		{
			PlayerStatisticsService = new BrainCloudPlayerStatistics(this);
		}

		public bool IsAuthenticated()
		{
			return signedIn;
		}

		/// <summary>The LogIn scene's part, which is not in this project: the host signs the player in.</summary>
		public void SignIn()
		{
			signedIn = true;
		}

		public class BrainCloudPlayerStatistics
		{
			readonly BrainCloudClient client;
			readonly SortedDictionary<string, long> statistics = new SortedDictionary<string, long>();

			internal BrainCloudPlayerStatistics(BrainCloudClient client)
			{
				this.client = client;
			}

			public void ReadAllPlayerStats(SuccessCallback success, FailureCallback failure = null, object cbObject = null)
			{
				Answer(success, failure, cbObject);
			}

			public void IncrementPlayerStats(Dictionary<string, object> statistics, SuccessCallback success = null, FailureCallback failure = null, object cbObject = null)
			{
				if (client.signedIn)
					foreach (var s in statistics)
						this.statistics[s.Key] = (this.statistics.TryGetValue(s.Key, out long v) ? v : 0) + Convert.ToInt64(s.Value);
				Answer(success, failure, cbObject);
			}

			/// <summary>
			/// Runs the callback at once, inside the calling method, unlike brainCloud, which sends
			/// the request and runs callbacks later as its queue is processed.
			/// </summary>
			void Answer(SuccessCallback success, FailureCallback failure, object cbObject)
			{
				if (!client.signedIn)
				{
					failure?.Invoke(403, 40304, "{\"status\":403,\"message\":\"No session\"}", cbObject);
					return;
				}
				var data = new Dictionary<string, object> { { "statistics", statistics } };
				success?.Invoke(LitJson.JsonMapper.ToJson(new Dictionary<string, object> { { "status", 200 }, { "data", data } }), cbObject);
			}
		}
	}
}
