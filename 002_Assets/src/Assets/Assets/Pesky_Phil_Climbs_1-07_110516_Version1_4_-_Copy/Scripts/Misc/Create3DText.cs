/*
 * Builds a word from letter prefabs, one per character along negative z.
 */
using UnityEngine;

public class Create3DText : MonoBehaviour {

	public Transform[] letters;
	public string text; 

	public Vector3 scale;

	// Use this for initialization
	void Start () {
		for(int i = 0; i < text.Length; i++) {
			if(text[i] != ' ') {
				// The index is the character minus 'A', so only uppercase A–Z work. Spaces still
				// advance: in "AB C", C lands at -12 × scale.z.
				Transform letter = Instantiate(letters[text[i] - 'A'], transform.position + new Vector3(0, 0, -4*i*scale.z), transform.rotation);
				letter.localScale = scale;
				letter.SetParent(transform);
			}
		}
	}
}
