using System;
using com.telrovex.debug;
using UnityEngine;
using Zenject;

public class EditorAdsManager : IAds
{
    public void Init()
    {
    }

    public void ShowInterstitial(Action onFinished, Action onCancelled)
    {
        onFinished();
    }

    public void ShowRewarded(Action onReward, Action onCancelled)
    {
        onReward();
    }
}
