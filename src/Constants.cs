/// <summary>
/// The store's packs: prices in dollars and the amounts InAppHandler credits, in the order of the store's buttons.
/// </summary>
public static class Constants
{
	public static double[] InAppPriceForCash = { 0.99, 1.99, 3.99, 7.99, 14.99, 17.99 };
	public static int[] InAppItemsForCash = { 250, 500, 1000, 2500, 5000, 6000 };

	public static double[] InAppPriceForGold = { 0.99, 3.99, 6.99, 12.99, 29.99, 39.99 };
	public static int[] InAppItemsForGold = { 10, 50, 100, 200, 500, 750 };
}
