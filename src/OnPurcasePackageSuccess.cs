/// <summary>
/// Told the sku of each purchase that Platform.OnPurchaseSuccess receives.
/// </summary>
public delegate void OnPurcasePackageSuccess(string skuId);
