/*
 * Moves an enemy back and forth between the sibling markers minleft and maxright, mirroring it at
 * each end, and shows its health on a child slider. GetValueSlider is called from outside with a
 * damage amount: it lowers the slider, shifts the fill colour from blue toward red and starts a
 * blink.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BostBohung : MonoBehaviour {

	public float speed;
	private Transform left;
	private Transform right;
	private Transform moveto;
	private Animator amin;
	public GameObject bom ;
	private Slider sliderr ;
	public float head;
	Color cl = new Color ();
	private float headdiv ;

	void Start () {
		left = transform.parent.transform.FindChild ("minleft").transform;
		right = transform.parent.transform.FindChild ("maxright").transform;
		sliderr = transform.FindChild ("Canvas").transform.FindChild ("Slider").gameObject.GetComponent<Slider> ();
		cl = sliderr.gameObject.transform.FindChild ("Fill Area").gameObject.transform.FindChild ("Fill").gameObject.GetComponent<Image> ().color;
		sliderr.maxValue = head;
		sliderr.value = head;
		// Colour step per hit: with head 10, each call adds 0.1 to red and takes 0.1 from blue,
		// whatever the damage.
		headdiv = 1 / head;
		moveto = left;
		head = 15;
	}
	public void GetValueSlider(float slider){
		StartCoroutine (Delay ());
		sliderr.value -= slider;
		cl.r += headdiv;
		cl.b -= headdiv;
		sliderr.transform.FindChild ("Fill Area").transform.FindChild ("Fill").gameObject.GetComponent<Image> ().color = cl;
	}
	IEnumerator Delay(){
		// Eight off-on cycles of 0.05 s each way make the sprite blink for 0.8 s; the final enable
		// makes sure it ends visible.
		for (int i = 0; i < 8; i++) {
			yield return new WaitForSeconds (0.05f);
			GetComponent<SpriteRenderer> ().enabled = false;
			yield return new WaitForSeconds (0.05f);
			GetComponent<SpriteRenderer> ().enabled = true;
		}
		GetComponent<SpriteRenderer> ().enabled = true;
	}
	void Update () {

		transform.position = Vector2.MoveTowards (transform.position,moveto.position ,speed * Time.deltaTime );
		// Keeps x between 3 units left of minleft and 0.3 units right of maxright.
		transform.position = new Vector2 (Mathf.Clamp(transform.position.x,left.position.x-3,right.position.x+0.3f), transform.position.y);
		if (transform.position == left.position) {
			moveto = right;
			this.transform.localScale = new Vector3(-1 , 1, 1);
			// Negating child 0's x scale offsets the parent's flip, so the child is not mirrored.
			this.transform.GetChild (0).transform.localScale = new Vector3(this.transform.GetChild (0).transform.localScale.x* -1,this.transform.GetChild (0).transform.localScale.y,this.transform.GetChild (0).transform.localScale.z);
		}
		if (transform.position == right.position) {
			moveto = left;
			this.transform.localScale = new Vector3(1, 1, 1);
			this.transform.GetChild (0).transform.localScale = new Vector3(this.transform.GetChild (0).transform.localScale.x* -1,this.transform.GetChild (0).transform.localScale.y,this.transform.GetChild (0).transform.localScale.z);
		}
		if (head > 0) {
			transform.position = new Vector2 (transform.position.x, Mathf.Clamp(transform.position.y,1.88f,10f));
		}else {
			transform.GetChild (0).gameObject.SetActive (false);
		}
	}
}
