// Stand-in for the Twitch chat package's badge and emote records, which IRC.cs only holds in lists.
public struct ChatterBadge
{
}

public struct ChatterEmote
{
}
