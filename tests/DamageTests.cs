using Xunit;

public class DamageTests
{
    [Fact]
    public void DamageKillsAndDeadPlayerIsHiddenElsewhere()
    {
        using var game = new Game();
        game.Do("hurt 30", "join");
        Assert.Contains("Me (-60.0, 1.0, 15.0) facing 0, health 70, alive,", game.Screen);
        Assert.Equal("", game.Printed());              // a joiner is told nothing while I live
        game.Do("hurt 70");
        Assert.Contains("Me (-60.0, 1.0, 15.0) facing 0, health 0, dead,", game.Screen);
        Assert.False(game.Me.activeSelf);
        Assert.Contains("Gold: 501\n", game.Screen);   // the killer is not this client

        // A joiner is told this client's player is dead (the RPC logs the view id first).
        game.Do("join");
        Assert.Equal(game.Me.GetComponent<PhotonView>().viewID + "\n", game.Printed());

        // This client's own DeadManager ignores the message; another client's hides that player.
        var view = game.Find<PhotonView>("DeadManager");
        int other = game.Other.GetComponent<PhotonView>().viewID;
        view.RPC("RpcPlayerAlreadyDead", PhotonTargets.All, other);
        Assert.True(game.Other.activeSelf);
        view.isMine = false;
        view.RPC("RpcPlayerAlreadyDead", PhotonTargets.All, other);
        Assert.False(game.Other.activeSelf);
        Assert.Contains("Other (-59.0, 1.0, 27.0) facing 180, health 100, dead,", game.Screen);
    }
}
