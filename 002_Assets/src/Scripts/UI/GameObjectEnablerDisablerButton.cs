/*
 * A touch button that, after the base click handling, deactivates every object in
 * gameObjectToDisable and then activates every object in gameObjectToEnable, so an object in both
 * lists ends up active.
 */
using UnityEngine;

public class GameObjectEnablerDisablerButton : TouchButton
{

    public GameObject[] gameObjectToEnable;
    public GameObject[] gameObjectToDisable;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public override void OnClick()
    {
        base.OnClick();

        for (int i = 0; i < gameObjectToDisable.Length; ++i)
        {
            gameObjectToDisable[i].SetActive(false);
        }
        for (int i = 0; i < gameObjectToEnable.Length; ++i)
        {
            gameObjectToEnable[i].SetActive(true);
        }
    }
}
