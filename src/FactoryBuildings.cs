/// <summary>
/// The buildings of one kind that are in the game, as IFactoryProvider.FactoryOf hands them out.
/// </summary>
public class FactoryBuildings<T>
{
    public T[] BuildingsInGame { get; }

    public FactoryBuildings(T[] buildingsInGame)
    {
        BuildingsInGame = buildingsInGame;
    }
}
