/*
 * Hides the image, then after a random delay under one second shows it and plays Menu_Effect at a
 * random slow speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuEffect : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		GetComponent<Image>().enabled=false;
		Invoke("start",Random.Range(0,1.0f));
	}

	void start()
	{
		GetComponent<Image>().enabled=true;
		GetComponent<Animator>().speed=Random.Range(0.1f,0.3f);
		GetComponent<Animator>().Play("Menu_Effect");	
	}
}
