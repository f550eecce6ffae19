/*
 * Declares a delegate taking an Invitation and a shouldAutoAccept flag.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi {
    public delegate void InvitationReceivedDelegate(Invitation invitation,
	bool shouldAutoAccept);

}         
