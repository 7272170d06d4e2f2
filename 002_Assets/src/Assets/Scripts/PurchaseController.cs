/*
 * Tracks whether one store item is owned, using the PlayerPrefs key itemName plus " Purchased" set
 * to 1. Purchase spends from the shared Pearls balance when the item is unowned and affordable,
 * then updates the ScoreText label. Refresh runs on every enable; it rereads ownership and hides
 * the cost label and pearl icon once the item is owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseController : MonoBehaviour {

    public string itemName;
    public int costPearls;

    Transform scoreText;
    Transform costLabel;
    Transform pearl;

    Text scoreTextMesh;

    public bool purchased;

    // Use this for initialization
    void Awake() {

        TransformUtils utils = new TransformUtils();
        costLabel = utils.GetChildByName("CostLabel", transform);
        pearl = utils.GetChildByName("Pearl", transform);

        // Awake can only set purchased to true; the OnEnable Refresh that follows also clears it
        // for unowned items.
        if (PlayerPrefs.GetInt(itemName + " Purchased") == 1) {
            purchased = true;
        }
        
        GameObject searchResult = GameObject.FindGameObjectWithTag("ScoreText");
        if (searchResult != null) {
            scoreText = searchResult.transform;
            scoreTextMesh = scoreText.GetComponent<Text>();
        }
    }


    public void Purchase() {
        int pearls = PlayerPrefs.GetInt("Pearls");
        if (!purchased) {
            // An equal balance is enough; e.g. 120 pearls for a cost of 120 leaves 0.
            if (pearls >= costPearls) {
                Debug.Log("Purchased!!!");
                PlayerPrefs.SetInt(itemName + " Purchased", 1);
                pearls -= costPearls;
                PlayerPrefs.SetInt("Pearls", pearls);
                purchased = true;
                // scoreTextMesh is only set if an object tagged ScoreText existed at Awake.
                scoreTextMesh.text = "" + pearls;

            }
            else {
                Debug.Log("Not enough pearls!!!");
            }
        }
        else {
            Debug.Log("Already purchased ( purchased = " + purchased + ")");
        }
    }

    void OnEnable() {
        Refresh();
    }

    public void Refresh() {
        if (PlayerPrefs.GetInt(itemName + " Purchased") == 1) {
            if(costLabel != null) costLabel.gameObject.SetActive(false);
            if (pearl != null) pearl.gameObject.SetActive(false);
            purchased = true;
        }
        else {
            purchased = false;
        }
    }
}
