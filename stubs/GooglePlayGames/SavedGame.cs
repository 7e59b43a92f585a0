// Stand-in for Google Play Games' saved games namespace. Nothing in it is used; this one empty type
// exists only so that `using GooglePlayGames.BasicApi.SavedGame;` compiles.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
    }
}
