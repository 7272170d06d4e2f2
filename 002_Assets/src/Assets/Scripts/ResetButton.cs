using UnityEngine;

public class ResetButton : TouchButton {

    public override void OnClick() {
        base.OnClick(); // Keep this in child classes
                        // If you need to override it and don't like how it works, just paste the code from this method here

        PlayerPrefs.DeleteAll();

        // After wiping every saved value, the default fish is marked owned again, so one character
        // always stays usable.
        PlayerPrefs.SetInt("Default Fish Purchased", 1);

        // Every object tagged Buyable must carry a PurchaseController.
        GameObject[] objectList = GameObject.FindGameObjectsWithTag("Buyable");
        for (int i = 0; i < objectList.Length; i++) {
            objectList[i].GetComponent<PurchaseController>().Refresh();
        }
    }


}
