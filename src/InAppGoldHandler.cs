/*
 * Fills six price labels and six amount labels for the gold store from the Constants gold arrays
 * at Start. Each of the six offer handlers logs an analytics business event with that offer's
 * amount and asks the InAppHandler object found by name to purchase a product id. The array index
 * in each handler has to match the row whose labels show that price. Start needs both arrays to
 * hold at least six entries and an object named "InAppHandler" in the scene.
 */
using UnityEngine;

public class InAppGoldHandler : MonoBehaviour {
	
public	TextMesh item1Price;
public	TextMesh item2Price;
public	TextMesh item3Price;
public	TextMesh item4Price;
public	TextMesh item5Price;
public	TextMesh item6Price;

private double[]	InAppGoldItems;
	
	
public	TextMesh item1Description;
public	TextMesh item2Description;
public	TextMesh item3Description;
public	TextMesh item4Description;
public	TextMesh item5Description;
public	TextMesh item6Description;

private int[] InAppGoldItemsDescription;

private InAppHandler inapp;
	
void Start () {
		// Looked up once; offer handlers depend on Start having run first.
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();
		
		InAppGoldItems = Constants.InAppPriceForGold;
		// Default double formatting drops trailing zeros, so 10.0 prints as "$ 10".
		item1Price.text = "$ " + InAppGoldItems[0].ToString();
		item2Price.text = "$ " + InAppGoldItems[1].ToString();
		item3Price.text = "$ " + InAppGoldItems[2].ToString();
		item4Price.text = "$ " + InAppGoldItems[3].ToString();
		item5Price.text = "$ " + InAppGoldItems[4].ToString();
		item6Price.text = "$ " + InAppGoldItems[5].ToString();
	
		InAppGoldItemsDescription = Constants.InAppItemsForGold;
		item1Description.text = InAppGoldItemsDescription[0].ToString() + " GOLD";
		item2Description.text = InAppGoldItemsDescription[1].ToString() + " GOLD";
		item3Description.text = InAppGoldItemsDescription[2].ToString() + " GOLD";
		item4Description.text = InAppGoldItemsDescription[3].ToString() + " GOLD";
		item5Description.text = InAppGoldItemsDescription[4].ToString() + " GOLD";
		item6Description.text = InAppGoldItemsDescription[5].ToString() + " GOLD";
	}
	
	/// <summary>
	/// Private and uncalled here; these handlers can only be triggered by name from outside this
	/// class.
	/// </summary>
	void offerGold1Selected() {
		
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForGold[0]);
		inapp.purchasItem("pcs.10bars");
	}
	void offerGold2Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForGold[1]);
		inapp.purchasItem("pcs.50bars");
	}
	void offerGold3Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForGold[2]);
		inapp.purchasItem("pcs.100bars");
	}
	void offerGold4Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForGold[3]);
		inapp.purchasItem("pcs.200bars");
	}
	void offerGold5Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForGold[4]);
		inapp.purchasItem("pcs.500bars");
	}
	void offerGold6Selected() {
		EventLogManager.logGABusinessEvents("Level" + Constant.CURRENT_LEVEL + ":IAP", Constants.InAppItemsForGold[5]);
		inapp.purchasItem("pcs.750bars");
	}
}
