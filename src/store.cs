/*
 * Builds and runs the item shop: Start instantiates the prefabs in products as children of this
 * object, ordered by ascending price, and each loads its saved state. OnGUI draws a scrollable
 * list of item buttons and, once one is clicked, a detail panel that slides in with a buy or
 * toggle button. Scrolling is split between y, the drawn offset in rows, and preY, the target that
 * buttons, wheel and drag set; Update eases y toward preY and clamps both.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using UnityEngine;


[System.Serializable]
public class store : MonoBehaviour {
	public  Texture paperTexEn;
	public  Texture paperTexJp;
	public  GameObject[] products;
	public Array productObject = new Array();
	public bool showStore;
	public  Texture productTex;
	public  Texture productTexB;
	public float y;
	public float preY;
	[System.NonSerialized ]
	static public bool heatVisualize;
	public product productToShow;
	public  Texture coinTex;
	public  Texture oneCoinTex;
	public  Texture detailPaper;
	public float dx;
	public  Texture buyTex;
	public bool buyLock;
	public bool moving;
	public  Texture upButtonTex;
	public  Texture downButtonTex;
	public Rect buttonsRect;
	public bool buttonsFocused;
	public Vector2 mp;
	public float lastY;
	
	public virtual  void  Start (){
		Application.DontDestroyOnLoad(gameObject);
		Array holder = new Array();
		Array rankMemo = new Array();
		int preCost = 100000;
		int worst = 0;
		int rounds = 0;
		// Each round picks the lowest price strictly above worst and appends every index with that
		// price, ties in index order; prices 200, 50, 200 give [1] after round one and [1, 0, 2]
		// after round two. A price of 0 or less, or of 100000 or more, is never picked and null
		// entries never count, and in those cases the loop runs all 80 rounds and leaves those
		// items out.
		while(holder.length != products.Length && rounds < 80){
			rounds++;
			for(int i = 0;i < products.Length;i++){
				if(!products[i]) continue;
				int price = ((product)products[i].GetComponent(typeof(product))).price;
				if(price > worst){
					if(price==preCost){
						rankMemo.Add(i);
						continue;
					}
					else if(price < preCost) {
						preCost = price;
						rankMemo.Clear();
						rankMemo.Add(i);
					}
				}
			}
			worst = preCost;
			preCost = 100000;//productの価格の数の上限くらい
			for(int i = 0;i < rankMemo.length;i++) {
				int a = RuntimeServices.UnboxInt32(rankMemo[i]);
				holder.Add(a);
			}
			rankMemo.Clear();
		}
		//これでholderには価格の安い順にproductsの番号が並ぶ
		Debug.Log(holder);
		for(int i = 0;i < holder.length;i++) {
			int a = RuntimeServices.UnboxInt32(holder[i]);
			makeProduct(a);
		}
	}
	
	public virtual  void  makeProduct (int i){
		GameObject o = (GameObject)Instantiate(products[i]);
		// Parenting under the store lets BroadcastMessage on this object, such as unbuy here or
		// setDescription from startGUI, reach the product.
		o.transform.parent = transform;
		productObject.Add(o);
		((product)o.GetComponent(typeof(product))).load();
	}
	
	public virtual  void  deactivateAll (){
		BroadcastMessage("unbuy");
	}
	
	public virtual  void  OnGUI (){
		if(!showStore) return;
		// dx stays 0 until showDetail runs; the inner group is offset by -500 + dx, so the panel
		// slides from fully clipped into place as dx climbs to 500.
		if(dx > 0){
			GUI.BeginGroup(system.scaleRect(350,((int)(system.or.y*0.2f)),400,200));
			GUI.BeginGroup(system.scaleRect(((int)(-500+dx)),0,400,200));
			GUI.DrawTexture(system.scaleRect(0,0,400,200),detailPaper);
			GUI.DrawTexture(system.scaleRect(20,20,80,80),productToShow.icon);
			
			system.text(system.scaleRect(110,15,250,30),productToShow.title);
			system.text(system.scaleRect(110,45,250,30),productToShow.description);
			if(system.points >= productToShow.price || productToShow.bought){
				buyButton(new  Rect(200,140,10,10));
			}			
			GUI.EndGroup();
			GUI.EndGroup();
		}
		
		GUI.BeginGroup(system.scaleRect(20,20,350,490));
		if(system.language == "English")GUI.DrawTexture(system.scaleRect(0,0,350,490),paperTexEn);
		else if(system.language == "Japanese")GUI.DrawTexture(system.scaleRect(0,0,350,490),paperTexJp);
		GUI.BeginGroup(system.scaleRect(40,80,270,320));
		Vector2 pos = GUIUtility.GUIToScreenPoint(new Vector2(0,0));
		
		Vector2 fin = GUIUtility.GUIToScreenPoint(new Vector2(270*system.scale,320*system.scale));
		buttonsRect = new Rect(pos.x,pos.y,fin.x-pos.x,fin.y-pos.y);
		// Only rows near the view are drawn, from ceil(y)-1 up to ceil(y)+4; each row is 80 high
		// and shifted by -80*y, so y = 2.3 draws rows 2 to 7 with row 3 at 56.
		for(int i = Mathf.Clamp(Mathf.CeilToInt(y)-1,0,productObject.length-1);i<(Mathf.Ceil(y)+5) && i<productObject.length;i++){
			productButton((GameObject)productObject[i],system.scaleRect(0,(int)(i*80-80*y),270,80));
		}
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.DrawTexture(system.scaleRect(10,((int)(system.or.y-80)),80,80),coinTex);
		system.showNumber(system.scaleRect(0,((int)(system.or.y-70)),100,40),(int)Mathf.Round(system.steppedPoints));
		// Four 80-high rows fill the 320-high list, so the last valid top row is length-4.
		if(preY < productObject.length-4){
			if(system.iconButton(system.scaleRect(200,440,40,40),downButtonTex)){
				preY += 1;
				if(preY >productObject.length-4) 
		   			preY = productObject.length-4;
			}
		}
		if(preY > 0){
			if(system.iconButton(system.scaleRect(260,440,40,40),upButtonTex)){
				preY -= 1;
				if(preY < 0) preY = 0;		
			}			
		}
		
	}	
	public virtual  void  Update (){
		mp = Input.mousePosition;
		mp.y = Screen.height - mp.y;
		if(!showStore) return;
		if(Input.GetAxis("Mouse ScrollWheel") != 0) preY += Input.GetAxis("Mouse ScrollWheel")*-2;
		if(Input.GetButton("Fire1")){
			if(system.scaleRect(20,20,350,490).Contains(mp)){
				if(!moving){
					lastY = mp.y;
					moving = true;
				}
				else {
					// Pointer movement in pixels becomes rows by dividing by the scaled row
					// height; dragging up 160 pixels at scale 1 advances y by 2.
					y += (lastY-mp.y)/(80*system.scale);
					lastY = mp.y;
				}
				// Matching preY to y keeps the easing below from pulling against the drag.
				preY = y;
			}
		}
		else moving=false;
		float max = productObject.length-4;
		if(max < 0) max = 0;
		if(preY != y) y = Mathf.MoveTowards(y,preY,Time.deltaTime*4);
		y = Mathf.Clamp(y,0,max);
		preY = Mathf.Clamp(preY,0,max);
		
		if(buttonsRect.Contains(mp)) buttonsFocused = true;
	}
	
	public virtual  void  buyUnlock (){
		CancelInvoke("buyUnlock");
		buyLock = false;
	}
	
	public virtual  void  buyButton (Rect rec){
		GUI.BeginGroup(system.scaleRect(((int)rec.x),((int)rec.y),150,50));
		if((system.iconButton(system.scaleRect(0,0,150,50),buyTex) && !buyLock)){
			buyLock = true;
			Invoke("buyUnlock",0.2f);
			// SendMessage reaches both product and the item's feature component, so the saved
			// state and the static flag change together.
			if(!productToShow.bought)buy();
			else if(productToShow.on) productToShow.gameObject.SendMessage("deactivate");
			else if(!productToShow.on) productToShow.gameObject.SendMessage("activate");
		}
		if(!productToShow.bought) {
			GUI.DrawTexture(system.scaleRect(65,12,25,25),oneCoinTex);
			system.text(system.scaleRect(15,5,150,40),"Buy");	
			system.text(system.scaleRect(90,5,150,40),(string.Empty+productToShow.price));
		}
		else if(productToShow.on) system.text(system.scaleRect(15,5,150,40),"Deactivate");
		else if(!productToShow.on) system.text(system.scaleRect(15,5,150,40),"Activate");	
		GUI.EndGroup();
	}
	
		public virtual  void  buy (){
		Debug.Log(system.points + "--" + productToShow.price);
		// Relies on OnGUI showing the buy button only when points cover the price, since the cost
		// is deducted here without a check.
		system.addPoints(-productToShow.price);
		Debug.Log(system.points);
		productToShow.bought = true;
		productToShow.gameObject.SendMessage("activate");
	}
	
	public virtual  void  displayStore (){
		// preY is not reset, so after reopening, Update eases the list from the top back to the
		// previous target.
		showStore = !showStore;
		dx = 0;
		y = 0;
	}
	
	public virtual IEnumerator showDetail(){
		while(dx < 500){
			dx += Time.deltaTime*500;
			yield return null;
		}
	}
	
	public virtual  void  productButton(GameObject o,Rect rec){
		GUI.BeginGroup(rec);
		product pr = (product)o.GetComponent(typeof(product));
		if(!pr.bought){
			// The button is enabled only while the pointer is inside the list and y has reached
			// preY.
			if(system.iconButton(system.scaleRect(0,0,270,80),productTex,(buttonsRect.Contains(mp) && preY == y))){
				productToShow = pr;
				// Clicking a row in the top or bottom fifth of the list also nudges preY one row
				// in that direction.
				StartCoroutine(showDetail());
				
				//その項目の領域に応じて、byによる位置取りを調整
				if(mp.y < buttonsRect.y+buttonsRect.height*0.2f) preY-=1;
				else if(mp.y > buttonsRect.y+buttonsRect.height*0.8f) preY+=1;
			}
		}
		else {	
			if(system.iconButton(system.scaleRect(0,0,270,80),productTexB,(buttonsRect.Contains(mp) && preY == y))){
				productToShow = pr;
				StartCoroutine(showDetail());
			}
		}
		system.text(system.scaleRect(50,25,190,30),pr.title);
		
		GUI.DrawTexture(system.scaleRect(180,30,20,20),oneCoinTex);
		system.text(system.scaleRect(200,25,80,30),string.Empty+pr.price);
		
		GUI.EndGroup();
	}
}
