/*
 * Handles the title screen: buttons open store pages, Jugar may show a full-screen ad and then
 * loads the acuario scene, and Escape quits.
 */
using UnityEngine;

public class portada : MonoBehaviour {
	public GameObject Oscuro;

    public void BtnMasJuegos()
    {
        Application.OpenURL("market://search?q=DrabeVel");
    }
        public void BtnRate()
    {
        Application.OpenURL("market://details?id=com.drabevel.acuario");
    }

    public void Jugar()
	{

	 // A missing MuestraPubli reads as 0, so the ad plays only after the key is set above 0, and
	 // only if a publiadmob object exists.
	 if    ( (PlayerPrefs.GetInt("MuestraPubli")>0) &&(GameObject.Find("publiadmob")))
		 GameObject.Find("publiadmob").GetComponent<GoogleMobileAdsDemoScript>().SendMessage("MuestraCompleto");
		Oscuro.SetActive(true);
		Application.LoadLevel("acuario");  
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}

	}
}
