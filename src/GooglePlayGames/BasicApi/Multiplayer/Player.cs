/*
 * A player is a user profile built from a display name, player ID and avatar URL.
 */
using System.Runtime.CompilerServices;
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Player : PlayGamesUserProfile
	{
		internal Player(string displayName, string playerId, string avatarUrl) : base(displayName, playerId, avatarUrl)
		{
		}
	}
}
