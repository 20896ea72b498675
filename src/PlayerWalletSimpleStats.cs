/// <summary>
/// Reads the player's wallet: the world model's coins (0 before the container is set).
/// </summary>
public class PlayerWalletSimpleStats
{
    public int GetBalance()
    {
        var worldModel = ServiceLocator.Container?.TryResolve<IWorldModel>();
        return worldModel != null ? worldModel.Coins : 0;
    }
}
