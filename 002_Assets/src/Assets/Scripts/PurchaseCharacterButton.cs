/*
 * A buy button for the store's selected character. Each frame it checks whether the selection
 * changed or a purchase just happened. It then shows or hides its two child meshes, its collider
 * and the sibling Label depending on whether that character is owned. A click while visible asks
 * the character's PurchaseController to buy it and flags this button and the StartGameButton to
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseCharacterButton : TouchButton {

    public Transform storeTransform;
    StoreController store;
    Transform selectedCharacter;
    Transform label;
    MeshRenderer[] renderer;
    BoxCollider boxcollider;
    bool justUpdated;

    StartGameButton startGameButton;

    public override void Start() {
        base.Start();
        selectedCharacter = null;
        store = storeTransform.GetComponent<StoreController>();

        // There is room for exactly two renderers, one per child, so the button expects at most
        // two children.
        renderer = new MeshRenderer[2];

        for (int i = 0; i < transform.childCount; i++) {

            renderer[i] = transform.GetChild(i).GetComponent<MeshRenderer>();

        }

        boxcollider = GetComponent<BoxCollider>();

        TransformUtils utils = new TransformUtils();
        // Label is looked up under the parent, so it is a sibling of this button rather than a
        // child.
        label = utils.GetChildByName("Label", transform.parent);

        startGameButton = GameObject.FindGameObjectWithTag("StartGameButton").GetComponent<StartGameButton>();
    }

    public void Update() {
        base.Update();
        // justUpdated forces a refresh after a click, because the selection does not change when a
        // purchase succeeds.
        if (store.characters[store.characterSelected] != selectedCharacter || justUpdated) {

            selectedCharacter = store.characters[store.characterSelected];
            PurchaseController purchaseController = selectedCharacter.GetComponent<PurchaseController>();



            if (purchaseController.purchased) {

                for (int i = 0; i < renderer.Length; i++) {

                    renderer[i].enabled = false;

                }

                boxcollider.enabled = false;
                label.gameObject.SetActive(false);
                // OnClick checks visible, so an owned character's button ignores clicks.
                visible = false;

            }

            else {

                for (int i = 0; i < renderer.Length; i++) {

                    renderer[i].enabled = true;

                }

                boxcollider.enabled = true;
                label.gameObject.SetActive(true);
                visible = true;
            }

            justUpdated = false;

        }



    }

    public override void OnClick() {
        if (visible) {

            Debug.Log("Character selected: " + store.characters[store.characterSelected].name);

            PurchaseController purchaseController = store.characters[store.characterSelected].GetComponent<PurchaseController>();

            purchaseController.Purchase();
            // The refresh runs on the next Update, which reads purchased again and hides the
            // button if the purchase went through.
            justUpdated = true;
            startGameButton.justUpdated = true;
            Debug.Log("PURCHASING");

        }

        else {

            Debug.Log("Not visible");

        }

    }



}
