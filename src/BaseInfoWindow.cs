/*
 * Shows a message, localized through the injected provider when asked, and with auto-close on it
 * waits out the show time in 0.1 s steps, then fades the CanvasGroup to zero over 0.3 s and
 * closes. Init must run first, since it fetches the CanvasGroup the fade uses.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

[RequireComponent(typeof(CanvasGroup))]
public class BaseInfoWindow : WindowBase {
	
	private const float MINShowTime = 0.2f;
	
	private const float TimeStep = 0.1f;
	
	private const float TimeFadeOut = 0.3f;
	private CanvasGroup _canvasGroup;
	
	[Inject] private ILocalizationProvider _localization;
	
	[SerializeField] 
	private Text infoMessage;
	
	private float _showTime;

        protected override void Init() {
            base.Init();
            _canvasGroup = GetComponent<CanvasGroup>();
        }

        public void PassParameters(string infoMsg, bool needLocalize = false, bool autoClose = true,
            float showTime = 0) {
            infoMessage.text = needLocalize ? _localization.GetLocalization(infoMsg) : infoMsg;
            // Shorter times are raised to 0.2 s, so a show time of 0 still gives about two steps.
            _showTime = Mathf.Max(showTime, MINShowTime);
            // With autoClose false nothing here closes the window; the caller must.
            if (autoClose) StartCoroutine(RunShow());
            }

        // The text stays for the show time, counted down in steps, then the window fades out and closes.
        private IEnumerator RunShow() {
            while (_showTime > 0) {
                yield return new WaitForSeconds(TimeStep);
                _showTime -= TimeStep;
            }
            FadeOut();
        }

        private void FadeOut() {
            // Close runs only once the fade has finished.
            _canvasGroup.DOFade(0, TimeFadeOut).OnComplete(Close);
        }
    }
