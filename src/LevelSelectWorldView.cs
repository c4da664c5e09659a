/*
 * Builds one 800-unit-wide page of up to 20 level buttons in 4 rows of 5. StartGame creates one
 * page per 20 levels and calls Init with the page index. NextWorld and PrevWorld tween the shared
 * parent's horizontal offsets by one scaled page width. GameManager.canSlideWorlds blocks new
 * slides until the tween completes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectWorldView : MonoBehaviour
{
	public GameObject buttonPrefab;
	public Sprite[] backgroundSprites;

	public GameObject BackgroundObject;
	public GameObject prevButton;
	public GameObject nextButton;

	public List<RectTransform> LevelPosition;

	// Use this for initialization
	public void Init(int index)
	{
		int bckIndex = index;
		// Pages past the end of backgroundSprites reuse the last sprite.
		if (index >= backgroundSprites.Length) {
			bckIndex = backgroundSprites.Length - 1;
		}
		BackgroundObject.GetComponent<Image>().sprite=backgroundSprites[bckIndex];

		// Pages sit side by side at index*800, the same distance a slide moves.
		transform.localPosition=new Vector2(index*800,0);

		InitButtons(index);

		if (index == 0) {
			prevButton.SetActive (false);
		}

		// The last page hides Next. For example, 45 levels give Ceil(2.25) = 3 pages, so index 2
		// is the last.
		if((Mathf.Ceil(StaticStrings.LevelsCount/20f)-1f) == index) {
			nextButton.SetActive (false);
		}
	}
	
	void InitButtons(int index)
	{
		float space=85;
		int activeRow=0;
		
		// Page index covers rows index*4 to index*4+3, and level = row*5+column+1; page 1, row 4,
		// column 0 gives level 21.
		for (int i=index*4; i<index*4+4; i++) {
			for (int j = 0; j < 5; j++) {
				int lvl=i*5+j+1;
				if(lvl > StaticStrings.LevelsCount)
				{
					// return, not break, so both loops stop after the last level.
					return;
				}
				GameObject levelButton = (GameObject)Instantiate(buttonPrefab);		
				levelButton.transform.SetParent(transform,false);
				
				// The default grid puts columns at -170 to 170 in steps of 85 and rows at y 127.5,
				// 42.5, -42.5 and -127.5. A hand-placed entry in LevelPosition, indexed by global
				// level number, replaces it.
				Vector2 localPosition=new Vector2((-space*2)+j*space,space/2+ space-(activeRow)*space);
				if(lvl <= LevelPosition.Count) {
					localPosition =LevelPosition[lvl-1].localPosition;
				}
				levelButton.GetComponent<LevelButton>().InitButton(lvl,localPosition);
			}
			activeRow++;
		}
	}

	public void NextWorld()
	{
		if(GameManager.Instance.canSlideWorlds)
		{
			GameManager.Instance.canSlideWorlds=false;
			Vector2 offsetMin=transform.parent.GetComponent<RectTransform>().offsetMin;
			
			// iTween calls ApplySlide with each interpolated offset and calls enableCanSlideWorlds
			// at the end; the distance scales with the parent's localScale.x.
			iTween.ValueTo(gameObject, iTween.Hash("time", 0.4f,"from", offsetMin.x,"to", offsetMin.x-800*transform.parent.localScale.x,"easetype", iTween.EaseType.easeInOutExpo,"onupdate", "ApplySlide","oncomplete","enableCanSlideWorlds")); 
		}
	}
	
	public void PrevWorld()
	{
		if(GameManager.Instance.canSlideWorlds)
		{
			GameManager.Instance.canSlideWorlds=false;
			Vector2 offsetMin=transform.parent.GetComponent<RectTransform>().offsetMin;
			
			iTween.ValueTo(gameObject, iTween.Hash("time", 0.4f,"from", offsetMin.x,"to", offsetMin.x+800*transform.parent.localScale.x,"easetype", iTween.EaseType.easeInOutExpo,"onupdate", "ApplySlide","oncomplete","enableCanSlideWorlds")); 
		}
	}

	/// <summary>
	/// Moves the parent rect horizontally and keeps both vertical offsets.
	/// </summary>
	void ApplySlide(float position)
	{
		Vector2 offsetMin=transform.parent.GetComponent<RectTransform>().offsetMin;
		Vector2 offsetMax=transform.parent.GetComponent<RectTransform>().offsetMax;
		transform.parent.GetComponent<RectTransform>().offsetMin=new Vector2(position,offsetMin.y);
		transform.parent.GetComponent<RectTransform>().offsetMax=new Vector2(position,offsetMax.y);
	}

	void enableCanSlideWorlds()
	{
		GameManager.Instance.canSlideWorlds=true;
	}
}
