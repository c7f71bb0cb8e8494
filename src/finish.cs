/*
 * Runs the end-of-round results sequence as a coroutine chain, and draws it in OnGUI from the
 * flags that chain sets. go drops a finish banner with a bouncing motion, then shows the score,
 * counts the reputation display up to system.score, checks for a new best score and adds the
 * points. It then spawns one panel per current mission and hands over to completedGo. completedGo
 * pays experience for each completed mission, swaps in a replacement mission and handles level-ups
 * with a coin reward. At the end it may queue a one-time store hint and saves missions and system
 * state.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class finish : MonoBehaviour
{
	/// <summary>
	/// Vertical position of the banner as a fraction of 70% of the reference screen height; the
	/// score, coin, reputation and record images are all drawn relative to it.
	/// </summary>
	public float fY;
	public Texture finishTex;
	public bool showFinishTex;
	public float fSpeed;
	public bool finishing;
	public bool displayMission;
	public GameObject showMission;
	/// <summary>
	/// Each entry is a one-element Array that wraps a mission panel GameObject, at the same index
	/// as its slot in missions.currentMissions.
	/// </summary>
	public Array displayedMissions = new Array();
	public mainGUI mainGUI;
	public bool showScore;
	public GameObject tenCoin;
	public GameObject displayCoin;
	public bool showReplay;
	public Texture replayTex;
	public bool showNewRecord;
	public Texture coinTex;
	public Texture NR;
	public Texture burningBox;
	public Texture chainTex;
	public bool showNRBurning;
	public bool showNRChain;
	public bool showRep;
	public float steppedRep;
	public Texture goShopEn;
	public Texture goShopJp;
	
	/// <summary>
	/// Looks up mainGUI first because completedGo later reads mainGUI.lvPos and sets
	/// mainGUI.afterMission.
	/// </summary>
	public IEnumerator go()
	{
		mainGUI = (mainGUI) GameObject.Find("GUI").GetComponent("mainGUI");
		finishing = true;
		showFinishTex = true;
		fSpeed = 0.5f;
		// The speed grows by 1 per second, like gravity. From fY 0 with speed 0.5, fY reaches 1
		// after about 1 s at speed 1.5.
		while(fY<1)
		{
			fY += Time.deltaTime * fSpeed;
			fSpeed += 1 * Time.deltaTime;
			yield return null;
		}
		fY = 0.99f;
		// fY is set just under 1 so the next loop runs, and the reversed, halved speed makes a
		// bounce. With an arrival speed of 1.5, the banner goes back up at 0.75 and peaks near fY
		// 0.71 before falling again. Each of the three bounces is smaller.
		fSpeed *= -0.5f;
		while(fY<1)
		{
			fY += Time.deltaTime * fSpeed;
			fSpeed += 1 * Time.deltaTime;
			yield return null;
		}
		fY = 0.99f;
		fSpeed *= -0.5f;
		while(fY<1)
		{
			fY += Time.deltaTime * fSpeed;
			fSpeed += 1 * Time.deltaTime;
			yield return null;
		}
		fY = 0.99f;
		fSpeed *= -0.5f;
		while(fY<1)
		{
			fY += Time.deltaTime * fSpeed;
			fSpeed += 1 * Time.deltaTime;
			yield return null;
		}
		// fY stays at 0.99 for the rest of the sequence, so everything drawn later sits at a fixed
		// height.
		fY = 0.99f;
		yield return new WaitForSeconds(0.5f);
		showFinishTex = false;
		yield return new WaitForSeconds(1);
		showScore = true;
		yield return new WaitForSeconds(0.5f);
		showRep = true;
		while(steppedRep != system.score)
		{
			// The step is proportional to the remaining gap plus 50 per second, so the count slows
			// as it nears the target but still always lands exactly on it. A gap of 1000 starts at
			// about 750 per second.
			steppedRep = Mathf.MoveTowards(steppedRep, system.score, Time.deltaTime * (Mathf.Abs(system.score - steppedRep) * 0.7f + 50));
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
		// The best score is raised only on a strict improvement, so an equal score shows no
		// record.
		if(system.score>system.bestScore)
		{
			showNewRecord = true;
			Debug.Log("bestS" + system.bestScore);
			system.bestScore = system.score;
			Debug.Log("bestSL" + system.bestScore);
			SE.play("yeah");
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			showNewRecord = false;
		}
		displayMission = true;
		// Points are added only after the record check, and the record check compares against the
		// old best score.
		system.addPoints(system.score); 
		system.emitGUIParticle(new Vector2(70, Screen.height - 100 + 50));
		yield return new WaitForSeconds(1);
		// Reads indexes 0 to 2 of missions.currentMissions, so it expects at least three current
		// missions.
		for(int i=0; i<3; i++)
		{
			var m = (mission) missions.currentMissions[i].GetComponent(typeof(mission));
			var panel = (GameObject) Instantiate(showMission);
			panel.SendMessage("setUp", m.getInfo());
			panel.SendMessage("setY", i);
			// Appending here puts panel i at index i, which completedGo depends on when it
			// replaces entries by index.
			displayedMissions.Add(new Array(panel));
			if(m.completed)
			{
				panel.SendMessage("complete");
			}
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds(1);
		StartCoroutine(completedGo());
	}
	
	/// <summary>
	/// Sends exit to every displayed panel in order, 0.1 s apart.
	/// </summary>
	public IEnumerator allGo()
	{
		for(int i=0; i<displayedMissions.length; i++)
		{
			Array a = new Array();
			var b = displayedMissions[i]; if(!(b is Array)) b = Boo.Lang.Runtime.RuntimeServices.Coerce(b, typeof(Array)); a = (Array) b;
			
			var d = a[0]; if(!(d is GameObject)) d = Boo.Lang.Runtime.RuntimeServices.Coerce(d, typeof(GameObject)); var panel = (GameObject) d;
			
			panel.SendMessage("exit");
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Walks the panels in slot order, and each completed mission is handled in full before the
	/// next one starts. Time passes between steps so that the exit, the particle and the new panel
	/// appear one after another.
	/// </summary>
	public IEnumerator completedGo()
	{
		for(int i=0; i<displayedMissions.length; i++)
		{
			Array a = new Array();
			var b = displayedMissions[i]; if(!(b is Array)) b = Boo.Lang.Runtime.RuntimeServices.Coerce(b, typeof(Array)); a = (Array) b;
			
			var d = a[0]; if(!(d is GameObject)) d = Boo.Lang.Runtime.RuntimeServices.Coerce(d, typeof(GameObject)); var panel = (GameObject) d;
			
			showMission m = null;
			m = (showMission) panel.GetComponent("showMission");
			if(m.completed)
			{				
				yield return new WaitForSeconds(1);
				system.addExp(m.exp);
				panel.SendMessage("exit");
				panel.SendMessage("emitParticle");
				yield return new WaitForSeconds(0.5f);
				// The replacement mission goes into the same slot i, and its panel replaces entry
				// i, so the slots stay aligned.
				GameObject rep = missions.swtichMission(i);
				mission m2 = (mission) rep.GetComponent("mission");
				GameObject newM = (GameObject) Instantiate(showMission);			
				newM.SendMessage("setUp", m2.getInfo());
				newM.SendMessage("setY", i);
				displayedMissions[i] = new Array(newM);
				yield return new WaitForSeconds(1);
				
				// After addExp, exp of 1 or more means a level-up. The code waits for the
				// displayed steppedExp to fill before it bumps the level and carries over the
				// extra exp.
				if(system.exp >= 1)
				{
					while(system.steppedExp < 1)
					{
						yield return null;
					}
					SE.play("yeah");
					system.level += 1;
					system.exp -= 1;
					system.steppedExp = 0;
					GameObject dC = (GameObject) Instantiate(displayCoin);
					// The reward is round(sqrt(level) × 3 + 5) × 100. At level 4 that is round(11)
					// × 100 = 1100.
					var reward = (int)(Mathf.Round(Mathf.Pow(system.level, 0.5f) * 3 + 5) * 100);
					((showCoin) dC.GetComponent(typeof(showCoin))).point = reward;
					system.emitGUIParticle(mainGUI.lvPos);
					// One coin object spawns per 50 reward, one per frame, so 1100 gives 22 coins.
					for(int n=0; n<reward/50; n++)
					{
						Instantiate(tenCoin, transform.position, Quaternion.identity);
						yield return null;
					}
					// Waits until the coin display object has been destroyed before going to the
					// next panel.
					while(dC)
					{
						yield return null;
					}
				}
			}
		}
		mainGUI.afterMission = true;
		
		// The store hint is shown only once, because the flag is checked for a count of 0 and then
		// added.
		if(system.points >= 500 && flag.checkFlag("goShop")==0)
		{
			flag.addFlag("goShop");
			message.addMessage(new Array(system.lang("Use the money you earned in the store!", "手に入れたコインを雑貨屋で使おう！"), system.lang(goShopEn, goShopJp)));
		}		
		// Saves after all swaps and level-ups, so the replaced missions and new level are stored
		// together.
		GameObject.Find("missions").SendMessage("save");
		GameObject.Find("system").SendMessage("saveSystem");
	}
	
	public void OnGUI()
	{
		if(finishing && showFinishTex)
		{
			// Coordinates are in reference units from system.or and are scaled by
			// system.scaleRect. The 300×100 banner is centred horizontally.
			GUI.DrawTexture(system.scaleRect((int)(system.or.x * 0.5f - 150), (int)(fY * (system.or.y*0.7f) - 50), 300, 100), finishTex);
		}
		if(showScore)
		{
			GUI.DrawTexture(system.scaleRect((int)(system.or.x * 0.5f - 130), (int)(fY * (system.or.y*0.7f) - 55), 70, 70), coinTex);
			system.showNumberL(system.scaleRect((int)(system.or.x*0.5f -150 +60), (int)(fY*(system.or.y*0.7f) - 55), 200, 80), system.score);
			if(showRep)
			{
				// Shows the integer part of steppedRep, so the counter climbs while go is stepping
				// it.
				system.showReputation(system.scaleRect((int)(system.or.x * 0.5f - 110), (int)(fY * (system.or.y*0.7f) - 85), 200, 40), Mathf.FloorToInt(steppedRep));
			}
			if(showNewRecord)
			{
				GUI.DrawTexture(system.scaleRect((int)(system.or.x * 0.5f - 150), (int)(fY * (system.or.y*0.7f) + 45), 300, 50), NR);
			}
		}
	}
}
