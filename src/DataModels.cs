/*
 * Namespace of the game's data models, imported by the multiplayer duel list and panel. The models
 * they use (ST_TBM_MatchData and its replays) are in the global namespace, so it declares nothing.
 */
namespace DataModels
{
}
