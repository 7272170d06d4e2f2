/*
 * Rebuilds a three-column high-score table each time the object starts or is re-enabled. It loads
 * ten stored entries and writes place, name and score into three child Text labels, one line per
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreScreen : MonoBehaviour {

	private Text entryNameLabel;
	private Text entryPlaceLabel;
	private Text entryScoreLabel;
	private HighScores highscores;

	// Use this for initialization
	void Start () {
		RefreshHighscoresTable();
	}

	void OnEnable() {
		RefreshHighscoresTable();
	}

	public void RefreshHighscoresTable () {
		highscores = new HighScores();

		TransformUtils tutils = new TransformUtils();
		Transform eNL = tutils.GetChildByName("EntryNameLabel", transform);
		Transform ePL = tutils.GetChildByName("EntryPlaceLabel", transform);
		Transform eSL = tutils.GetChildByName("EntryScoreLabel", transform);

		entryNameLabel = eNL.GetComponent<Text>();
		entryPlaceLabel = ePL.GetComponent<Text>();
		entryScoreLabel = eSL.GetComponent<Text>();

		// The labels are cleared first because the loop below appends, so a second refresh would
		// otherwise duplicate every row.
		entryPlaceLabel.text = "";
		entryNameLabel.text = "";
		entryScoreLabel.text = "";

		highscores.Load();
		for (int i = 0; i < highscores.scores.Count; i++) {
			// Entries with an empty name are skipped, and an unset PlayerPrefs key loads as an
			// empty name. Place text follows the index, so a gap at 2nd still leaves the next
			// shown row reading 3rd.
			if (highscores.names[i] != "") {
				entryPlaceLabel.text += highscores.places[i] + "\n";
				entryNameLabel.text += highscores.names[i] + "\n";
				entryScoreLabel.text += highscores.scores[i] + "\n";
			}
		}
	}
}
