using System;

/// <summary>
/// The shop's scrolled content; Update asks it to rebuild.
/// </summary>
public static class ShopScroll
{
    public static Action Update;
}
