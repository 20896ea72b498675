/*
 * Contract for opening and closing UI windows. Windows open by type, optionally with parameters or
 * on an overlay, or by type value or by path with a place and order. Windows are looked up and
 * closed by name. Helpers cover pop-ups, limit messages, loot rewards and a set of catch windows.
 */
using UnityEngine;

public interface IWindowManager
{
  /// <summary>
  /// T must be a MonoBehaviour that also implements IWindow, and the opened window is returned as
  /// T.
  /// </summary>
  T Show<T>() where T : MonoBehaviour, IWindow;

  T Show<T>(params object[] parameters) where T : MonoBehaviour, IWindow;

  T ShowOnOverlay<T>() where T : MonoBehaviour, IWindow;

  T ShowOnOverlay<T>(params object[] parameters) where T : MonoBehaviour, IWindow;

  GameObject Show(WindowType type);

  GameObject ShowWindow(string path, UIPlaces place, int order);

  void Close(string windowName);

  bool IsUIExist(string uiName);

  BaseInfoWindow ShowPopUpAcceptOnly(string message);

  void ShowReachedLimitsMessage(bool reached);

  void ShowLootReward(RewardsController rewards, RewardSource source = default);

  void ShowCatchWindow(GameObject window);

  void RemoveAllCatchWindows();

  void CloseAllCatchUI(bool destroy = true, bool showNext = true);
}
