// Stand-in for the Google Play Games plug-in's types that src/GooglePlayGames needs.
namespace GooglePlayGames
{
	public class PlayGamesUserProfile
	{
		public string displayName { get; }
		public string playerId { get; }
		public string avatarUrl { get; }

		protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
		{
			this.displayName = displayName;
			this.playerId = playerId;
			this.avatarUrl = avatarUrl;
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// Successes are positive, failures zero or negative.
	public enum ResponseStatus
	{
		Success = 1,
		SuccessWithStale = 2,
		InternalError = 0,
		NotAuthorized = -1,
		Timeout = -2
	}
}
