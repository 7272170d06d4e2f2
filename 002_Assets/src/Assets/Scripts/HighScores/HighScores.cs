/*
 * Holds a ten-place high-score table as parallel lists of scores and names, treated as highest
 * first and backed by PlayerPrefs keys numbered by index. Load must run before any other method
 * because the lists are null until then. AddEntry inserts in order, and Save writes every list
 * entry back.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScores {

	public List<int> scores;
	public List<string> names;
	public List<string> places;

	// Use this for initialization
	void Start () {
		InitPlaces();
		scores = new List<int>();
		names = new List<string>();

		Load();
	}

	public bool BeatsHighestScore (int score) {
		return score > scores[0] && score > 0;
	}

	public void AddEntry (string name, int score) {
		// Only the first ten slots are scanned, and the new entry goes in before the first lower
		// score. For scores 50, 30, 20, a score of 40 is inserted at index 1 and 30 shifts down. A
		// score not above any of the ten is dropped.
		for (int i = 0; i < 10; i++) {
			if (score > scores[i]) {
				names.Insert(i, name);
				scores.Insert(i, score);
				return;
			}
		}
	}
	
	public bool IsHighScore (int score) {
		return score > scores[0];
	}

	public void Save () {
		for (int i = 0; i < scores.Count; i++) {
			PlayerPrefs.SetInt("HighScore" + i, scores[i]);
			PlayerPrefs.SetString("HighScoreName" + i, names[i]);
		}
	}

	public void Load () {
		scores = new List<int>();
		names = new List<string>();
		InitPlaces();
		// Missing keys load as 0 and an empty name, so an empty store still yields ten entries.
		for (int i = 0; i < 10; i++) {
			scores.Add(PlayerPrefs.GetInt("HighScore" + i));
			names.Add(PlayerPrefs.GetString("HighScoreName" + i));
		}
	}

	void InitPlaces () {
		places = new List<string>();
		places.Add("1st");
		places.Add("2nd");
		places.Add("3rd");
		places.Add("4th");
		places.Add("5th");
		places.Add("6th");
		places.Add("7th");
		places.Add("8th");
		places.Add("9th");
		places.Add("10th");
	}
}
