/*
 * Saves a numbered PNG screenshot each time C is pressed, into a Desktop folder under the path
 * returned for the Personal special folder. Start first steps filenum past names that already
 * exist, checking at most 1000, so earlier shots are not overwritten. Each capture then increments
 * it.
 */
using UnityEngine;


public class ScreenMaker : MonoBehaviour {

    int filenum;
    string username;

    // Use this for initialization
    void Start () {
        Debug.Log("Screen Maker started, press C to take a screenshot.");
        username = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
        int i = 0;
        while (System.IO.File.Exists(FileName(filenum)) && i < 1000)
        {
            Debug.Log("File " + FileName(filenum) + " already exists, incrementing file number");
            filenum++;
            i++;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.C))
        {
            ScreenCapture.CaptureScreenshot(FileName(filenum));
            Debug.Log("Saved screenshot " + FileName(filenum));
            filenum++;
        }
    }
    string FileName(int filenum)
    {
        return username + "/Desktop/screenshot" + filenum + ".png";
    }
}
