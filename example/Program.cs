/*
 * Runs one scripted session through the built scene and returns 0 on success, or 1 after printing
 * the reason. After ten frames it starts a game, taps through the tutorial, logs each rise in the
 * pearl count, waits for game over, prints the high-score table, goes back and presses restart.
 * Success needs at least one pearl and the home screen active at the end.
 */
using System;
using UnityEngine;

// The start: builds the game's scene and plays a short session the way a player would.
public static class Program
{
    public static int Main()
    {
        Host.Reset();
        GameScene scene = GameScene.Build();
        Host.Frames(10);
        Console.WriteLine("Store: " + GameScene.CharacterNames[scene.Store.characterSelected] + " selected, pearls:" + scene.PearlsLabel.text);

        scene.Home.OnStartGameButtonClick();
        Console.WriteLine("Play: home shown " + scene.HomeScreen.activeSelf + ", swimming as " + scene.PlayerController.characterModel.name);

        int collected = 0;
        // The loop runs at most 3000 frames and stops as soon as the game reports game over.
        for (int frame = 0; frame < 3000 && !scene.Game.gameOver; frame++)
        {
            if (scene.TutorialScreen.activeSelf)
            {
                Console.WriteLine("Tutorial: " + scene.TutorialText.text);
                Host.Touch(new Vector2(540, 960));
            }
            else if (scene.Player.transform.position.y < 2 && frame % 5 == 0) Host.Touch(new Vector2(540, 960));
            Host.Frame();
            if (scene.Game.pearlsCollectedThisGame > collected)
            {
                collected = scene.Game.pearlsCollectedThisGame;
                Console.WriteLine("Pearl collected at " + scene.Player.transform.position + ": " + collected + " this game");
            }
        }
        if (!scene.Game.gameOver) return Fail("the game did not end");
        Console.WriteLine("Game over at " + scene.Player.transform.position + ": " + scene.ScoreLabel.text + ", pearls saved: " + PlayerPrefs.GetInt("Pearls"));
        Host.Seconds(2.1f);
        Console.WriteLine("New high score shown: " + scene.NewHighScoreLabel.activeSelf);

        scene.Home.OnHighscoreButtonClick();
        Host.Frame();
        Console.WriteLine("High scores:");
        string[] places = Column(scene, "EntryPlaceLabel"), names = Column(scene, "EntryNameLabel"), scores = Column(scene, "EntryScoreLabel");
        // The loop stops one short of the split count, so a piece after the final newline is not
        // printed.
        for (int i = 0; i < places.Length - 1; i++) Console.WriteLine("  " + places[i] + " " + names[i] + " " + scores[i]);
        scene.Home.OnBackButtonClick();

        scene.GameOver.OnRestartButtonClick();
        Host.Frame();
        Console.WriteLine("Restart: home shown " + scene.HomeScreen.activeSelf + ", game over shown " + scene.GameOverScreen.activeSelf + ", player at " + scene.Player.transform.position);
        return collected > 0 && scene.HomeScreen.activeSelf ? 0 : Fail("no pearl collected or not back home");
    }

    static string[] Column(GameScene scene, string label)
    {
        // Looks the label up by the child name GameScene gave it and splits its text into one row
        // per line.
        return scene.HighScoresScreen.transform.Find(label).GetComponent<UnityEngine.UI.Text>().text.Split('\n');
    }

    static int Fail(string why)
    {
        Console.Error.WriteLine("The session failed: " + why);
        return 1;
    }
}
