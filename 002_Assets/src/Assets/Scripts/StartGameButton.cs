/*
 * Start button in the store, shown only when the character the store has selected is purchased.
 * Update re-checks when the store's selection differs from the last one seen or justUpdated is
 * set. It then turns the child renderers, the collider, the Label found under the parent and the
 * base visible flag on or off together. A click hands over to the store's ContinueToGame.
 */
using UnityEngine;

public class StartGameButton : TouchButton
{
    public Transform storeTransform;
    StoreController store;

    MeshRenderer[] renderer;
    BoxCollider boxcollider;

    Transform selectedCharacter;

    Transform label;

    public bool justUpdated;

    // Use this for initialization
    void Start()
    {
        base.Start();
        store = storeTransform.GetComponent<StoreController>();
        renderer = new MeshRenderer[2];
        for (int i = 0; i < transform.childCount; i++)
        {
            renderer[i] = transform.GetChild(i).GetComponent<MeshRenderer>();
        }
        boxcollider = GetComponent<BoxCollider>();
        TransformUtils tu = new TransformUtils();
        label = tu.GetChildByName("Label", transform.parent);
    }

    // Update is called once per frame
    public void Update()
    {
        base.Update();

        if (store.characters[store.characterSelected] != selectedCharacter || justUpdated)
        {
            selectedCharacter = store.characters[store.characterSelected];
            PurchaseController pc = selectedCharacter.GetComponent<PurchaseController>();

            if (!pc.purchased)
            {
                for (int i = 0; i < renderer.Length; i++)
                {
                    renderer[i].enabled = false;
                }
                boxcollider.enabled = false;
                label.gameObject.SetActive(false);
                visible = false;
            }
            else
            {
                for (int i = 0; i < renderer.Length; i++)
                {
                    renderer[i].enabled = true;
                }
                boxcollider.enabled = true;
                label.gameObject.SetActive(true);
                visible = true;
            }
            // Cleared after each check, so setting justUpdated forces exactly one re-check without
            // a change of selection.
            justUpdated = false;
        }
    }

    override public void OnClick()
    {
        // The store's continueTimer decides whether this click starts the game; the result is not
        // used.
        store.ContinueToGame();
    }
}
