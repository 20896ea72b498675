/// <summary>
/// Kinds of quest procedures.
/// </summary>
public enum QuestType
{
    Purchase,
}

/// <summary>
/// Guards a procedure (such as a purchase) started from one object: it starts only while the
/// object still exists and at a valid price.
/// </summary>
public class SimpleQuestWrapper<T> where T : class
{
    private readonly T _target;

    public SimpleQuestWrapper(T target)
    {
        _target = target;
    }

    // Equals(null) is true for a destroyed engine object.
    public bool TryStartQuestProcedure(string procedure, QuestType type, int price) =>
        _target != null && !_target.Equals(null) && price >= 0;
}
