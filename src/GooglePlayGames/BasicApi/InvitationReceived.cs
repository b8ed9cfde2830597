using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
/// <summary>
/// Used as a delegate for the invitation received callback. Invitations may be received anytime during a session.
/// If <c>shouldAutoAccept</c> is true, you should immediately go into a game for that invitation.  This happens in
/// cases such as "quick-fire" accept, where the user has already engaged the invitation session to swap to this game.
/// Otherwise, you should register and display the invitation if in an in-game menu, so the player may accept or
/// reject it later.
/// </summary>
public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
