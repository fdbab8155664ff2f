/*
 * Stand-in for the Google Play Games plugin's client types that the plugin files in src/GooglePlayGames
 * name (the client interface, the editor and Android clients, turn-based matches and invitations).
 * Nothing in the game calls them; they only have to exist.
 */
namespace GooglePlayGames.BasicApi
{
	public interface IPlayGamesClient
	{
	}

	public class DummyClient : IPlayGamesClient
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class TurnBasedMatch
	{
	}

	public class Invitation
	{
	}
}

namespace GooglePlayGames.Android
{
	public class AndroidClient : GooglePlayGames.BasicApi.IPlayGamesClient
	{
	}
}
