/*
 * Lets the player drag a cooking item with the mouse. While the item is dragged, it advances a
 * cooking stage by adding a fixed step to the value field on each drag frame. OnMouseDown records
 * the start position, cursor offset and sorting order. OnMouseDrag moves the item and, for the two
 * water jugs and the object named Tool, calls a mixing method; OnMouseUp snaps the item back and
 * restores its order. Each mixing method swaps sprites or colours as value crosses its bands, then
 * runs completion steps once value passes its limit.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))] 
public class Drag : MonoBehaviour {

	/// <summary>
	/// Position at the moment of grabbing; OnMouseUp returns the item here, so a drag never leaves
	/// it moved.
	/// </summary>
	private Vector3 initialPos;
	private Vector3 screenPoint;
	/// <summary>
	/// Difference between the item and the cursor's world point at grab time, added back on every
	/// drag frame so the item keeps its grab point under the cursor instead of jumping its centre
	/// there.
	/// </summary>
	private Vector3 offset;
	public event System.Action ActionDownEvent;
	public event System.Action ActionMoveEvent;
	public event System.Action ActionUpEvent;
	/// <summary>
	/// One-shot flags: after value passes a method's limit, drag frames keep calling that method,
	/// and these flags keep its completion steps from repeating.
	/// </summary>
	bool isTool=false;	
	bool isMashroomtool=false;	
	bool isWhisker=false;	
	bool isBowlDone=false;
	bool isBlenderDone=false;
	int initialSortingOrder;
	bool isMain=false;
	/// <summary>
	/// Progress shared by every mixing method on this component; it starts at zero and only grows.
	/// Several methods also use it directly as sprite alpha.
	/// </summary>
	float value;
	Vector3 curScreenPoint;
	
	void OnMouseDown () {
		
		initialPos = transform.position;
		
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
		
		if(ActionDownEvent != null)
		{
			ActionDownEvent();
		}
		
		
		// Saved before the order is raised below, so OnMouseUp can put it back.
		initialSortingOrder = gameObject.GetComponent<MeshRenderer>().sortingOrder;
		if(GameManager.Instance.Arrcount==5 && gameObject==GameObject.Find("Tool2")){
			GameObject.Find("Pointer").GetComponent<MeshRenderer>().enabled=true;
		}
		// 250 draws the held item above the scene; the two water jugs are set to 9 instead just
		// after.
		gameObject.GetComponent<MeshRenderer>().sortingOrder=250;
		if(gameObject == GameObject.Find("WaterJug (1)") || gameObject == GameObject.Find("WaterJug (2)"))
		{
			gameObject.GetComponent<MeshRenderer>().sortingOrder=9;
		}
		if(gameObject==GameObject.Find("shapeInHand")){
			GameObject.Find("PointerBake").GetComponent<MeshRenderer>().enabled=true;
		}
		
		// Pauses any tween on this item so it does not pull against the drag; OnMouseUp resumes
		// it.
		iTween.Pause(gameObject);
		
	}
	void Update(){
		
	}
	void OnMouseDrag () {	

		curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
					
		transform.position = curPosition;
		
		Debug.Log("inside draggg");
		
		
		if( gameObject == GameObject.Find("WaterJug (1)")) 
		{
			// Clamping y between 0.89 and 0.89 pins the jug to that height, so it slides only
			// horizontally between x 11.5 and 15.5.
			curPosition.x = Mathf.Clamp(curPosition.x,11.5f,15.5f);
			curPosition.y = Mathf.Clamp(curPosition.y,0.89f,0.89f);
			transform.position = curPosition;
			// Called on every drag frame with step 0.01: from zero, value passes 1.6 after about
			// 161 frames and passes 2.5, ending the stage, after about 251.
			startMixing(GameObject.Find("FlavorPowder"),0.01f);
		}
		
		if( gameObject == GameObject.Find("WaterJug (2)")) 
		{
			curPosition.x = Mathf.Clamp(curPosition.x,11.5f,15.5f);
			curPosition.y = Mathf.Clamp(curPosition.y,0.89f,0.89f);
			transform.position = curPosition;
			startMixingFinalFlavour(GameObject.Find("finalFlavour"),0.01f);
		}
		
		// The dough only advances while the Tool's box overlaps Dough1's box; dragging elsewhere
		// leaves it unchanged.
		if(gameObject == GameObject.Find("Tool")){
		if( GameObject.Find("Tool").GetComponent<BoxCollider>().bounds.Intersects(GameObject.Find("Dough1").GetComponent<BoxCollider>().bounds)){
		this.doughMaking(GameObject.Find("Dough1"),0.01f);
		Debug.Log("inside 5");
		}
		}
		else{
			// For the jugs this writes the already clamped curPosition again, since the clamps
			// changed curPosition in place.
			transform.position = curPosition;		
			Debug.Log("inside 6");
		}
		
		if (ActionMoveEvent != null)
		{
			ActionMoveEvent();
		}
		
		
	}
	
	
	
	
	
	
	void OnMouseUp(){
		
		// Snaps back wherever the item was dropped.
		transform.position = initialPos;
	
		iTween.Resume(gameObject);
		
		if (ActionUpEvent != null)
		{
			ActionUpEvent();
		}
		
		if(GameManager.Instance.Arrcount==5 && gameObject==GameObject.Find("Tool2")){
			GameObject.Find("Pointer").GetComponent<MeshRenderer>().enabled=false;
		}
		
		gameObject.GetComponent<MeshRenderer>().sortingOrder=initialSortingOrder;
		
		// At Arrcount 2, Item411 gets a fixed local position and sorting order 2 on release,
		// replacing the order restored just above.
		if(GameManager.Instance.Arrcount==2 && gameObject==GameObject.Find("Item411")){
			GameObject.Find("Item411").transform.localPosition=new Vector3(-0.65f,0.9962176f,0f);
			GameObject.Find("Item411").GetComponent<MeshRenderer>().sortingOrder=2;
		}
		
		if(gameObject==GameObject.Find("shapeInHand")){
			GameObject.Find("PointerBake").GetComponent<MeshRenderer>().enabled=false;
		}
		
	}
	
	/// <summary>
	/// Fades obj in with value as alpha. Between 0.5 and 1.1 it hides bowlItem0 to bowlItem5 and
	/// shows cooking (6); above 1.6 it shows cooking (7). Past 1.7 it slides Item33 (1) once and
	/// sends updatet to Scene1.
	/// </summary>
	void startMixingFunc2(GameObject obj,float inc){
		if(value<=1.7f){
			value+=inc;
			
			obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,value);	
			if(value<1.1f && value>0.5f){
				for(int i=0;i<=5;i++){
					GameObject.Find("bowlItem"+i).GetComponent<MeshRenderer>().enabled=false;		
				}
				obj.GetComponent<tk2dSprite>().SetSprite("cooking (6)");
			}
			if(value<2.5f && value>1.6f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,value);	
				obj.GetComponent<tk2dSprite>().SetSprite("cooking (7)");
			}
		}
		else{
			if(!isTool)
			{
				Debug.Log("inside spoon");
				isTool=true;
				iTween.MoveTo(GameObject.Find("Item33 (1)"),iTween.Hash("x",-4.98f,"islocal",true));
				GameObject.Find("Scene1").SendMessage("updatet");
			}
		}
		
		
	}
	/// <summary>
	/// Same pattern as startMixingFunc2, with cooking (7) in the middle band and no late band;
	/// completion slides Item71 and is guarded by isBlenderDone.
	/// </summary>
	void startMixingFunc11(GameObject obj,float inc){
		if(value<=1.7f){
			value+=inc;
			
			obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,value);	
			if(value<1.1f && value>0.5f){
				for(int i=0;i<=5;i++){
					GameObject.Find("bowlItem"+i).GetComponent<MeshRenderer>().enabled=false;		
				}
				obj.GetComponent<tk2dSprite>().SetSprite("cooking (7)");
			}
			if(value<2.5f && value>1.6f){
			}
		}
		else{
			if(!isBlenderDone)
			{
				Debug.Log("inside spoon");
				isBlenderDone=true;
				iTween.MoveTo(GameObject.Find("Item71"),iTween.Hash("x",-3.55f,"islocal",true));
				GameObject.Find("Scene1").SendMessage("updatet");
			}
		}
		
		
	}
	
	/// <summary>
	/// Leaves alpha alone and runs to 2.5, hiding bowlItem8 and bowlItem9 in the middle band.
	/// </summary>
	void startMixingFunc3(GameObject obj,float inc){
		if(value<=2.5f){
			value+=inc;
			if(value<1.1f && value>0.5f){
				GameObject.Find("bowlItem9").GetComponent<MeshRenderer>().enabled=false;		
				GameObject.Find("bowlItem8").GetComponent<MeshRenderer>().enabled=false;		
				
				obj.GetComponent<tk2dSprite>().SetSprite("cooking (9)");
			}
			if(value<2.5f && value>1.6f){
				obj.GetComponent<tk2dSprite>().SetSprite("cooking (10)");
			}
			
		}

		else{
			
			if(!isTool)
		{
			Debug.Log("inside spoon");
			isTool=true;
			iTween.MoveTo(GameObject.Find("Item33 (2)"),iTween.Hash("x",-4.98f,"islocal",true));
			GameObject.Find("onBtn").GetComponent<tk2dButton>().enabled=false;
			GameObject.Find("toolsBG").SetActive(false);
			GameObject.Find("ButtonsText").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
			GameObject.Find("ButtonsText").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=true;
		}
		// These two lines sit outside the isTool guard, so they run on every call after the limit.
		GameObject.Find("next").GetComponent<tk2dButton>().enabled=true;
		GameObject.Find("next").GetComponent<MeshRenderer>().enabled=true;
		}
		
	}
	
	
	void startMixingFunc1(GameObject obj,float inc){
		
		if(value<=2.5f){
			value+=inc;
			
			obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,value);	
			// At 0.01 per frame only about nine steps fall inside this narrow band, enough to set
			// the sprite.
			if(value<1f && value>0.9f){
				obj.GetComponent<tk2dSprite>().SetSprite("cooking (1)");
			}
		}
		else{
			if(!isTool)
			{
				isTool=true;
				iTween.MoveTo(GameObject.Find("Item33"),iTween.Hash("x",-4.98f,"islocal",true));
				GameObject.Find("Scene1").SendMessage("updatet");
			}
		}
		
		
	}
	
	/// <summary>
	/// Uses fixed alpha steps of 0.4, 0.7 and 1 in three bands rather than following value.
	/// </summary>
	void startMixingFunc4(GameObject obj,float inc){
		if(value<=2f){
			value+=inc;
			
			if(value<1f && value>0.2f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.4f);	
				obj.GetComponent<tk2dSprite>().SetSprite("cook2_03");
			}
			if(value<1.5f && value>1f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.7f);	
			}
			if(value<1.9f && value>1.5f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,1f);	
				
			}
		}
		else{
			if(!isMashroomtool)
			{
				isMashroomtool=true;
				GameObject.Find("burnerOn").GetComponent<MeshRenderer>().enabled=false;
				
				// Starts a chain: the bowl moves to x 7.58 over two seconds, then
				// changeTexturenComeBack hides bowlItem3 and moves it back, then enableBurner
				// relights the burner and sends updateNext.
				iTween.MoveTo(GameObject.Find("bowl"),iTween.Hash("x",7.58f,"islocal",true,"time",2.0f, "easeType", "linear","onComplete","changeTexturenComeBack","oncompletetarget",gameObject));
				GameObject.Find("Item16").GetComponent<MeshRenderer>().enabled=false;
			}
			
		}

	}
	void changeTexturenComeBack(){
		GameObject.Find("bowlItem3").GetComponent<MeshRenderer>().enabled=false;
		iTween.MoveTo(GameObject.Find("bowl"),iTween.Hash("x",1.376944f,"islocal",true,"time",2.0f, "easeType", "linear","onComplete","enableBurner","oncompletetarget",gameObject));
		
	}
	/// <summary>
	/// Last link of the chain; its tweens slide Bg2 (2), Item7 and Item8 with no further callback.
	/// </summary>
	void enableBurner(){
		GameObject.Find("burnerOn").GetComponent<MeshRenderer>().enabled=true;
		iTween.MoveTo(GameObject.Find("Bg2 (2)"),iTween.Hash("x",4.650667f,"islocal",true,"time",2.0f, "easeType", "linear","onComplete",string.Empty,"oncompletetarget",gameObject));
		iTween.MoveTo(GameObject.Find("Item7"),iTween.Hash("x",-1.097042f,"islocal",true,"time",2.0f, "easeType", "linear","onComplete",string.Empty,"oncompletetarget",gameObject));
		iTween.MoveTo(GameObject.Find("Item8"),iTween.Hash("x",2.566892f,"islocal",true,"time",2.0f, "easeType", "linear","onComplete",string.Empty,"oncompletetarget",gameObject));
		GameObject.Find("Scene1").SendMessage("updateNext");
	}
	
	/// <summary>
	/// Like startMixingFunc4, but it also shows obj itself and makes bowlItem7 transparent in the
	/// first band.
	/// </summary>
	void startMixingFunc5(GameObject obj,float inc){
		if(value<=2f){
			value+=inc;
			
			if(value<1f && value>0.2f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.4f);	
				obj.GetComponent<tk2dSprite>().SetSprite("cook3_03");
				obj.GetComponent<MeshRenderer>().enabled=true;
				GameObject.Find("bowlItem7").GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0);
			}
			if(value<1.5f && value>1f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.7f);	
			}
			if(value<1.9f && value>1.5f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,1f);	
			}
		}
		else{
			
				if(!isWhisker)
			{
				isWhisker=true;
				GameObject.Find("Item91").GetComponent<MeshRenderer>().enabled=false;
				iTween.MoveTo(GameObject.Find("Item10"),iTween.Hash("x",-1.158278f,"islocal",true,"time",2.0f, "easeType", "linear","onComplete",string.Empty,"oncompletetarget",gameObject));
				iTween.MoveTo(GameObject.Find("Item11"),iTween.Hash("x",0.09723854f,"islocal",true,"time",2.0f, "easeType", "linear","onComplete",string.Empty,"oncompletetarget",gameObject));
				// The 0.1 second tween on Bg2 (2) calls enableNextTools when it ends.
				iTween.MoveTo(GameObject.Find("Bg2 (2)"),iTween.Hash("x",-4.650667f,"islocal",true,"time",0.1f, "easeType", "linear","onComplete","enableNextTools","oncompletetarget",gameObject));
			
				
			}
			
		}

	}
	
	/// <summary>
	/// On completion it swaps the ButtonsText children, hides Item133 and Item12bg, shows next and
	/// raises bowlItem7's order to 100.
	/// </summary>
	void startMixingFunc6(GameObject obj,float inc){
		if(value<=2f){
			value+=inc;
			
			if(value<1f && value>0.2f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.4f);	
				obj.GetComponent<tk2dSprite>().SetSprite("cookfinal_03");
			}
			if(value<1.5f && value>1f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,0.7f);	
			}
			if(value<1.9f && value>1.5f){
				obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,1f);	
			}
		}
		else{
			if(!isBowlDone)
			{
				isBowlDone=true;
				GameObject.Find("onBtn").GetComponent<tk2dButton>().enabled=false;
				GameObject.Find("ButtonsText").transform.GetChild(1).GetComponent<MeshRenderer>().enabled=false;
				GameObject.Find("ButtonsText").transform.GetChild(0).GetComponent<MeshRenderer>().enabled=true;
				GameObject.Find("Item133").GetComponent<MeshRenderer>().enabled=false;
				GameObject.Find("Item12bg").GetComponent<MeshRenderer>().enabled=false;
				GameObject.Find("next").GetComponent<tk2dButton>().enabled=true;
				GameObject.Find("next").GetComponent<MeshRenderer>().enabled=true;
				GameObject.Find("bowlItem7").GetComponent<MeshRenderer>().sortingOrder=100;
			
			}
			
		}

	}
	void enableNextTools(){
		GameObject.Find("Scene1").SendMessage("updateNext");
	}
	
	/// <summary>
	/// Highest limit of these methods: from zero at 0.01 per frame it needs about 311 overlapping
	/// frames. Between the three bands the previous dough sprite stays.
	/// </summary>
	void doughMaking(GameObject obj,float inc){
	if(value<=3.1f){
			value+=inc;
			Debug.Log("value"+value);
			obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,value);	
			
			if(value<1.5f && value>0.9f){
				obj.GetComponent<tk2dSprite>().SetSprite("dough2_sc2_02");
			}
			else if(value<2f && value>1.7f){
				obj.GetComponent<tk2dSprite>().SetSprite("dough3_sc2_02");
			}
			else if(value<3f && value>2.7f){
				obj.GetComponent<tk2dSprite>().SetSprite("dough4_03");
			}
			}
else
			{
				// Runs on every further overlapping drag frame, so the Tool stays invisible and
				// the first Sparks child is told to play again each frame.
				GameObject.Find("Tool").GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,0);
			GameObject.Find("next").GetComponent<tk2dButton>().enabled=true;
			GameObject.Find("next").GetComponent<MeshRenderer>().enabled=true;
			GameObject.Find("Sparks").transform.GetChild(0).GetComponent<ParticleSystem>().Play();
			}

	}
	/// <summary>
	/// Called from the WaterJug (1) drag; between 1.6 and 2.5 it sets the syrup sprite and hides
	/// bowlItem0 to bowlItem3.
	/// </summary>
	void startMixing(GameObject obj,float inc){
	
		if(value<=2.5f){
			value+=inc;
			obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,value);	
			if(value<2.5f && value>1.6f){
				obj.GetComponent<tk2dSprite>().SetSprite("afteraddingsyrup2_03");
				for(int i=0;i<=3;i++){
					GameObject.Find("bowlItem"+i).GetComponent<MeshRenderer>().enabled=false;		
				}
			}
		}
		else{
		GameObject.Find("WaterJug (1)").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
			if(!isBlenderDone){
			isBlenderDone=true;
				// SendMessage reaches a mixerDone method on the object named Game; FlavourPouring
				// defines one that moves to the next item after one second. isBlenderDone limits
				// this to a single message.
				GameObject.Find("Game").SendMessage("mixerDone");}
		}

	}
	/// <summary>
	/// Called from the WaterJug (2) drag, hiding bowlItem4 on each step. Past the limit, the next
	/// button is shown and a three-second bounce to x 2.68 is requested again on each further drag
	/// frame.
	/// </summary>
	void startMixingFinalFlavour(GameObject obj,float inc){
		if(value<=2.5f){
			value+=inc;
			
			obj.GetComponent<tk2dSprite>().color=new Color(1f,1f,1f,value);	
			GameObject.Find("bowlItem4").GetComponent<MeshRenderer>().enabled=false;		
			
			
			if(value<2.5f && value>1.6f){
			}
		}
		else{
		GameObject.Find("WaterJug (2)").GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
			GameObject.Find("next").GetComponent<tk2dButton>().enabled=true;
			GameObject.Find("next").GetComponent<MeshRenderer>().enabled=true;
			iTween.MoveTo(GameObject.Find("next"),iTween.Hash("x",2.680884f,"time",3f,"islocal",true,"easeType",iTween.EaseType.easeInOutBounce,"onComplete",string.Empty,"oncompletetarget",gameObject));
		}
	}
}
