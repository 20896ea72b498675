using UnityEngine;

/// <summary>
/// Shows windows by type; overlay variants stack over the current window.
/// </summary>
public interface IWindowManager
{
  T Show<T>() where T : MonoBehaviour, IWindow;

  T Show<T>(params object[] parameters) where T : MonoBehaviour, IWindow;

  T ShowOnOverlay<T>() where T : MonoBehaviour, IWindow;

  T ShowOnOverlay<T>(params object[] parameters) where T : MonoBehaviour, IWindow;
}
