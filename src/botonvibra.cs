/*
 * Makes an object pulse its scale between about 1 and Cantidad. Each frame it is multiplied by 1 ±
 * 3.6/(Cantidad·20)·dt, and the direction flips when x crosses either bound.
 */
using UnityEngine;

public class botonvibra : MonoBehaviour {
public Transform Btn;
	Vector3 tamini;
	bool hincha=true;
public float Cantidad= 1.1f;
	// Use this for initialization
	void Start () {
		Btn=transform;
		tamini=Btn.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 escala=Btn.localScale;
		if (hincha)
		{
		escala*= 1 + 3.6f/(Cantidad*20)*Time.deltaTime;
		if (escala.x>Cantidad)
			hincha=false;
		}
		else
		{
			escala*= 1 - 3.6f/(Cantidad*20)*Time.deltaTime;
			if (escala.x<1)
				hincha=true;
		}
		Btn.localScale=escala;
	}
}
