using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

public class BuyInsufficientResourceWindow : WindowBase, IWindow 
{
	/// <summary>
	/// Handlers receive the arguments in the order bool, int, Product; all subscribers must keep to
	/// that order.
	/// </summary>
	public  event Action<bool, int, Product> OnBuyResult;

	[SerializeField] 
	private Text _description;
	
	[SerializeField] 
	private Text _countField;
	
	[SerializeField]
	private Text _price;

	[SerializeField] 
	private IAPButton _iapButton;
	
	[SerializeField] 
	private Transform _iconsWrapper;

	[SerializeField] 
	private GameObject _panelWaitPurchase;
	
	[Inject] 
	private ITruckerStats _stats;

	[Inject]
	private ILocalizationProvider _localization;

	[Inject] 
	private IShopManager _shop;

	/// <summary>
	/// This per-window flag is separate from the purchase callbacks, so a close can tell a
	/// completed purchase from a plain dismissal.
	/// </summary>
	private bool _isBought;
	private int _quantity;
	private bool _buyCoins;
	private ResourceWithdrawPlace _withdrawPlace;
	private Product _product;

        public void PassParameters(bool buyCoins, int quantity, string productName,
            ResourceWithdrawPlace withdrawPlace) {
            }

        private void OnPurchaseCompleted(Product product) {
        }

        private void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
        }

        protected override void OnBeforeClose() {
        }

        /// <summary>
        /// The wait panel is switched through one method so every purchase path shows and hides it
        /// the same way.
        /// </summary>
        private void SwitchWaitPurchasePanel(bool setActive) {
        }
    }
