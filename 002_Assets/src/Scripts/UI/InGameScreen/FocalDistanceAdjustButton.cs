/*
 * A touch button that, on start, caches the TextMesh of focalDistanceLabel and the MeltetroCamera
 * on the MainCamera-tagged object; its OnClick override has an empty body.
 */
using UnityEngine;
using GalraZo;

public class FocalDistanceAdjustButton : TouchButton
{
	
	MeltetroCamera meltetroCam;
	public int delta;
	
	public GameObject focalDistanceLabel;
	private TextMesh focalDistanceLabelText;
	
	
	// Use this for initialization
	void Start()
	{
		// focalDistanceLabel must be assigned and carry a TextMesh.
		focalDistanceLabelText = focalDistanceLabel.GetComponent<TextMesh>();
		
		base.Start();
		meltetroCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MeltetroCamera>();
	}
	
	public override void OnClick()
	{
	}
}
