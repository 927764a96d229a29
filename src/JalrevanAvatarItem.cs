/*
 * Holds an avatar's name plus an optional image source that defaults to null.
 */
namespace JALREVAN.UI;

public sealed record JalrevanAvatarItem(string Name, string? Src = null);
