using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the A/B/N tests placed under it and starts them on Init.
/// </summary>
public class ABNTestManager : MonoBehaviour, IABNTestManager
{
    private ABNTestBase[] _tests = new ABNTestBase[0];

    public void Init()
    {
        _tests = GetComponentsInChildren<ABNTestBase>(true);

        foreach (var test in _tests)
        {
            test.Init();
        }
    }

    public bool IsTestStarted(string testName)
    {
        var test = TestByName(testName);
        return test != null && test.IsEnabled;
    }

    public ABNTestBase TestByName(string testName)
    {
        return _tests.FirstOrDefault(t => t != null && t.TestName == testName);
    }
}
