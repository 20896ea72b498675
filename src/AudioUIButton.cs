using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// A button that plays the click sound and then runs its onClick handlers; a Button on the same
/// object clicks it.
/// </summary>
public class AudioUIButton : MonoBehaviour
{
    [Inject] private IAudioManager _audioManager;

    public event Action onClick;

    private void Awake()
    {
        Button button = GetComponent<Button>();
        if (button != null)
            button.onClick.AddListener(Click);
    }

    public void Click()
    {
        if (_audioManager != null)
            _audioManager.PlaySound(SoundVariant.button);
        onClick?.Invoke();
    }
}
