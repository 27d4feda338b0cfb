/*
 * Drags a sponge button: after BotonPulsado it follows the mouse, and while a main-camera ray
 * within 50 units hits TapaFrontal, LimpiaTapa is sent each frame to the object named interface.
 * SoltamosBoton puts it back at its start position.
 */
using UnityEngine;

public class botonesponjalimp : MonoBehaviour {
  	private bool Pillada;
  	private Vector3 PosOrig;
    private RaycastHit hitInfo;
	bool Primero =false;
	// Use this for initialization
	void Start () {
		PosOrig=transform.position;
		Primero=false;
	}
	
	public void BotonPulsado()
	{
		Pillada=true;
	}

	public void SoltamosBoton()
	{
		if (Pillada)
		{
			Pillada=false;
			Primero=false;
			transform.position=PosOrig;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Pillada)
		{
		Vector3 pos=transform.position;
		pos.x=Input.mousePosition.x;
		pos.y=Input.mousePosition.y;
		transform.position=pos;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	    bool hit = Physics.Raycast(ray, out hitInfo,50);
		if (hit) if (hitInfo.transform.name=="TapaFrontal")
		{
			GameObject.Find("interface").GetComponent<InterfacePrin>().SendMessage("LimpiaTapa");

		}
		}
	}
}
