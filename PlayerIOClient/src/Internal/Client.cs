/*
 * Declares the signature for a factory producing a Client from game, user, branding and insight
 * settings.
 */
namespace PlayerIOClient.Internal
{
    internal delegate Client ClientFactoryDelegate(string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, string partnerId, PlayerInsightManager.PlayerInsightState playerInsightState);
}
