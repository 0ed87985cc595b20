/*
 * Fills six price labels and six amount labels for the cash store from the Constants arrays when
 * the object starts. Each of the six offer handlers logs an analytics business event with that
 * offer's amount, then asks the scene's InAppHandler to buy a product id. The array index in each
 * handler must match the row whose labels show that price and amount. Start needs both arrays to
 * hold at least six entries and an object named "InAppHandler", or it throws before every label is
 * set.
 */
using UnityEngine;


public class InAppCashHandler : MonoBehaviour {
	
public	TextMesh item1Price;
public	TextMesh item2Price;
public	TextMesh item3Price;
public	TextMesh item4Price;
public	TextMesh item5Price;
public	TextMesh item6Price;

private double[]	InAppCashItems;
	
public	TextMesh item1Description;
public	TextMesh item2Description;
public	TextMesh item3Description;
public	TextMesh item4Description;
public	TextMesh item5Description;
public	TextMesh item6Description;

private InAppHandler inapp;
private int[] InAppCashItemsDescription;
	
	// Use this for initialization
	void Start () {
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL + ":Store");
		
		// inapp is looked up only here, so an offer handler run before Start would hit a null
		// reference.
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		
		InAppCashItems = Constants.InAppPriceForCash;
		// Prices are doubles printed with default ToString, so 5.0 shows as "$ 5" and the decimal
		// separator follows the current culture.
		item1Price.text = "$ " +  InAppCashItems[0].ToString();
		item2Price.text = "$ " + InAppCashItems[1].ToString();
		item3Price.text = "$ " + InAppCashItems[2].ToString();
		item4Price.text = "$ " + InAppCashItems[3].ToString();
		item5Price.text = "$ " + InAppCashItems[4].ToString();
		item6Price.text = "$ " + InAppCashItems[5].ToString();
		
		InAppCashItemsDescription = Constants.InAppItemsForCash;
		item1Description.text = InAppCashItemsDescription[0].ToString() + " CASH";
		item2Description.text = InAppCashItemsDescription[1].ToString() + " CASH";
		item3Description.text = InAppCashItemsDescription[2].ToString() + " CASH";
		item4Description.text = InAppCashItemsDescription[3].ToString() + " CASH";
		item5Description.text = InAppCashItemsDescription[4].ToString() + " CASH";
		item6Description.text = InAppCashItemsDescription[5].ToString() + " CASH";
		
		
	}
	
	/// <summary>
	/// Nothing in this class calls the offer handlers; being private, they can only be reached by
	/// message name from outside.
	/// </summary>
	void offerCash1Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForCash[0]);
		inapp.purchasItem("pcs.250cash");
	}
	void offerCash2Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForCash[1]);
		inapp.purchasItem("pcs.500cash");
	}
	void offerCash3Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForCash[2]);
		inapp.purchasItem("pcs.1000cash");
	}
	void offerCash4Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForCash[3]);
		inapp.purchasItem("pcs.2500cash");
	}
	void offerCash5Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForCash[4]);
		inapp.purchasItem("pcs.5000cash");
	}
	void offerCash6Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForCash[5]);
		inapp.purchasItem(string.Empty);
	}
}
