using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Function to encrypt/decrypt byte[] using by the data streamer.
    /// </summary>
    /// <param name="encrypt">If set to <c>true</c> the data will be encrypted.</param>
    /// <param name="data">Data to be encrypted or decrypted</param>
    /// <returns>The encrypted or decrypted data.</returns>
    public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);

    /// <summary>
    /// Invitation received delegate.  Called when some information about the
    /// invitation is known.  Information arrives in two phases: the reason for why
    /// the invitation would be sent will always be firest, and then that will be
    /// followed by a call with the invitation object details.
    /// </summary>
    /// <param name="invitation">Invitation.  If set to <c>null</c>, this indicates a
    /// complete cancellation of the invitation; that is, you should not even display a
    /// notification about the invitation anymore.</param>
    /// <param name="shouldAutoAccept">If set to <c>true</c>, the invitation should be
    /// automatically accepted; this happens when the user has previously accepted an
    /// invitation and now chooses to play.</param>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
                                                    bool shouldAutoAccept);

}
