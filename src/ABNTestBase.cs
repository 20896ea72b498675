using UnityEngine;

/// <summary>
/// One A/B/N test: the player is drawn into one of its groups once and kept there (PlayerPrefs).
/// A test that cannot activate, or has no groups, gets the empty group and stays disabled.
/// </summary>
public abstract class ABNTestBase : MonoBehaviour
{
    private const string GROUP_KEY = "abn_test_group_";

    [SerializeField] private string _testName;
    [SerializeField] private string[] _groups;

    public string TestName => string.IsNullOrEmpty(_testName) ? GetType().Name : _testName;

    public string Group { get; private set; }

    public bool IsEnabled { get; private set; }

    public virtual void Init()
    {
        InitGroup();
    }

    protected void InitGroup()
    {
        var key = GROUP_KEY + TestName;

        if (!PlayerPrefs.HasKey(key))
        {
            var draw = CanActivateTest() && _groups != null && _groups.Length > 0;
            PlayerPrefs.SetString(key, draw ? _groups[Random.Range(0, _groups.Length)] : string.Empty);
        }

        Group = PlayerPrefs.GetString(key);
        IsEnabled = !string.IsNullOrEmpty(Group);

        OnInitCompleted(Group);
    }

    protected abstract bool CanActivateTest();

    protected virtual void OnInitCompleted(string group)
    {
    }
}
