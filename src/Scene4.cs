/*
 * Runs the final decorate-and-eat scene: the player opens item panels and picks decorations, which
 * are written onto named sprites or spawned as "custom"-tagged sprites. Then the scene switches to
 * eating, where taps clone a "mask" object and a tongue swipe fades the decorated sprites. Objects
 * are looked up by name with GameObject.Find on each use, so they must be active and named as the
 * code expects. A separate chain of iTween onComplete callbacks moves a pan through two oven
 * passes, counted by countBaking and gated by pizzaBakingStarted. The screenshot, frame-dump and
 * Facebook sharing paths hide the four end buttons, and capture or social-event callbacks bring
 * them back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class Scene4 : MonoBehaviour
{

	private AudioSource thisAudio;
	/// <summary>
	/// dialgueCategory holds the sprite-name fragment set by btnSelectionnnnn; it picks the branch
	/// in onItemsPresss and, when it is "topping (", lets taps on dummyRect place toppings.
	/// imageStr is the pending screenshot name that Update polls for.
	/// </summary>
	private string dialgueCategory, imageStr;
	/// <summary>
	/// Panels are addressed 1-based: btnSelectionnnnn(i) shows dialgues[i-1].
	/// </summary>
	public GameObject[] dialgues;
	/// <summary>
	/// countBaking is 0 during the first oven pass and 1 during the second; sceneno becomes 1 only
	/// in nextBtn and, together with startEating, allows bite masks.
	/// </summary>
	private int countBaking,sceneno;
	/// <summary>
	/// pizzaBakingStarted gates placeonTable and picks the branch in reversePanEfect;
	/// isCaptureStarted blocks a second screenshot until the first file exists.
	/// </summary>
	private bool isDialogueDisable,pizzaBakingStarted,isPizzaDone,isCheese,startEating,isCaptureStarted;
	public GameObject bakingBg,scrollBar,sideorder,sideorderBtn,fbbtn,replaybtn,screenshotBtn,finalSceneEatBtn;
	private int picCount;
	/// <summary>
	/// Sprite-name prefix for sauces; the value "heart" also moves the pizza after the second oven
	/// pass in placeonTable.
	/// </summary>
	private string sauceTypes="circle";
	private int selectedItem=1,selectedSauce=1,selectedShape=1,frameCount;
	/// <summary>
	/// Shared by every running changeOpacity loop, so two loops raise it twice as fast.
	/// </summary>
	private float shapeAlpha=0.5f;
	/// <summary>
	/// Next suffix for spawned objects, post-incremented, so the first is "item1" or "custom1".
	/// </summary>
	private int count=1;
	/// <summary>
	/// Relative to the working directory; Start deletes and recreates it, so frame dumps from an
	/// earlier run are lost.
	/// </summary>
	private string folder="frame dumps";
	private float valueLick=1;
	/// <summary>
	/// isTongue latches one tongue lick at a time; islickingStart, set by lickBtn(2), lets taps on
	/// rect add bite masks.
	/// </summary>
	private bool isTongue,islickingStart;
	private int isLick=1;

	#region MONOBEHAVIOUR_METHODS
	private void Start ()
	{
		Debug.Log("selected flavour scene4"+GameManager.Instance.selectedFlavour);
		thisAudio = GetComponent<AudioSource> ();
		// candyShapeSelected is 1-based: a value of 2 reveals child index 1 of CandiesSelection,
		// and with flavour 3 its sprite name ends in " (3)".
		GameObject.Find("CandiesSelection").transform.GetChild(GameManager.Instance.candyShapeSelected-1).GetComponent<MeshRenderer>().enabled=true;
		GameObject.Find("CandiesSelection").transform.GetChild(GameManager.Instance.candyShapeSelected-1).GetComponent<tk2dSprite>().SetSprite(GameManager.Instance.CandySelected+" ("+GameManager.Instance.selectedFlavour+")");
		// The next button stays hidden and inert until a topping is chosen in onItemsPresss.
		GameObject.Find("next").GetComponent<tk2dButton>().enabled=false;
		GameObject.Find("next").GetComponent<MeshRenderer>().enabled=false;
		GameManager.Instance.Arrcount=8;

		// The share buttons rely on these handlers to reappear after a Facebook action.
		Soomla.Profile.SoomlaProfile.Initialize ();
		Soomla.Profile.ProfileEvents.OnSocialActionFinished += SocialActionFinished;
		Soomla.Profile.ProfileEvents.OnSocialActionFailed += SocialActionFailed;
		Soomla.Profile.ProfileEvents.OnSocialActionStarted += SocialActionStarted;
		Soomla.Profile.ProfileEvents.OnSocialActionCancelled += SocialActionCancelled;
		Soomla.Profile.ProfileEvents.OnLoginFinished += onLoginFinished;
		if (Directory.Exists (folder)) {
			Directory.Delete (folder, true);
		}
		Directory.CreateDirectory (folder);
		frameCount = 0;
		Actions.Instance.showAppLovin ();
	}

	/// <summary>
	/// Second half of one lick, started by Update. After 1 s the tongue rotates back, and each of
	/// the eight licking calls lowers the shared alpha by 0.01, which is 0.08 per lick, so from 1
	/// it reaches 0 around the 13th lick. The particle then stops, and after another 1 s isTongue
	/// is cleared so the next contact can trigger.
	/// </summary>
	private IEnumerator enable(){
		yield return new WaitForSeconds(1);

		iTween.RotateTo(GameObject.Find("Tongue"), iTween.Hash("z", 1,"easeType", iTween.EaseType.linear, "time", 0.1f));
		 licking(GameObject.Find("Expression"),0.01f);
		licking(GameObject.Find("Toppings"),0.01f);
		licking(GameObject.Find("candySelected1"),0.01f);
		licking(GameObject.Find("candySelected1 (1)"),0.01f);
		licking(GameObject.Find("candySelected1 (2)"),0.01f);
		licking(GameObject.Find("candySelected1 (3)"),0.01f);
		licking(GameObject.Find("candySelected1 (4)"),0.01f);
		licking(GameObject.Find("candySelected1 (5)"),0.01f);
		GameObject.Find("lickingParticle").GetComponent<ParticleSystemRenderer>().enabled=false;
		GameObject.Find("lickingParticle").GetComponent<ParticleSystem>().Stop();
		yield return new WaitForSeconds(1);
		iTween.RotateTo(GameObject.Find("Tongue"), iTween.Hash("z", 1,"easeType", iTween.EaseType.linear, "time", 0.1f));
		isTongue=false;
	}
	private void Update ()
	{
		// Contact between the Tongue and rect2 boxes starts a lick; isTongue stays true until
		// enable finishes, so a held overlap does not restart it every frame.
		if(!isTongue){
			if(GameObject.Find("Tongue").GetComponent<BoxCollider>().bounds.Intersects(GameObject.Find("rect2").GetComponent<BoxCollider>().bounds)){
				Debug.Log("inside collider");
				isTongue=true;
				iTween.RotateTo(GameObject.Find("Tongue"), iTween.Hash("z", -56.95f,"easeType", iTween.EaseType.linear, "time", 0.9f));
				GameObject.Find("lickingParticle").GetComponent<ParticleSystemRenderer>().enabled=true;
				GameObject.Find("lickingParticle").GetComponent<ParticleSystem>().Play();
				StartCoroutine(enable());
			}
		}
		// Polls each frame until the file named by screenshot appears, then stops the indicator
		// and allows another capture.
		if(isCaptureStarted==true)
		{
			Debug.Log ("pic updating");
			if (File.Exists (imageStr)) {
				Handheld.StopActivityIndicator ();
				Debug.Log ("pic captured");	
				isCaptureStarted = false;
			}
		}
		if ((Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began ) || Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// The hit is only used on a mouse-button-down frame, even when a touch began.
			if (Physics.Raycast (ray,out hit) && Input.GetMouseButtonDown (0)) {
				// Each tap spawns a new sprite with the same name as the Toppings preview, e.g.
				// selectedItem 3 gives "topping (3)", at depth 150 in front of the camera; the
				// "custom" tag makes licking fade it too.
				if (hit.transform.name.Contains ("dummyRect")&&dialgueCategory=="topping (") {
					GameObject.Find ("Pointer").GetComponent<MeshRenderer> ().enabled = false;
					GameObject go = new GameObject ("item" + count++);
					go.AddComponent <tk2dSprite> ();
					go.GetComponent <tk2dSprite> ().Collection = GameObject.Find ("Toppings").GetComponent<tk2dSprite> ().Collection;
					go.GetComponent <tk2dSprite> ().SetSprite (dialgueCategory + selectedItem + ")");
					go.GetComponent <tk2dSprite> ().SortingOrder = 14;

					go.tag = "custom";
					// The object has no parent, so localPosition here is its world position.
					go.transform.localPosition =  Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 150));

				}
				// Contains is case-sensitive, so "rect" and "rect2" match but "dummyRect" does
				// not.
				if (hit.transform.name.Contains ("rect")&&islickingStart) {
					Debug.Log("insid scene4 burger");
					// sceneno is set only by nextBtn, so eatBtn alone does not enable bites.
					if (sceneno == 1 && startEating == true) {
						Debug.Log("insid rect masking burger");
						if(!GameObject.Find("eatSOund").GetComponent<AudioSource>().isPlaying){
							GameObject.Find("eatSOund").GetComponent<AudioSource>().Play();
						}
						// Each bite clones the scene's "mask" object at the tap point.
						Instantiate(GameObject.Find("mask"),Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 150)),Quaternion.identity);
						
					}
				}
				
				
				
			}
		}
	}
	#endregion

	#region PUBLIC_METHODS
	/// <summary>
	/// Resets Arrcount to 0 and loads scene index 5; replayBtnPressed instead sets it to 8 and
	/// loads index 1.
	/// </summary>
	public void backBtn(){
		GameManager.Instance.Arrcount=0;
		thisAudio.Play();
		Application.LoadLevel (5);
	}
	/// <summary>
	/// Switches from decorating to eating: rect takes taps, dummyRect stops topping placement, and
	/// the button rows are deactivated.
	/// </summary>
	public void nextBtn(){
		thisAudio.Play();
		isDialogueDisable=false;
		sceneno=1;
		startEating=true;
		GameObject.Find("btns").SetActive(false);
		GameObject.Find("rect").GetComponent<BoxCollider> ().enabled = true;
		GameObject.Find ("dummyRect").GetComponent<BoxCollider> ().enabled = false;
		// GameObject.Find only returns active objects, so after this line Find("next") and
		// Find("prev") return null.
		GameObject.Find("next").SetActive(false); 
		GameObject.Find("prev").SetActive(false);
		iTween.MoveTo(GameObject.Find("pizzaBaking"),iTween.Hash("x",-14.93f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",1.0f));
	}

	/// <summary>
	/// Opens panel i (1-based), sends the other panels up to y 9.49, hides next and prev at y -5.98
	/// with their buttons disabled, and records the category. For i outside 1–5 the category keeps
	/// its last value; an i above dialgues.Length shows no panel.
	/// </summary>
	public void btnSelectionnnnn(int i){
		thisAudio.Play();
		isDialogueDisable=false;
		iTween.MoveTo(GameObject.Find("next"),iTween.Hash("y",-5.98f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
		iTween.MoveTo(GameObject.Find("prev"),iTween.Hash("y",-5.98f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
		for (int k=0; k<dialgues.Length; k++) {
			if(i==k+1){
				Debug.Log ("inside if dialgues");
				dialgues[k].SetActive(true);
				// Resume undoes the Pause applied in onItemsPresss so the panel can slide in
				// again.
				iTween.Resume (dialgues[k]);
				iTween.MoveTo(dialgues[k],iTween.Hash("y",-1.29f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.4f,"onComplete","emitSpark","oncompletetarget",gameObject));
			}else{
				iTween.MoveTo(dialgues[k],iTween.Hash("y",9.49f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.4f));
				Debug.Log ("inside else dialgues");
			}
		}
		// Example: i = 4 selects "topping (", which onItemsPresss and Update complete into names
		// such as "topping (2)".
		switch (i) {
		case 1:{
				dialgueCategory="_03 1";
				break;
			}
		case 2:{
				dialgueCategory="stick";
				break;}
		case 3:{
				dialgueCategory="_033";
				break;}
		case 4:{
				dialgueCategory="topping (";
				break;}
		case 5:{
				dialgueCategory="bear (";
				break;}
		
			
		}
		GameObject.Find ("next").GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("prev").GetComponent<tk2dButton> ().enabled = false;
	}
	/// <summary>
	/// k is the item number within the open panel, and sprite names are built per category: "stick"
	/// + k gives "stick2", k + "_03 1" gives "2_03 1" on Bowtie, k + "_033" gives "2_033" on
	/// Expression, and k = 2 gives "bear (2)" on ScreenBear. Afterwards every panel is paused and
	/// lifted to y 9.49, and next/prev return to y -3.85.
	/// </summary>
	public void onItemsPresss( int k ){
		emitSpark();
		GameObject.Find("Pointer").GetComponent<MeshRenderer>().enabled=false;
		GameObject.Find("SPARKLE (2)").GetComponent<AudioSource>().Play();
		GameObject.Find ("next").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("prev").GetComponent<tk2dButton> ().enabled = true;
		iTween.MoveTo(GameObject.Find("next"),iTween.Hash("y",-3.85f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
		iTween.MoveTo(GameObject.Find("prev"),iTween.Hash("y",-3.85f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
		thisAudio.Play();
		selectedItem = k;
		isDialogueDisable=true;
		if(dialgueCategory=="stick"){
			GameObject.Find("Stick").GetComponent<MeshRenderer>().enabled =true;
			GameObject.Find("Stick").GetComponent<tk2dSprite>().SetSprite(dialgueCategory+selectedItem);
		}else if(dialgueCategory=="_03 1"){
			GameObject.Find("Bowtie").GetComponent<MeshRenderer>().enabled =true;
			GameObject.Find("Bowtie").GetComponent<tk2dSprite>().SetSprite(selectedItem+dialgueCategory);
		}else if(dialgueCategory=="_033"){
			GameObject.Find("Expression").GetComponent<MeshRenderer>().enabled =true;
			GameObject.Find("Expression").GetComponent<tk2dSprite>().SetSprite(selectedItem+dialgueCategory);
		}else if(dialgueCategory=="topping ("){
			GameObject.Find("Pointer").GetComponent<MeshRenderer> ().enabled = true;
			GameObject.Find("Toppings").GetComponent<tk2dSprite>().SetSprite(dialgueCategory+selectedItem+")");
			GameObject.Find ("next").GetComponent<tk2dButton> ().enabled = true;
			GameObject.Find ("next").GetComponent<MeshRenderer> ().enabled = true;
		}else if(dialgueCategory=="bear ("){
			GameObject.Find("ScreenBear").GetComponent<tk2dSprite>().color=new Color(1,1,1,1);
			GameObject.Find("ScreenBear").GetComponent<tk2dSprite>().SetSprite("bear ("+selectedItem+")");
		}else if(dialgueCategory=="fruit"){
			GameObject go = new GameObject ("custom" + count++);
			go.transform.parent=GameObject.Find("CupCover").transform;
			go.AddComponent <tk2dSprite> ();
			go.GetComponent <tk2dSprite> ().Collection = GameObject.Find ("Flavour").GetComponent<tk2dSprite> ().Collection;
			go.GetComponent <tk2dSprite> ().SetSprite ("fruit"+selectedItem);
			go.GetComponent <tk2dSprite> ().SortingOrder = 17;

			go.transform.localPosition = new Vector3 (.07f, 2.71f, 10);
			go.AddComponent<Drag> ();
			go.transform.tag = "custom";
			GameManager.Instance.Arrcount=count;
		}else if(dialgueCategory=="toppings"){
			GameObject go = new GameObject ("custom" + count++);
			go.transform.parent=GameObject.Find("CupCover").transform;
			go.AddComponent <tk2dSprite> ();
			go.GetComponent <tk2dSprite> ().Collection = GameObject.Find ("Flavour").GetComponent<tk2dSprite> ().Collection;
			go.GetComponent <tk2dSprite> ().SetSprite ("toppings"+selectedItem);
			go.GetComponent <tk2dSprite> ().SortingOrder = 17;

			go.transform.localPosition = new Vector3 (-0.1472752f,1.974844f, 10);
			go.AddComponent<Drag> ();
			go.transform.tag = "custom";
			GameManager.Instance.Arrcount=count;
		}
		for (int j=0; j<dialgues.Length; j++) {
				iTween.Pause (dialgues[j]);
				iTween.MoveTo(dialgues[j],iTween.Hash("y",9.49f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
		}
	}
		
////sauces
	private void changeShapes(){
		// Child 0 is skipped; children 1–6 get names like "circlesauce (3)" for i = 3, so
		// sauceDialgue needs at least seven children.
		for (int i=1; i<=6; i++) {
		GameObject.Find("sauceDialgue").transform.GetChild(i).gameObject.GetComponent<tk2dSprite>().SetSprite(sauceTypes+"sauce ("+i+")");
		}
	}
	/// cross button functioning
	public void crossBtn(){
		thisAudio.Play();
		GameObject.Find("next").GetComponent<tk2dButton>().enabled=true;
		GameObject.Find ("prev").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find("Pointer").GetComponent<MeshRenderer>().enabled=false;
		iTween.MoveTo(GameObject.Find("next"),iTween.Hash("y",-3.85f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
		iTween.MoveTo(GameObject.Find("prev"),iTween.Hash("y",-3.85f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
		isDialogueDisable=true;
		// StopAllCoroutines stops every coroutine of this component, including enable, the
		// changeOpacity loops and the baking timers; if enable is cut short, isTongue stays true
		// and Update starts no further licks.
		StopAllCoroutines();
			for (int k=0; k<dialgues.Length; k++) {
				// Panels snap back to their hidden spot at y 9.49 and are deactivated;
				// btnSelectionnnnn reactivates the chosen one.
				dialgues[k].transform.localPosition = new Vector3 (-0.3199997f,9.49f,0f);
				dialgues[k].SetActive(false);
			}


	}
	/// <summary>
	/// In every dialogue, each child after the first swells a little and settles back, one after another.
	/// </summary>
	private IEnumerator scaleUpEffect(){
		// Each animated child takes 0.4 s, so a panel with five children (four animated) takes 1.6
		// s before the next panel starts.
		for(int i=0;i<dialgues.Length;i++){
			if(dialgues[i]!=null){
		
		for(int k=0;k<dialgues[i].transform.childCount;k++){
			float x=dialgues[i].transform.GetChild(k).localScale.x;
			float y=dialgues[i].transform.GetChild(k).localScale.y;
			if(k!=0){
				iTween.ScaleTo(dialgues[i].transform.GetChild(k).gameObject,iTween.Hash("x",x+0.1f,"y",y+0.1f,"easeType",iTween.EaseType.easeInBounce,"time",0.1f));
				yield return new WaitForSeconds(0.2f);
				iTween.ScaleTo(dialgues[i].transform.GetChild(k).gameObject,iTween.Hash("x",x,"y",y,"easeType",iTween.EaseType.easeInBounce,"time",0.1f));
				yield return new WaitForSeconds(0.2f);
			}
		}
			}
		}
	}
	/// <summary>
	/// After 1 s gives Cupcake a BoxCollider centred at (0.23, 1.17, 10), sized 5.77 by 4 with zero
	/// depth.
	/// </summary>
	private IEnumerator addcol(){
		yield return new WaitForSeconds(1);
		GameObject.Find("Cupcake").AddComponent<BoxCollider>();
		GameObject.Find("Cupcake").GetComponent<BoxCollider>().center=new Vector3(0.23f,1.17f,10);
		GameObject.Find("Cupcake").GetComponent<BoxCollider>().size=new Vector3(5.77f,4.0f,0f);
	}
	/// <summary>
	/// Starts the oven sequence: prev stays disabled until the second pass ends in placeonTable,
	/// and the pan drops to local y -1.43 before reversePanEfect runs.
	/// </summary>
	private void bakingScene(){
	GameObject.Find ("prev").GetComponent<tk2dButton> ().enabled = false;
		iTween.MoveTo(GameObject.Find("pan"),iTween.Hash("y",-1.43f,"islocal",true,"easeType",iTween.EaseType.linear,"time",1,"onComplete","reversePanEfect","oncompletetarget",gameObject));
	}
	/// <summary>
	/// Called at the end of each pan move. The first call (not started, countBaking 0) parents
	/// Pizza to the pan and sends it to y -9.845722, after which placeonTable marks baking started
	/// and brings the pan back. The next call unparents Pizza, starts changePizzaShape and ends in
	/// takeBack, which after 5 s clears the flag, raises countBaking to 1 and repeats. The second
	/// round leaves the pan at -3.19 and takeBack doing nothing.
	/// </summary>
	private void reversePanEfect(){
		if (!pizzaBakingStarted) {
			if(countBaking<=1){
			// While parented, Pizza rides along with the pan's moves.
			GameObject.Find("Pizza").transform.parent=GameObject.Find("pan").transform;
			iTween.MoveTo(GameObject.Find("pan"),iTween.Hash("y",-9.845722f,"time",.5f,"easeType","linear","onComplete",string.Empty,"oncompletetarget",gameObject));
			}
		}else{
			// Detaching leaves the pizza where the pan brought it.
			GameObject.Find("Pizza").transform.parent=null;
			StartCoroutine(changePizzaShape());
			iTween.MoveTo(GameObject.Find("pan"),iTween.Hash("y",-9.845722f,"time",.5f,"easeType","linear","onComplete","takeBack","oncompletetarget",gameObject));
		}
		// placeonTable runs on every call but acts only while pizzaBakingStarted is false.
		StartCoroutine(placeonTable());
	}
	private IEnumerator placeonTable(){
		if (!pizzaBakingStarted) {
			Debug.Log("count baking"+countBaking);
			// After 2 s the oven background and stove sound start and the flag is set, so the next
			// reversePanEfect call takes the baking branch.
			yield return new WaitForSeconds (2);
			bakingBg.SetActive (true);
			GameObject.Find ("stovesound").GetComponent<AudioSource> ().Play ();
			pizzaBakingStarted = true;
			// On the second pass the oven background is shown and hidden in the same frame, the
			// side-order button appears and the pan stops at local y -3.19.
			if (countBaking == 1) {
				bakingBg.SetActive( false);
				sideorderBtn.SetActive(true);
				GameObject.Find ("stovesound").GetComponent<AudioSource> ().Stop ();
				GameObject.Find ("prev").GetComponent<tk2dButton> ().enabled = true;
				iTween.MoveTo (GameObject.Find ("pan"), iTween.Hash ("y", -3.19f, "islocal", true, "easeType", iTween.EaseType.linear, "time", 1, "onComplete", "reversePanEfect", "oncompletetarget", gameObject));
				// With heart sauce, the pizza is set to y -2.32 and z 30 one second later, keeping
				// its x.
				if(sauceTypes=="heart")
				{
					yield return new WaitForSeconds(1);
					GameObject.Find ("Pizza").transform.position=new Vector3(GameObject.Find ("Pizza").transform.position.x,-2.32f,30);
				}
			} else {
				iTween.MoveTo (GameObject.Find ("pan"), iTween.Hash ("y", -1.43f, "islocal", true, "easeType", iTween.EaseType.linear, "time", 1, "onComplete", "reversePanEfect", "oncompletetarget", gameObject));

			}
		}
	}
	/// <summary>
	/// countBaking rises before the 1 s pan move completes, so the reversePanEfect it triggers
	/// already sees 1; once countBaking is 1 this does nothing.
	/// </summary>
	private IEnumerator takeBack(){
		if (countBaking < 1) {
			yield return new WaitForSeconds (5);
			pizzaBakingStarted=false;
			iTween.MoveTo (GameObject.Find ("pan"), iTween.Hash ("y", -1.43f, "islocal", true, "easeType", iTween.EaseType.linear, "time", 1, "onComplete", "reversePanEfect", "oncompletetarget", gameObject));
			countBaking++;

		}
		}
	private IEnumerator changePizzaShape(){
		yield return new WaitForSeconds (0.5f);
		// isCheese is cleared first, so only one run melts the cheese; each "cheese"-tagged sprite
		// is swapped to "meltedcheese_03" and grows from scale 0 to 1 over 2 s.
		if (isCheese) {
			isCheese = false;
			yield return new WaitForSeconds (0.7f);
			GameObject[] cheeses = GameObject.FindGameObjectsWithTag ("cheese");
			foreach (GameObject cheese in cheeses) {
				cheese.transform.localScale = new Vector3 (0, 0, 0);
				cheese.GetComponent<tk2dSprite>().Collection = GameObject.Find("PizzaCheese").GetComponent<tk2dSprite>().Collection;
				cheese.GetComponent<tk2dSprite>().SetSprite("meltedcheese_03");
				iTween.ScaleTo(cheese, iTween.Hash("x",1f ,"y", 1f,"z",1f, "easeType", iTween.EaseType.linear, "time",2));
				cheese.GetComponent<tk2dSprite>().SortingOrder=15;
			}
		}
			// Each run starts its own changeOpacity loop; the two oven rounds start two, and both
			// add to shapeAlpha.
			StartCoroutine (changeOpacity (0.01f));
	}
	/// <summary>
	/// This coroutine reschedules itself with no exit, so it runs every 0.4 s until
	/// StopAllCoroutines (crossBtn) or the object is destroyed. shapeAlpha starts at 0.5: the first
	/// pass sets alpha 0.51, then 0.61, 0.71 and so on, rising past 1.
	/// </summary>
	private IEnumerator changeOpacity(float value){
		shapeAlpha+=value;
		yield return new WaitForSeconds (0.4f);
			GameObject.Find ("Mainbg").GetComponent<tk2dSprite> ().Collection = GameObject.Find("bakePizza").GetComponent<tk2dSprite>().Collection;
			GameObject.Find ("PizzaShape").GetComponent<tk2dSprite> ().Collection = GameObject.Find("bakePizza").GetComponent<tk2dSprite>().Collection;
				// With selectedShape 1 the sprite name is "shape11".
				GameObject.Find ("PizzaShape").GetComponent<tk2dSprite> ().SetSprite ("shape" + selectedShape + "1");
				GameObject.Find ("Mainbg").GetComponent<tk2dSprite> ().SetSprite ("bg");
			GameObject.Find ("PizzaShape").GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, shapeAlpha);
			StartCoroutine (changeOpacity (0.1f));
	}
	public void replayBtnPressed(){
		GameManager.Instance.Arrcount=8;
		Application.LoadLevel (1);
	}
	public void eatBtn(){
		GameObject.Find ("eat").GetComponent<MeshRenderer> ().enabled = false;
		startEating = true;
	}
	public void screenshot(){
		// The flag rejects taps until Update sees the file; picCount rises first, so names run
		// "ScreenShot1.png", "ScreenShot2.png" and so on.
		if (!isCaptureStarted) {
			isCaptureStarted = true;
			Debug.Log("inside pic");
			picCount++;
			imageStr = "ScreenShot" + picCount + ".png";
			// Unity writes the capture at the end of the frame, so the file is normally missing
			// right after this call and the indicator starts.
			Application.CaptureScreenshot (imageStr);
			if (!File.Exists (imageStr)) {
				Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedSmall);
				Handheld.StartActivityIndicator ();
			}
		}
	}
	public void facebookshare(){
		// When not logged in, only Login is called; onLoginFinished then uploads without hiding
		// the buttons.
		if (!Soomla.Profile.SoomlaProfile.IsLoggedIn (Soomla.Profile.Provider.FACEBOOK)) {
			Soomla.Profile.SoomlaProfile.Login (Soomla.Profile.Provider.FACEBOOK);
		} else {
			// The buttons are hidden so they do not show in the uploaded screenshot.
			// SocialActionFinished, Failed or Cancelled shows them again.
			fbbtn.SetActive(false);
			screenshotBtn.SetActive(false);
			finalSceneEatBtn.SetActive(false);
			replaybtn.SetActive(false);
			Soomla.Profile.SoomlaProfile.UploadCurrentScreenShot (this, Soomla.Profile.Provider.FACEBOOK, "Candy Store", "Let’s wake your inner crazy chef and make some sweet delicious candies in your very own kitchen and calm down your kitchen fever. click here  https://store.example/candy-store", "");
		}
	}

	public void capimage()
	{
		// Frame numbers are zero-padded to six digits: frameCount 0 gives "frame
		// dumps/000000.png", and 42 gives "000042.png".
		string number = string.Format("{0:000000}", frameCount);
		Application.CaptureScreenshot (folder + "/" + number + ".png");
		frameCount++;
		
		// The buttons stay out of the picture and the indicator runs until GetScreenshot, at the end
		// of the frame, brings them back and stops it.
		fbbtn.SetActive(false);
		screenshotBtn.SetActive(false);
		finalSceneEatBtn.SetActive(false);
		replaybtn.SetActive(false);
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.InversedLarge);

		Handheld.StartActivityIndicator ();
		// screen2.png under Application.dataPath is overwritten on every call.
		StartCoroutine(saveScreenshotAtEndOfFrame (Application.dataPath+"/screen2.png"));
	}
	private IEnumerator saveScreenshotAtEndOfFrame(string filePath){
		yield return new WaitForEndOfFrame ();
		SaveScreenshot (filePath);
	}
	public void SaveScreenshot(string filePath)
	{
		// GetScreenshot returns null for any method but AppCapture_Synch, so only that method
		// yields a texture to encode.
		Texture2D tex = GetScreenshot (CaptureMethod.AppCapture_Synch);
		
		byte[] png = tex.EncodeToPNG();
		File.WriteAllBytes(filePath, png);
		
	}
	
	public Texture2D GetScreenshot(CaptureMethod method)
	{
		if (method == CaptureMethod.AppCapture_Synch) {
			// The screen is read as it stands, so this runs at the end of the frame, once it is drawn.
			Texture2D newtex = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			
			newtex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			// Once the pixels are read, the indicator and the four buttons are restored, and the
			// persistent data folder is opened 2 s later.
			Handheld.StopActivityIndicator ();
			fbbtn.SetActive(true);
			screenshotBtn.SetActive(true);
			finalSceneEatBtn.SetActive(true);
			replaybtn.SetActive(true);
			StartCoroutine(openfolder());
			
			return newtex;
			
		}
		else return null;
	}
	private IEnumerator openfolder(){

		yield return new WaitForSeconds (2);
		Application.OpenURL(Application.persistentDataPath);
	}
	
	/// <summary>
	/// Finished, Failed and Cancelled each restore the four buttons hidden by facebookshare; only
	/// Finished shows the success toast.
	/// </summary>
	private void SocialActionFinished(Soomla.Profile.Provider provider, Soomla.Profile.SocialActionType action, string payload){
		Debug.Log ("SocialActionFinished : " + payload);
		fbbtn.SetActive(true);
		screenshotBtn.SetActive(true);
		finalSceneEatBtn.SetActive(true);
		replaybtn.SetActive(true);
		AndroidDialogAndToastBinding.instance.toastLong ("Your Post has been Shared on FACEBOOK");
	}
	
	private void SocialActionFailed(Soomla.Profile.Provider provider, Soomla.Profile.SocialActionType action, string message, string payload){
		Debug.Log ("SocialActionFailed : " + message + " & " + payload);
		fbbtn.SetActive(true);
		screenshotBtn.SetActive(true);
		finalSceneEatBtn.SetActive(true);
		replaybtn.SetActive(true);
	}
	
	/// <summary>
	/// Started only logs; the buttons stay hidden until one of the other three events.
	/// </summary>
	private void SocialActionStarted(Soomla.Profile.Provider provider, Soomla.Profile.SocialActionType action, string payload){
		Debug.Log ("SocialActionStarted : " + payload);
	}
	
	private void SocialActionCancelled(Soomla.Profile.Provider provider, Soomla.Profile.SocialActionType action, string payload){
		Debug.Log ("SocialActionCancelled : " + payload);
		fbbtn.SetActive(true);
		screenshotBtn.SetActive(true);
		finalSceneEatBtn.SetActive(true);
		replaybtn.SetActive(true);
	}
	
	/// <summary>
	/// Runs for every finished login event while this component is subscribed, uploading the
	/// current screen with the same title and text as facebookshare.
	/// </summary>
	private void onLoginFinished(Soomla.Profile.UserProfile userProfile, string payload){
		Soomla.Profile.SoomlaProfile.UploadCurrentScreenShot (this, Soomla.Profile.Provider.FACEBOOK, "Candy Store", "Let’s wake your inner crazy chef and make some sweet delicious candies in your very own kitchen and calm down your kitchen fever. click here  https://store.example/candy-store", "");
	}

	private void emitSpark(){
		// Integer Random.Range excludes its maximum, so k is 0, 1 or 2, and Sparks needs at least
		// three children with particle systems.
		int k = UnityEngine.Random.Range (0, 3);
			GameObject.Find ("Sparks").transform.GetChild(k).GetComponent<ParticleSystem>().Play();

	}
	/// <summary>
	/// Each pass starts a fresh copy, so one start gives a spark every 2 s until StopAllCoroutines
	/// runs or the object is destroyed.
	/// </summary>
	private IEnumerator  particleSys()
	{
		emitSpark();
		yield return new WaitForSeconds (2);
		StartCoroutine( particleSys());
	}
	#endregion

	private void licking(GameObject obj,float inc){
		// valueLick starts at 1 and is only lowered here; each call sets obj and every
		// "custom"-tagged sprite to the new alpha, so those items end up with the value of the
		// last call.
		if (valueLick <= 2.5f) {
			valueLick -= inc;
			obj.GetComponent<tk2dSprite>().color = new Color (1, 1, 1, valueLick);
			GameObject[] customItems = GameObject.FindGameObjectsWithTag ("custom");
			foreach (GameObject item in customItems) {
				item.GetComponent<tk2dSprite>().color = new Color (1, 1, 1, valueLick);
			}
		}
	
	}
	/// <summary>
	/// Mode 2 enables rect, so taps can add bite masks once nextBtn has run, and disables rect2.
	/// Mode 3 does the reverse, leaving rect2 for Update's tongue contact test, and moves the
	/// tongue to local x 2.21 instead of 4.9. The chosen button is shown opaque and the other at
	/// alpha 0.6.
	/// </summary>
	public void lickBtn(int i){
		if (i == 2) {
			// lick
			islickingStart =true;
			GameObject.Find ("rect").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find ("rect2").GetComponent<BoxCollider> ().enabled = false;
			iTween.MoveTo(GameObject.Find("Tongue"),iTween.Hash("x",4.9f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
			GameObject.Find("eat").GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
			GameObject.Find("lick").GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		} else if (i == 3) {
			//eat
			islickingStart =false;
			GameObject.Find ("rect").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find ("rect2").GetComponent<BoxCollider> ().enabled = true;

			iTween.MoveTo(GameObject.Find("Tongue"),iTween.Hash("x",2.21f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"time",0.1f));
			GameObject.Find("eat").GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			GameObject.Find("lick").GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		}
		// Whatever the mode, topping placement on dummyRect ends.
		GameObject.Find ("dummyRect").GetComponent<BoxCollider> ().enabled = false;
	}
}
