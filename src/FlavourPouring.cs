/*
 * Runs a pouring sequence that offers the items one at a time, in array order, each given a Drag
 * so the player can pull it onto the bowl. Update checks the current item's box against the
 * bowl's; on contact the item is locked in place and the matching bowl layer is ordered.
 * updateNextTool then hides the item and advances count. Start also sets the flavour sprites from
 * GameManager and shows an ad.
 */
using UnityEngine;
using System.Collections;

public class FlavourPouring : MonoBehaviour {
	
	AudioSource thisAudio;
	public GameObject[] items;
	/// <summary>
	/// Index into items of the item currently offered.
	/// </summary>
	int count =0;
	/// <summary>
	/// True while the bowl check is skipped: after a hit, and for items that move on through
	/// mixerDone instead.
	/// </summary>
	bool isCollide=false;
	void Awake () {
		
	}
	void Start () {
		thisAudio = GetComponent<AudioSource>();
		addDrag (items [count]);	
		blinking(items[count]);
		blinking (GameObject.Find ("Pointer"));
		updatePointer(new Vector3(items [count].transform.localPosition.x-0.6f,items [count].transform.localPosition.y-3.4f,items [count].transform.localPosition.z));
		GameObject.Find ("next").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("next").GetComponent<MeshRenderer> ().enabled = false;
		GameManager.Instance.isComeFromGameplay=true;
		GameObject.Find("Item4").GetComponent<tk2dSprite>().SetSprite(GameManager.Instance.selectedFlavour+"_03");
		GameObject.Find("bowlItem4").GetComponent<tk2dSprite>().SetSprite("inbowl ("+GameManager.Instance.selectedFlavour+")");
		GameObject.Find("finalFlavour").GetComponent<tk2dSprite>().SetSprite(GameManager.Instance.selectedFlavour+"_03 1");
		if(!GameManager.Instance.isAdInialize){
			GameManager.Instance.isAdInialize=true;
			Actions.Instance.intializeAllAds();
		}
		Actions.Instance.showAdmobIntertitial();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Once isCollide is set inside, the check fails, so the body runs at most once per frame.
		for(int i=1;i<=5;i++){
					if(!isCollide){
		if(items [count].GetComponent<BoxCollider>().bounds.Intersects(GameObject.Find("bowl").GetComponent<BoxCollider>().bounds)){	
			
				iTween.Stop(items [count]);
				isCollide =true;
				removeDrag(items [count]);
				items [count].GetComponent<MeshRenderer>().sortingOrder=50;
				// The first item plays its animation and fills the bowl only when that finishes;
				// the others fill at once.
				if(count == 0){
					items [count].transform.localPosition = new Vector3(1.97f,2.22f,0f);
					startAnimation(items[count]);
				}
				else {
					items [count].transform.localPosition = new Vector3(1.97f,2.22f,0f);
					updateBowlMaterials(); 
				}
		
				if(count != 0){
					GameObject.Find("FlourPour").GetComponent<AudioSource>().Play();
				}
				else
				{
					GameObject.Find("water_pouring").GetComponent<AudioSource>().Play();
				}
					}
		}
		}
	}
	void startAnimation(GameObject obj){
		obj.GetComponent<tk2dSpriteAnimator>().Play();
		obj.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = onAnimationCompleted;
		
	}
	
	void onAnimationCompleted(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip){
		updateBowlMaterials();
	}
	
	void updateBowlMaterials(){
		
		Debug.Log("count item"+count);
		// Item 5 shares bowlItem4 as its bowl layer.
		if(count == 5){
			bowlMaterials(GameObject.Find("bowlItem4"));
		}
		else{
			bowlMaterials(GameObject.Find("bowlItem"+count));
		}
		StartCoroutine(updateNextTool(0.0f));
	}
	
	
	IEnumerator updateNextTool(float delay){
		items [count].SetActive (false);
		yield return new WaitForSeconds(delay);
		// At the last index count stays put, so the hidden last item remains current.
		if(count<items.Length-1){
			
			// With flavour 1 index 5 is skipped, going from 4 straight to 6.
			if(count == 4 && GameManager.Instance.selectedFlavour== 1) 
				count=6;
			else 
			count++;
			Debug.Log("count"+count);
			addDrag (items [count]);
			blinking(items[count]);
			if(count != 16){
				isCollide=false;
				// Items 4 and 6 keep the bowl check off and slide into place, so they advance only
				// when mixerDone is called; for 16 isCollide stays true from the previous hit.
				if(count == 4 || count == 6){
					isCollide=true;
					iTween.MoveTo (items[count], iTween.Hash ("x", 1.997242f , "islocal", true));
					
				}
			
			}
			else{
				Debug.Log("inside dryer");
				iTween.MoveTo (items[count], iTween.Hash ("x", 2.449061f , "islocal", true));
			}
		
		}
		
		GameObject.Find("saltParticle").GetComponent<ParticleSystemRenderer>().sortingOrder= -20;
		updatePointer(new Vector3(items [count].transform.localPosition.x-0.6f,items [count].transform.localPosition.y-3.4f,items [count].transform.localPosition.z));
		emitSpark();
	}
	
	void addDrag(GameObject obj){
		obj.AddComponent<Drag>();
		// Drag requires a BoxCollider, so one exists here; its centre is reset to the origin.
		obj.GetComponent<BoxCollider>().center = new Vector3(0f,0f,0f);
	}
	
	void removeDrag(GameObject obj){
		
		// Removing both stops a placed item from being dragged again.
		Destroy(obj.GetComponent<Drag>());
		
		Destroy(obj.GetComponent<BoxCollider>());
	}
	
	void blinking(GameObject obj){
	}
	
	
	void bowlMaterials(GameObject obj){
		// Order is count plus 10, so count 2 gives 12; count 0 gets 13 and count 3 gets 10
		// instead.
		obj.GetComponent<MeshRenderer>().sortingOrder = count+10 ;
		if(count==0){
			obj.GetComponent<MeshRenderer>().sortingOrder=13 ;
		}
		if(count==3){
			obj.GetComponent<MeshRenderer>().sortingOrder=10 ;
		}
	}
	
	public void backBtn(){
		thisAudio.Play();
		Application.LoadLevel(2);
	}
	
	public void nextBtn(){
		thisAudio.Play();
		Application.LoadLevel(4);
	}
	public void mixerDone(){
		StartCoroutine(updateNextTool(1.0f));
	}
	
	void updatePointer(Vector3 position){
		GameObject.Find("Pointer").transform.localPosition =  position;
		
		
		
		iTween.ScaleTo (GameObject.Find("Pointer"), iTween.Hash ("x", 0.75f,
		                                                                          "y", 0.75f,
		                                                                          "easeType", iTween.EaseType.linear,
		                                                                          "loopType", iTween.LoopType.pingPong,
		                                                                          "time", 0.2f));
		
	}
	void emitSpark(){
		// Integer Range excludes its maximum, so one of children 0 to 2 plays.
		int rn = Random.Range(0,3);
		GameObject.Find("Sparks").transform.GetChild(rn).GetComponent<ParticleSystem>().Play();
	}
	
	
}
