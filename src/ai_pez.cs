/*
 * Moves a fish forward along its local z axis every frame. When InterfacePrin.Destino is non-zero
 * it steers toward it at 1.5 times the starting speed; otherwise it returns to the starting speed
 * and matches animation speed to it. While it touches a collider it keeps turning.
 */
using UnityEngine;

public class ai_pez : MonoBehaviour {

	private float vel_ini;
	public Animation anim;
	private bool rota;
	private int conta=0;

	public float vel=0.5f;
	void OnCollisionEnter(Collision hit) {
		rota=true;
    }

	void OnCollisionExit(Collision hit) {
		rota=false;
    }

	void Start () {
		vel_ini=vel;
		AjustaVel(vel);
	}
	void Update () {
		Quaternion rot= transform.rotation;
		rot.x=0;
		transform.rotation = Quaternion.Lerp(transform.rotation, rot, 0.5f * Time.deltaTime);

		// True on every frame of seconds 0, 5, 10 and so on, so conta rises fast; once it passes
		// 5, Random.Range(0,20) returns 19 one time in 20, which gives a sharp turn.
		if (Mathf.FloorToInt(Time.timeSinceLevelLoad)%5==0)
		{
			conta++;
			if (conta>5)
				if (Random.Range(0,20)>18)
					{
				transform.Rotate(0, 1000*vel*Time.deltaTime,0);
						conta=0;
				}
		}
	

		Vector3 destino = InterfacePrin.Destino;
		Vector3 objeto=destino-transform.position;
        Vector3 targetDir = Vector3.RotateTowards(transform.forward, objeto, 20*vel * Time.deltaTime, 0f);
		targetDir=targetDir.normalized;
        if (rota)  {
		transform.Rotate(0, 200*vel*Time.deltaTime,0);

		}

		transform.Translate(0, 0, vel/4 * Time.deltaTime);
		// A zero Destino means there is no target.
		if (destino==Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(transform.forward);
			if (vel!=vel_ini)
			{
				vel=vel_ini;
				AjustaVel(vel);
			}
		}
		else
        { transform.rotation = Quaternion.LookRotation(targetDir);
			vel=vel_ini*1.5f;
			}
	}

	private void AjustaVel(float vel)
	{
		 anim=GetComponent<Animation>();
		foreach (AnimationState anims in anim)
			anims.speed=vel;

	}
}
