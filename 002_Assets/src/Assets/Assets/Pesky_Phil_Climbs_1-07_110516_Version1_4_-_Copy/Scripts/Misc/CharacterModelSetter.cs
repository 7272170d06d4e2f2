/*
 * Replaces the current character with the model chosen under the PlayerPrefs key "Character". It
 * copies that model's Flop tuning into the sibling PlayerController, including the global physics
 * gravity.
 */
using UnityEngine;

public class CharacterModelSetter : MonoBehaviour {

	public Transform[] characterModels;

	public GameObject shadow;

	public Transform characterModel;

	public Transform waterSwoosh;

	public void RefreshModel () {
		// PlayerPrefs returns 0 when the key is absent, which selects the first model.
		int character = PlayerPrefs.GetInt("Character");
		if(characterModel != null) {
			Destroy(characterModel.gameObject);
		}
		characterModel = Instantiate(characterModels[character], transform.position, transform.rotation);
		characterModel.SetParent(this.transform);
		characterModel.gameObject.AddComponent<WaterSwoosh>();
		characterModel.gameObject.GetComponent<WaterSwoosh>().waterSwoosh = waterSwoosh;
		PlayerController pc = GetComponent<PlayerController>();
		pc.characterModel = characterModel;
		pc.flop = characterModel.GetComponent<Flop>();

		pc.jumpForce = pc.flop.jumpForce;
		pc.gravity = new Vector3 (0.0f, -pc.flop.gravity, 0.0f);
		// Sets gravity for the whole scene, not only for this player.
		Physics.gravity = pc.gravity;
		pc.drag = pc.flop.drag;
		pc.moveSpeed = pc.flop.swimSpeed;

		shadow.gameObject.SetActive(true);
	}

	public void DeleteModel() {
		if(characterModel!=null) {
			Destroy(characterModel.gameObject);
			shadow.gameObject.SetActive(false);
		}
	}
}
