/*
 * Runs an aquarium scene's controls: buttons change the front glass material, zoom, bubble-sound
 * pitch, feeding and store items, and Update turns held clicks into a world target in the static
 * Destino. Feeding points Destino at the food spot, and TComida blocks feeding and clicks for two
 * seconds. PlayerPrefs values keyed by fish name decide which fish show and which store sprite
 * appears. ChequeaPeces reapplies these values and also shows or hides ads based on
 * "MuestraPubli".
 */
using UnityEngine;
using UnityEngine.UI;


public class InterfacePrin : MonoBehaviour {
	public Material[] MAtXtal;
	public Renderer TapaFrontal;
	public Button Zoom;
	public Sprite[] BtnZoom;
	public AudioClip Beep;
	public AudioClip Ruido;
	public GameObject PanelOpciones;
	public GameObject PanelTienda;
	public GameObject[] Peces;
	public ParticleSystem ComidaPart;
	public  Transform DestComida;
	public static Vector3 Destino = Vector3.zero;
	private float TComida;
	public Slider NivelBurb;
	public AudioSource SonidoBurb;
	public Renderer TapaSucia;
	private int ContaComida;
	public GameObject TapaSuciaGO;
	public Button[] BotonesTienda;
	public Sprite[] ImagenTienda;
	public GameObject Oscuro;

	/// <summary>
	/// Fades only a little per call, so it must be called repeatedly, such as each frame; the dirt
	/// is hidden once alpha drops below 0.1.
	/// </summary>
	public void LimpiaTapa() {
		if(TapaSuciaGO.activeSelf) TapaSucia.material.color = Color.Lerp(TapaSucia.material.color,new Color(1,1,1,0),0.2f*Time.deltaTime);
		if(TapaSucia.material.color.a < 0.1f) TapaSuciaGO.SetActive(false);
	}

	void Start () {
		NivelBurb.value = SonidoBurb.pitch;
		ContaComida = 0;
		Destino = Vector3.zero;
		ChequeaPeces();
		TapaSucia.material.color = new Color(1,1,1,0);
		TapaSuciaGO.SetActive(false);
		// Random.Range with ints returns 0 to 19, so 16 to 19 pass and the glass starts dirty in 4
		// of 20 cases.
		if(Random.Range(0,20) > 15) {
			TapaSucia.material.color = new Color(1,1,1,1);
			TapaSuciaGO.SetActive(true);
		}
	}

	public void MueveNivelBurb() {
		SonidoBurb.pitch = NivelBurb.value;
	}

   public void BotonComida() {
		// A nonzero TComida means food was dropped under two seconds ago; Update clears it.
		if(TComida > 0) return;
		ComidaPart.Emit(20);
		Destino = DestComida.position;
		TComida = Time.time;
		ContaComida++;
		// With t = 20·deltaTime, about 0.33 at 60 fps, alpha moves a third of the way to opaque,
		// but the dirt only becomes visible on the eleventh feed.
		TapaSucia.material.color = Color.Lerp(TapaSucia.material.color,new Color(1,1,1,1),20*Time.deltaTime);
		if(ContaComida > 10) {
			TapaSuciaGO.SetActive(true);
			ContaComida = 0;
		}
	}
	
	public void CompraItem(string item) {
		// Sends "no_ads" to the store only while MuestraPubli is nonzero.
		if(item == "no_ads") {
			if(PlayerPrefs.GetInt("MuestraPubli") == 0) return;
			GameObject.Find("tiendaiab").GetComponent<OpenIABTest>().SendMessage("CompraItem",item);
			return;
		}
		// Values 2 and 1 swap with each other to show or hide an owned fish; any other value sends
		// the item to the store.
		if(PlayerPrefs.GetInt(item) == 2) {
			GetComponent<AudioSource>().PlayOneShot(Ruido);
			PlayerPrefs.SetInt(item,1);
			ChequeaPeces();
		} else if(PlayerPrefs.GetInt(item) == 1) {
			GetComponent<AudioSource>().PlayOneShot(Ruido);
			PlayerPrefs.SetInt(item,2);	
			ChequeaPeces();
		} else {
			GameObject.Find("tiendaiab").GetComponent<OpenIABTest>().SendMessage("CompraItem",item);
		}
	}
	
	public void ChequeaPeces() {
		if(PlayerPrefs.GetInt("MuestraPubli") > 0) GameObject.Find("publiadmob").GetComponent<GoogleMobileAdsDemoScript>().SendMessage("MuestraBanner");
		else GameObject.Find("publiadmob").GetComponent<GoogleMobileAdsDemoScript>().SendMessage("OcultaTodos");
		for(int i=0;i<Peces.Length;i++) {
			if(PlayerPrefs.GetInt(Peces[i].name) == 2) Peces[i].SetActive(true);
			else Peces[i].SetActive(false);
		}
		// Uses the button index to read Peces, so BotonesTienda must not have more entries than
		// Peces.
		for(int i=0;i<BotonesTienda.Length;i++) {
			if(PlayerPrefs.GetInt(Peces[i].name) == 0) BotonesTienda[i].image.sprite = ImagenTienda[0];
			else BotonesTienda[i].image.sprite = ImagenTienda[1];
		}
	}
	
   public void Suena() {
		GetComponent<AudioSource>().PlayOneShot(Beep);
	}

	public void PulsaZoom() {
	    Suena();
		// The current sprite holds the zoom state: BtnZoom[0] switches to the narrow 10° view.
		if(Zoom.image.sprite == BtnZoom[0]) {
			Zoom.image.sprite = BtnZoom[1];
			Camera.main.fieldOfView = 10;
		} else {
		   Zoom.image.sprite = BtnZoom[0];
		   Camera.main.fieldOfView = 12;
		}
	}
	
	public void BotonXtal1() {
	    Suena();
		TapaFrontal.material = MAtXtal[0];
	}
	
	public void BotonXtal2() {
	    Suena();
		TapaFrontal.material = MAtXtal[1];
	}
	
	public void BotonXtal3() {
	    Suena();
		TapaFrontal.material = MAtXtal[2];
	}
	
	public void Salir() {
		Oscuro.SetActive(true);
		PanelOpciones.SetActive(false);
		PanelTienda.SetActive(false);
		if(PlayerPrefs.GetInt("MuestraPubli") > 0) {
		   if(GameObject.Find("publiadmob")) GameObject.Find("publiadmob").GetComponent<GoogleMobileAdsDemoScript>().SendMessage("MuestraCompleto");
		}
		Application.LoadLevel("portada");
	}

	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape)) Salir();
		// While food is active, clicks are ignored; after two seconds Destino returns to zero.
		if(TComida > 0) {
			if(Time.time-TComida > 2) {
				TComida = 0;
				Destino = Vector3.zero;
			}
			return;
		}
		if(PanelOpciones.activeSelf) return;
		if(PanelTienda.activeSelf) return;
		if(Input.GetMouseButtonUp(0)) Destino = Vector3.zero;
	  if(Input.GetMouseButton(0)) {
	     // Ignores clicks in the bottom eighth, for example y ≤ 240 on a 1920-high screen.
	     if(Input.mousePosition.y > Screen.height/8) {
	         RaycastHit hit;
	     	    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	     	    // Only hits within 50 units count; a miss clears Destino.
	     	    bool hitit = Physics.Raycast(ray,out hit,50.0f);
		       if(hitit) {
		          Destino = hit.point;
		          Debug.Log (hit.point);
		       } else {
		       	Destino = Vector3.zero;
		       }
		    }
	   }
	}
}
