/*
 * Shows a promocode reward by turning each reward's icon on only when its amount is non-zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromocodeRewardWindow : WindowBase, IWindow
{
    [SerializeField] private GameObject _coinsIcon;
    [SerializeField] private GameObject _tokensIcon;
    [SerializeField] private Text _coinsCount;
    [SerializeField] private Text _tokensCount;
    [SerializeField] private GameObject _spacer;

    public void PassParameters(int coins, int jumpTokens)
    {
        // Coins
        _coinsIcon.SetActive(coins != 0);
        _coinsCount.text = coins.ToString();

        // Tokens
        _tokensIcon.SetActive(jumpTokens != 0);
        _tokensCount.text = jumpTokens.ToString();

        // The spacer appears only when both rewards show. For example, coins 50 and tokens 0 shows
        // only the coin icon, with no spacer.
        _spacer.SetActive(coins != 0 && jumpTokens != 0);
    }
}
