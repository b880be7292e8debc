/*
 * Shows or hides the lock overlay on a car slot: unlock hides lockSp and toLock shows it.
 */
using UnityEngine;
public class CartPortItem : MonoBehaviour {
	public GameObject lockSp;
	
	public UISprite carportSp;
	
	public UILabel lab;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	public void unlock(){
		lockSp.SetActive(false);
	}
	
	public void toLock(){
		lockSp.SetActive(true);
	}
}
