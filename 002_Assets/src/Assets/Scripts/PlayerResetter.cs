/*
 * Returns the player to its pre-game state. Awake caches its sibling components and resets at
 * once. Restart resets the game and camera, removes the character model, and turns off control,
 * game logic, particles, bubbles and gravity until something turns them back on.
 */
using UnityEngine;

public class PlayerResetter : AbstractResetter {
    PlayerController player;
    GameController game;
    CameraFollow cameraFollower;

    void Awake() {
        base.Awake();
        player = GetComponent<PlayerController>();
        game = GetComponent<GameController>();
        cameraFollower = GetComponent<CameraFollow>();
        Restart();
    }

	public override void Restart () {
        base.Restart();
        game.Restart();
        cameraFollower.UpdateCameraPosition();
        GetComponent<CharacterModelSetter>().DeleteModel();
        
        GetComponent<PlayerController>().enabled=false;
        GetComponent<PlayerController>().riding = null;
        GetComponent<PlayerController>().setVelocity = false;
        GetComponent<GameController>().enabled = false;
        GetComponent<WaterParticleCreator>().enabled = false;
        GetComponent<BubbleSpawner>().enabled = false;
        GetComponent<Rigidbody>().useGravity = false;
    }
}
