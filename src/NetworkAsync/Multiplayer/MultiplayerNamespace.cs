namespace NetworkAsync.Multiplayer
{
    /// <summary>
    /// LocationPlayer imports this namespace; nothing in it is used yet.
    /// </summary>
    internal static class MultiplayerNamespace
    {
    }
}
