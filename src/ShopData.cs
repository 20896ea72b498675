using System;

/// <summary>
/// What a car shop slot sells: the car and its in-app product.
/// </summary>
[Serializable]
public class ShopData
{
    public string _carId;
    public string _product;

    /// <summary>
    /// How the player can get the car.
    /// </summary>
    public enum CarProductsType
    {
        /// <summary>
        /// Sold for real money.
        /// </summary>
        FOR_MONEY,
        /// <summary>
        /// Not sold in the shop (unlocked in the game).
        /// </summary>
        NOT_FOR_SALE,
        BUYED,
    }
}
