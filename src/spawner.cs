/*
 * Runs one round of a block-burning game. It lays out an opening pile, then keeps spawning a piece
 * held at the top of the screen, which the player moves with keyboard or mouse and drops into the
 * burnables container when the active checker reports okay. Self-rescheduling loops (checkFireNum,
 * checkOxygen, changeLight) scan the burnables children and publish fire count, oxygen and light
 * strength through static fields on system, and send events to the missions object. getBurnable
 * picks each piece by mixing a per-phase shuffle of regular blocks with weighted special pieces,
 * and the phase rises with drops. Start must run before startGame, and finish stops the loops once
 * Update's system.burning countdown reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class spawner : MonoBehaviour
{
    /// <summary>
    /// Keyboard input for the current frame, taken from the raw Horizontal and Vertical axes and
    /// reset to zero at the end of each Update. Only x moves the checker.
    /// </summary>
    public Vector2 axis;
    /// <summary>
    /// The piece currently held above the pile, or null between a drop and the next spawn. Update,
    /// OnGUI, drop, spawn and finish all test it before use.
    /// </summary>
    public GameObject droppable;
    public GameObject whiteWood;
    public GameObject redWood;
    public GameObject greenWood;
    public GameObject blueWood;
    public GameObject blackWood;
    public GameObject yellowWood;
    public GameObject purpleWood;
    public GameObject iceWood;
    public GameObject concrete;
    public GameObject cyanWood;
    public GameObject oxygenBox;
    public GameObject dynamite;
    public GameObject goldBox;
    public GameObject redTri;
    public GameObject greenTri;
    public GameObject blueTri;
    public GameObject cyanTri;
    public GameObject purpleTri;
    public GameObject yellowTri;
    public GameObject blackTri;
    public GameObject gasRed;
    public GameObject gasGreen;
    public GameObject gasBlue;
    public GameObject iceRed;
    public GameObject iceGreen;
    public GameObject iceBlue;
    public GameObject dynamiteRed;
    public GameObject dynamiteGreen;
    public GameObject dynamiteBlue;
    public bool spawning;
    public bool lateSpawn;
    public GameObject fireParticle;
    /// <summary>
    /// Seconds spent with no held piece. After 3 seconds Update calls callSpawn and resets it to
    /// zero.
    /// </summary>
    public float absence;
    public Texture o2Back;
    public Texture o2For;
    public int width;
    /// <summary>
    /// Drop count at which the next phase starts. Update raises it by 10 each time the phase
    /// advances.
    /// </summary>
    public int nextScore;
    public int phase;
    /// <summary>
    /// Spawn table for the current phase. Each entry is a two-element Array holding a prefab and a
    /// float pick count. phaseChange rebuilds it with every count at zero.
    /// </summary>
    public Array choices = new Array();
    public Transform burnables;
    /// <summary>
    /// Number of extra deaths caught inside the current chain window in death(). It does not count
    /// the death that opened the window.
    /// </summary>
    public int chainNum;
    /// <summary>
    /// True while a death() coroutine is timing a chain window. Later deaths only increment
    /// chainNum and return.
    /// </summary>
    public bool chaining;
    public float slow;
    /// <summary>
    /// Pieces dropped this round. Drives phase advances, and while it is zero getBurnable returns
    /// starter.
    /// </summary>
    public int dropped;
    public float fireLightStrength;
    public Light fireLight;
    public Transform checkerTrans;
    /// <summary>
    /// Placement checker for the held piece. spawn points it at checkerBox or checkerTri according
    /// to shape, and its okay flag decides whether a drop is allowed.
    /// </summary>
    public checker checker;
    public checker checkerBox;
    public checker checkerTri;
    public string currentShape;
    public GameObject checkerCross;
    public GameObject starter;
    public GameObject missionParent;
    public mainGUI mainGUI;
    public GameObject showMission;
    /// <summary>
    /// One-element Arrays, each holding a mission panel. Start fills it and allGo walks it.
    /// </summary>
    public Array displayedMissions = new Array();
    /// <summary>
    /// True after mouse movement, so Update makes the checker follow the cursor. Any keyboard input
    /// sets it false.
    /// </summary>
    public bool mouseMode;
    /// <summary>
    /// Whether input currently counts for dropping and whether OnGUI draws the cursor box. In mouse
    /// mode it depends on the cursor's horizontal position.
    /// </summary>
    public bool focused;
    public ParticleEmitter extSmoke;
    public GameObject coin;
    public GameObject positioner;
    /// <summary>
    /// Burned-box total needed for the next bonus. It starts at 10 and grows by 20, so bonuses come
    /// at 10, 30, 50 and so on.
    /// </summary>
    public int nextTen = 10;
    public Texture chainTex;
    public Texture exTex;
    public Texture fasterTex;
    public Texture burnedBoxIcon;
    public Texture coinTex;
    public Texture coinPlusTex;
    /// <summary>
    /// While true, Update does not count down system.burning. It also keeps finish from being
    /// started a second time.
    /// </summary>
    public bool finishLock;
    public Texture flashOverTex;
    /// <summary>
    /// Recent ignitions. lit() adds 1 per ignition and Update takes away 1 per second, never going
    /// below 0.
    /// </summary>
    public float litPerSecond;
    /// <summary>
    /// Frames left in which an earlier drop press still counts. A press sets it to 30.
    /// </summary>
    public int dropLag;
    /// <summary>
    /// Guard that lets only one callSpawn delay run at a time.
    /// </summary>
    public bool callingSpawn;
    public float specialProb;
    /// <summary>
    /// List of two-element Arrays, each holding a name and a float weight. addWait, removeWait and
    /// getWait use it to decide how often each special piece appears.
    /// </summary>
    public Array waits = new Array();

    /// <summary>
    /// Unity runs this coroutine when the object starts. It resets the shared round state, builds
    /// the phase table and starts the timed loops, then lays out the opening pile and staggers in
    /// the mission panels.
    /// </summary>
    public virtual IEnumerator Start()
    {
        gameObject.name = "spawner";
        checkerCross.renderer.enabled = false;
        if (getDropWhite.on)
        {
            system.dropWhiteNum = 1;
        }
        else
        {
            system.dropWhiteNum = 0;
        }
        system.burnedNum = 0;
        system.incinerating = false;
        system.speedCoefficient = 1.5f;
        if (positioner)
        {
            positioner.renderer.enabled = false;
        }
        system.oxygen = 100;
        system.steppedOxygen = 100;
        // Fills choices before any piece is chosen. At phase 0 it sets speedCoefficient to 1.5 and
        // shows no "faster" notice.
        phaseChange();
        system.score = 0;
        // changeLight, checkFireNum and checkOxygen each schedule themselves again with Invoke.
        // One call here starts a loop that runs until CancelInvoke stops it in finish (or, for
        // checkOxygen, also in extinguish).
        changeLight();
        missionParent = GameObject.Find("missions");
        mainGUI = (mainGUI)GameObject.Find("GUI").GetComponent("mainGUI");
        mainGUI.beforeStart = true;
        mainGUI.finished = false;
        displayedMissions.Clear();
        // Missions are reset and given their descriptions before currentMissions is read further
        // down.
        missionParent.SendMessage("reset");
        missionParent.BroadcastMessage("setDesc");
        checkFireNum();
        checkOxygen();
        // Places five random blocks along a diagonal. Block i goes to x = -3 + 1.6i plus a random
        // amount up to 1, and y = -4 + 1.6i. For example, block 2 lands with x between 0.2 and 1.2
        // and y = -0.8.
        for (int i = 0; i < 5; i++)
        {
            GameObject block = (GameObject)Instantiate(randomChoice(), new Vector3(-3 + i * 1.6f + UnityEngine.Random.value, -4 + i * 1.6f, 0f), Quaternion.identity);
            block.transform.parent = burnables;
            // Freezing Z position and X/Y rotation keeps each block moving and turning only in the
            // screen plane.
            block.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            block.SendMessage("release");
        }
        // Reads exactly the first three entries of missions.currentMissions, so that list must
        // hold at least three.
        for (int i = 0; i < 3; i++)
        {
            mission m = (mission)missions.currentMissions[i].GetComponent(typeof(mission));
            GameObject panel = (GameObject)Instantiate(showMission);
            panel.SendMessage("setUp", m.getInfo());
            panel.SendMessage("setY", i);
            // Each panel is wrapped in a one-element Array, the form allGo unpacks.
            displayedMissions.Add(new Array(new object[] { panel }));
            // Panels appear 0.1 seconds apart.
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Stops spawning and timers, then puts out burning blocks one by one at 0.1 s intervals.
    /// extinguishedNum counts them for the missions.
    /// </summary>
    public virtual IEnumerator extinguish()
    {
        extSmoke.emit = true;
        if (droppable)
        {
            Destroy(droppable);
        }
        // Cancelling the drop and spawn timers keeps a new piece from appearing while fires are
        // put out. checkFireNum is not cancelled, so fireNum keeps updating.
        CancelInvoke("drop");
        CancelInvoke("checkOxygen");
        CancelInvoke("spawn");
        CancelInvoke("callSpawn");
        yield return new WaitForSeconds(1.5f);
        int extinguishedNum = 0;
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(burnables);
        while (enumerator.MoveNext())
        {
            object item = enumerator.Current;
            // Each child is converted to Transform if the enumerator yields some other type. The
            // same pattern repeats in the loops below.
            if (item is Transform){}
            else
            {
            	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Transform));
            }
            Transform child = (Transform)item;
            burnable b = (burnable)child.gameObject.GetComponent("burnable");
            UnityRuntimeServices.Update(enumerator, child);
            if (b.burning)
            {
                b.extinguish();
                extinguishedNum++;
                // Pausing after each block spreads the puffs 0.1 seconds apart. Blocks that catch
                // fire during these pauses may be missed by this pass.
                yield return new WaitForSeconds(0.1f);
            }
        }
        missionParent.BroadcastMessage("extinguish", extinguishedNum, SendMessageOptions.DontRequireReceiver);
        // Second pass puts out any block still burning after the counted pass. It does not wait or
        // count, so these blocks are left out of the number sent to missions.
        System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(burnables);
        while (enumerator2.MoveNext())
        {
            object item = enumerator2.Current;
            if (item is Transform){}
            else
            {
            	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Transform));
            }
            Transform child = (Transform)item;
            if (((burnable)child.gameObject.GetComponent(typeof(burnable))).burning)
            {
                ((burnable)child.gameObject.GetComponent(typeof(burnable))).extinguish();
                UnityRuntimeServices.Update(enumerator2, child);
            }
        }
        yield return new WaitForSeconds(1f);
        extSmoke.emit = false;
    }

    /// <summary>
    /// Starts play after the pre-start screen. It schedules the first spawn 0.5 seconds later,
    /// switches on incineration and music, and sends the mission panels away.
    /// </summary>
    public virtual IEnumerator startGame()
    {
        mainGUI.startGame();
        // Holding finishLock for the first second keeps Update from counting down system.burning
        // while the panels leave and the keepBurning message appears.
        finishLock = true;
        Invoke("spawn", 0.5f);
        system.incinerating = true;
        BGM.play("burn");
        StartCoroutine_Auto(allGo());
        yield return new WaitForSeconds(1f);
        GameObject ss = (GameObject)Instantiate(system.showScore, Vector3.zero, Quaternion.identity);
        ss.SendMessage("setScore", "keepBurning");
        finishLock = false;
    }

    /// <summary>
    /// Sends "exit" to each stored panel, 0.1 seconds apart, the same stagger used when Start
    /// created them.
    /// </summary>
    public virtual IEnumerator allGo()
    {
        for (int i = 0; i < displayedMissions.length; i++)
        {
            Array entry = new Array();
            object item = displayedMissions[i];
            if (item is Array){}
            else
            {
            	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Array));
            }
            entry = (Array)item;
            object first = entry[0];
            if (first is GameObject){}
            else
            {
            	first = Boo.Lang.Runtime.RuntimeServices.Coerce(first, typeof(GameObject));
            }
            GameObject panel = (GameObject)first;
            panel.SendMessage("exit");
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    /// <summary>
    /// Draws a 70-pixel cursor box, scaled by system.scale, centred on the held piece. It only
    /// draws while focused and a piece exists.
    /// </summary>
    public virtual void OnGUI()
    {
        if (focused && droppable)
        {
            GUI.skin = system.skin;
            Vector2 p = default(Vector2);
            p = (Vector2)Camera.main.WorldToScreenPoint(droppable.transform.position);
            // WorldToScreenPoint measures y from the bottom of the screen, while GUI rectangles
            // measure it from the top, so y is flipped.
            p.y = (float)Screen.height - p.y;
            GUI.Box(new Rect(p.x - 35 * system.scale, p.y - 35 * system.scale, 70 * system.scale, 70 * system.scale), string.Empty, GUI.skin.FindStyle("cursor"));
        }
    }

    /// <summary>
    /// Each frame this reads input, moves and drops the held piece, spawns after a long absence,
    /// advances the phase and counts down system.burning, which ends the round.
    /// </summary>
    public virtual void Update()
    {
        // The E key raises system.exp by 0.1 per press. It sits before the early return, so it
        // works in every state.
        if (Input.GetKeyDown(KeyCode.E))
        {
            system.exp += 0.1f;
        }
        // Nothing below runs once the countdown has ended, while time is stopped, or before the
        // game has started.
        if (system.burning <= 0 || Time.timeScale == 0 || mainGUI.beforeStart)
        {
            return;
        }
        // Any nonzero keyboard axis, Space or Return switches to keyboard mode and sets focus.
        // axis keeps the raw value, for example -1 or 1 from keys.
        if (Input.GetAxisRaw("Horizontal") != 0)
        {
            axis.x = Input.GetAxisRaw("Horizontal");
            mouseMode = false;
            focused = true;
        }
        if (Input.GetAxisRaw("Vertical") != 0)
        {
            axis.y = Input.GetAxisRaw("Vertical");
            mouseMode = false;
            focused = true;
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
        {
            mouseMode = false;
            focused = true;
        }
        if (droppable)
        {

            // With waitFor on, this adds up the time a piece has been held. Each time the total
            // reaches dropWaitMax, the total is sent to missions and restarts from zero. drop()
            // also clears it.
            if (waitFor.waitForOn)
            {
                waitFor.dropWait += Time.deltaTime;
                if (!(waitFor.dropWait < waitFor.dropWaitMax))
                {
                    missionParent.BroadcastMessage("wait", waitFor.dropWait);
                    waitFor.dropWait = 0;
                }
            }

            // The keyboard moves the checker 10 world units per second at full axis. For example,
            // axis 1 at 60 fps moves it about 0.167 units per frame.
            float varx = checkerTrans.position.x + axis.x * Time.deltaTime * 10;
            Vector3 vec = checkerTrans.position;
            vec.x = varx;
            checkerTrans.position = vec;

            //Mouse control of the burnable
            if (Input.GetAxisRaw("Mouse X") != 0)
            {
                mouseMode = true;
            }
            if (mouseMode)
            {
                float mouseX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                Vector3 mouseVec = checkerTrans.position;
                mouseVec.x = mouseX;
                checkerTrans.position = mouseVec;
                // Focus holds only while the cursor is within the middle 80% of system.or.x times
                // system.scale. Outside that band, presses do not drop and the cursor box is
                // hidden.
                if (Input.mousePosition.x > system.or.x * 0.1f * system.scale && Input.mousePosition.x < system.or.x * 0.9f * system.scale)
                {
                    focused = true;
                }
                else
                {
                    focused = false;
                }
            }

            // The clamp comes after both kinds of input, so neither can place the checker beyond
            // -4.6 to 4.6.
            float clampedX = Mathf.Clamp(checkerTrans.position.x, -4.6f, 4.6f);
            Vector3 vec3 = checkerTrans.position;
            vec3.x = clampedX;
            checkerTrans.position = vec3;
            // The held piece follows the checker, offset by -2 on z. drop() moves it back onto the
            // checker position.
            droppable.transform.position = checkerTrans.position + Vector3.forward * -2;
            // Drop buffer: a press sets dropLag to 30 and it falls by one each frame. A press made
            // while the checker is not okay still drops the piece if the checker becomes okay
            // within 30 frames while focused.
            if (dropLag > 0)
            {
                dropLag--;
            }
            if (Input.GetButtonUp("Fire1") || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
            {
                dropLag = 30;
            }
            // The cross marker is shown only while the checker reports that the current spot is
            // not okay.
            if (checker.okay)
            {
                checkerCross.renderer.enabled = false;
                if (focused)
                {
                    if (Input.GetButtonUp("Fire1") || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || dropLag > 0)
                    {
                        dropLag = 0;
                        drop();
                    }
                }
            }
            else
            {
                checkerCross.renderer.enabled = true;
            }
        }
        else
        {
            checkerCross.renderer.enabled = false;
            // With no held piece, focus is dropped and absence grows. After 3 seconds a spawn is
            // requested, in case the normal drop-then-spawn path left nothing held.
            absence += Time.deltaTime;
            focused = false;
            if (!(absence < 3))
            {
                absence = 0;
                StartCoroutine_Auto(callSpawn());
            }
        }
        // Clearing axis means keyboard movement needs fresh input on every frame.
        axis = Vector2.zero;
        // steppedOxygen moves toward oxygen at 10 units per second. For example, going from 100 to
        // 40 takes 6 seconds.
        system.steppedOxygen = Mathf.MoveTowards(system.steppedOxygen, system.oxygen, Time.deltaTime * 10);
        // One phase per 10 drops. For example, with nextScore at 10, the 10th drop moves to phase
        // 1 and sets nextScore to 20.
        if (dropped >= nextScore)
        {
            phase++;
            phaseChange();
            nextScore += 10;
        }
        // system.burning counts down by one per frame, not per second. When it reaches zero or
        // below, finishLock blocks a second finish, and the check at the top then stops Update.
        if (!finishLock && Time.timeScale != 0)
        {
            system.burning--;
            if (system.burning <= 0)
            {
                finishLock = true;
                StartCoroutine_Auto(this.finish());
            }
        }
        // Light intensity eases toward the target chosen by changeLight at 5 units per second.
        fireLight.intensity = Mathf.MoveTowards(fireLight.intensity, fireLightStrength, Time.deltaTime * 5);
        // P adds 15 to dropped. On the following frames the phase check then advances one phase
        // per frame until dropped is below nextScore again.
        if (Input.GetKeyDown(KeyCode.P))
        {
            dropped += 15;
        }
        // Reduces the recent-ignition count by 1 per second and stops it at 0.
        if (!(litPerSecond <= 0))
        {
            litPerSecond -= Time.deltaTime;
            if (!(litPerSecond >= 0))
            {
                litPerSecond = 0;
            }
        }
    }

    /// <summary>
    /// Every 0.5 seconds this counts burning, frozen and gold blocks among the burnables children.
    /// It stores the fire count in system.fireNum and sends the other counts to missions.
    /// </summary>
    public virtual void checkFireNum()
    {
        // Cancelling any pending call first means an extra direct call cannot leave two timers
        // running.
        CancelInvoke("checkFireNum");
        int fireNum = 0;
        int goldNum = 0;
        Array col = new Array();
        int iceNum = 0;
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(burnables);
        while (enumerator.MoveNext())
        {
            object item = enumerator.Current;
            if (item is Transform){}
            else
            {
            	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Transform));
            }
            Transform child = (Transform)item;
            burnable b = (burnable)child.gameObject.GetComponent("burnable");
            UnityRuntimeServices.Update(enumerator, child);
            if (b.burning)
            {
                fireNum++;
                // Colours of burning blocks are collected only when the sameTime mission is on,
                // and are sent to missions as a list.
                if (sameTime.sameTimeOn)
                {
                    col.Add(b.color);
                }
            }
            if (b.frozen)
            {
                iceNum++;
            }
            if (b.gold)
            {
                goldNum++;
            }
        }
        system.fireNum = fireNum;
        if (iceBoxes.iceBoxesOn)
        {
            missionParent.BroadcastMessage("checkIce", iceNum, SendMessageOptions.DontRequireReceiver);
        }
        if (sameTime.sameTimeOn)
        {
            missionParent.BroadcastMessage("match", col, SendMessageOptions.DontRequireReceiver);
        }
        // Sent to missions on every pass, even when goldNum is zero.
        missionParent.BroadcastMessage("golds", goldNum, SendMessageOptions.DontRequireReceiver);
        Invoke("checkFireNum", 0.5f);
    }

    /// <summary>
    /// Called for each ignition. The count must rise above 4 before Update's decay brings it down.
    /// Five calls in one frame give 5 and trigger a flashover. Calls 0.25 seconds apart give
    /// roughly 1, 1.75, 2.5, 3.25, 4.0, which does not.
    /// </summary>
    public virtual void lit()
    {
        litPerSecond += 1;
        if (!(litPerSecond <= 4))
        {
            // The flashover bonus is a notification and 10 coins spawned one unit above the
            // origin. The count then restarts from zero.
            system.addNotification(new Array(new object[] { flashOverTex, coinPlusTex, 10 }));
            StartCoroutine_Auto(spawnCoin(10, Vector3.zero + Vector3.up * 1f));
            SE.play("flashover", "dont");
            litPerSecond = 0;
        }
    }

    /// <summary>
    /// Ends the round. It removes the held piece, stops every timed loop including checkFireNum,
    /// waits one second, then hands over to the GUI and sends "go" to the other components on this
    /// object.
    /// </summary>
    public virtual IEnumerator finish()
    {
        if (getPositioner.on)
        {
            positioner.renderer.enabled = false;
        }
        if (droppable)
        {
            Destroy(droppable);
        }
        system.incinerating = false;
        CancelInvoke("checkFireNum");
        CancelInvoke("drop");
        CancelInvoke("checkOxygen");
        CancelInvoke("spawn");
        CancelInvoke("callSpawn");
        yield return new WaitForSeconds(1f);
        mainGUI.finishGame();
        SE.play("finish");
        BGM.setVolume(0.2f);
        SendMessage("go");
        yield break;
    }

    /// <summary>
    /// Every 0.1 to 0.5 seconds this sets a flickering light target. For example, 4 fires give a
    /// target between 0.6 and 2. Once the countdown has ended the target is 0.
    /// </summary>
    public virtual void changeLight()
    {
        CancelInvoke("changeLight");
        if (system.burning > 0)
        {
            fireLightStrength = system.fireNum * UnityEngine.Random.Range(0.3f, 1f) * 0.5f;
        }
        else
        {
            fireLightStrength = 0;
        }
        Invoke("changeLight", UnityEngine.Random.Range(0.1f, 0.5f));
    }

    /// <summary>
    /// Once a second this works out oxygen from how crowded the pile is. Burning blocks count as
    /// 0.6 less each, and each oxygen box adds 3 to the divisor of 20.
    /// </summary>
    public virtual void checkOxygen()
    {
        CancelInvoke("checkOxygen");
        if (getOxygenBox.on)
        {
            int oxygenBoxNum = 0;
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(burnables);
            while (enumerator.MoveNext())
            {
                object item = enumerator.Current;
                if (item is Transform){}
                else
                {
                	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Transform));
                }
                Transform child = (Transform)item;
                // Counts children that have an oxygenBox component.
                if ((bool)child.gameObject.GetComponent("oxygenBox"))
                {
                    oxygenBoxNum++;
                }
            }
            // For example, 20 children, 2 burning and no boxes give (1 - 18.8 / 20) * 200 = 12.
            // With 10 children and 5 burning the result is 130, which is clamped to 100.
            system.oxygen = (1 - (burnables.childCount - system.fireNum * 0.6f + 0) / (20f + oxygenBoxNum * 3)) * 200;
            system.oxygen = Mathf.Clamp(system.oxygen, 2f, 100f);
        }
        else
        {
            system.oxygen = (1 - (burnables.childCount - system.fireNum * 0.6f + 0) / 20f) * 200;
            system.oxygen = Mathf.Clamp(system.oxygen, 2f, 100f);
        }
        Invoke("checkOxygen", 1f);
    }

    /// <summary>
    /// Hands the held piece to physics at the checker position and requests the next piece.
    /// </summary>
    public virtual void drop()
    {
        CancelInvoke("drop");
        waitFor.dropWait = 0;
        droppable.transform.position = checkerTrans.position;
        // Unlike while it was held, Y position is no longer frozen, so the piece can fall.
        droppable.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        Vector3 velocity = droppable.rigidbody.velocity;
        // Starts the fall at 2 units per second downward.
        velocity.y = -2;
        droppable.rigidbody.velocity = velocity;

        droppable.SendMessage("release");

        // The piece was a trigger while held, so it passed through the pile. From here it
        // collides.
        droppable.collider.isTrigger = false;
        droppable = null;
        absence = 0;
        dropped++;

        // The checker goes back to x 0 for the next piece.
        Vector3 resetPos = checkerTrans.position;
        resetPos.x = 0;
        checkerTrans.position = resetPos;
        if (getPositioner.on)
        {
            positioner.renderer.enabled = false;
        }

        StartCoroutine_Auto(callSpawn());
    }

    /// <summary>
    /// Waits 0.3 seconds, summed from system.deltaTime, then spawns. While one delay is running,
    /// further calls return at once, so a drop and the absence timer together give a single spawn.
    /// </summary>
    public virtual IEnumerator callSpawn()
    {
        if (callingSpawn)
        {
            yield break;
        }
        callingSpawn = true;
        float t = 0;
        while (t < 0.3f)
        {
            t += system.deltaTime;
            yield return null;
        }
        spawn();
        callingSpawn = false;
    }

    public virtual void spawn()
    {
        // getBurnable runs before the held-piece check, so its counts and weights change even when
        // this call returns early.
        GameObject now2Spawn = getBurnable();
        if (droppable)
        {
            return;
        }
        // The new piece is created at x 0, at this object's height and z -3. It is parented to
        // burnables so the scanning loops count it.
        droppable = (GameObject)Instantiate(now2Spawn, new Vector3(0, transform.position.y, -3), Quaternion.identity);
        droppable.transform.parent = burnables;
        droppable.collider.isTrigger = true;
        if (!(bool)droppable.rigidbody)
        {
            droppable.AddComponent(typeof(Rigidbody));
        }
        // The old checker is switched off before a new one is picked. Shapes other than "box" or
        // "triangle" keep the previous checker.
        checker.on = false;
        if (((burnable)droppable.GetComponent(typeof(burnable))).shapeType == "box")
        {
            checker = checkerBox;
        }
        else if (((burnable)droppable.GetComponent(typeof(burnable))).shapeType == "triangle")
        {
            checker = checkerTri;
        }
        checker.on = true;
        // While held, the piece is frozen on Y and Z, so only Update's positioning moves it.
        droppable.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        droppable.AddComponent("droppable");
        if (getPositioner.on)
        {
            positioner.renderer.enabled = true;
        }
    }

    /// <summary>
    /// Rebuilds choices for the current phase with every pick count at zero, then updates the
    /// speed. Repeated prefabs appear more often. For example, phase 0 lists redWood 4 times out of
    /// 10, so redWood fills 4 of the first 10 pieces.
    /// </summary>
    public virtual void phaseChange()
    {
        choices.Clear();
        switch (phase)
        {
            case 0:
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                break;
            case 1:
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                break;
            case 2:
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                break;
            case 3:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                break;
            case 4:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                break;
            case 5:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                break;
            case 6:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                break;
            case 7:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { blackWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;
            case 8:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { blackWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;
            case 9:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { blackWood, 0f }));
                choices.Add(new Array(new object[] { redTri, 0f }));
                choices.Add(new Array(new object[] { blueTri, 0f }));
                choices.Add(new Array(new object[] { greenTri, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;
            case 10:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { blackWood, 0f }));
                choices.Add(new Array(new object[] { redTri, 0f }));
                choices.Add(new Array(new object[] { blueTri, 0f }));
                choices.Add(new Array(new object[] { greenTri, 0f }));
                choices.Add(new Array(new object[] { cyanTri, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;

            case 11:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { blackWood, 0f }));
                choices.Add(new Array(new object[] { redTri, 0f }));
                choices.Add(new Array(new object[] { blueTri, 0f }));
                choices.Add(new Array(new object[] { greenTri, 0f }));
                choices.Add(new Array(new object[] { cyanTri, 0f }));
                choices.Add(new Array(new object[] { purpleTri, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;

            case 12:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { blackWood, 0f }));
                choices.Add(new Array(new object[] { redTri, 0f }));
                choices.Add(new Array(new object[] { blueTri, 0f }));
                choices.Add(new Array(new object[] { greenTri, 0f }));
                choices.Add(new Array(new object[] { cyanTri, 0f }));
                choices.Add(new Array(new object[] { purpleTri, 0f }));
                choices.Add(new Array(new object[] { yellowTri, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;
            case 13:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { redTri, 0f }));
                choices.Add(new Array(new object[] { blueTri, 0f }));
                choices.Add(new Array(new object[] { greenTri, 0f }));
                choices.Add(new Array(new object[] { cyanTri, 0f }));
                choices.Add(new Array(new object[] { purpleTri, 0f }));
                choices.Add(new Array(new object[] { yellowTri, 0f }));
                choices.Add(new Array(new object[] { blackTri, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;
            // Used for phases above 13 and for any negative phase.
            default:
                choices.Add(new Array(new object[] { whiteWood, 0f }));
                choices.Add(new Array(new object[] { greenWood, 0f }));
                choices.Add(new Array(new object[] { redWood, 0f }));
                choices.Add(new Array(new object[] { blueWood, 0f }));
                choices.Add(new Array(new object[] { iceWood, 0f }));
                choices.Add(new Array(new object[] { yellowWood, 0f }));
                choices.Add(new Array(new object[] { purpleWood, 0f }));
                choices.Add(new Array(new object[] { cyanWood, 0f }));
                choices.Add(new Array(new object[] { blackWood, 0f }));
                choices.Add(new Array(new object[] { iceRed, 0f }));
                choices.Add(new Array(new object[] { iceBlue, 0f }));
                choices.Add(new Array(new object[] { iceGreen, 0f }));
                break;
        }
        // Speed falls as the phase rises. Phase 0 gives 1.5, phase 5 gives 1.0 and phase 10 gives
        // 0.75.
        system.speedCoefficient = 1.5f * (10 / (phase + 10f));
        // From phase 1 on, each change shows the "faster" notice, plays its sound and sends "go"
        // to the redLamp object. Start's call at phase 0 skips this.
        if (phase >= 1)
        {
            system.addNotification(new Array(new object[] { fasterTex }));
            SE.play("faster", "dont");
            GameObject.Find("redLamp").SendMessage("go");
        }
    }

    public virtual GameObject randomChoice()
    {
        GameObject target = null;
        int rnd = 0;
        // Random.value runs from 0 to 1, so rnd is always 1 through 8 and every case below sets
        // target. The two end values each cover about 1/14 of the range and the others about 2/14.
        // For example, 0.3 gives 3.1, which rounds to 3 and picks cyanWood.
        rnd = (int)Mathf.Round(1 + 7 * UnityEngine.Random.value);
        switch (rnd)
        {
            case 1:
                target = yellowWood;
                break;
            case 2:
                target = purpleWood;
                break;
            case 3:
                target = cyanWood;
                break;
            case 4:
                target = blackWood;
                break;
            case 5:
                target = iceWood;
                break;
            case 6:
                target = redWood;
                break;
            case 7:
                target = greenWood;
                break;
            case 8:
                target = blueWood;
                break;
        }
        return target;
    }

    /// <summary>
    /// Adds v to the weight stored under n, or adds a new entry when the name is not yet present.
    /// Because of this there is at most one entry per name.
    /// </summary>
    public virtual void addWait(System.String n, float v)
    {
        bool found = false;
        for (int i = 0; i < waits.length; i++)
        {
            Array w = new Array();
            object item = waits[i];
            if (item is Array){}
            else
            {
            	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Array));
            }
            w = (Array)item;
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(w[0], n))
            {
                w[1] = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(w[1]) + v;
                found = true;
            }
        }
        if (!found)
        {
            waits.Add(new Array(new object[] { n, v }));
        }
    }

    /// <summary>
    /// Resets the weight of n to 0.01, the same value getWait uses for names never added, rather
    /// than removing the entry.
    /// </summary>
    public virtual void removeWait(System.String n)
    {
        for (int i = 0; i < waits.length; i++)
        {
            Array w = new Array();
            object item = waits[i];
            if (item is Array){}
            else
            {
            	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Array));
            }
            w = (Array)item;
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(w[0], n))
            {
                w[1] = 0.01f;
            }
        }
    }

    /// <summary>
    /// Rolls once against the weight stored under n, using 0.01 when n is absent. On success it
    /// resets that weight. For example, "special" at 0.6 succeeds when Random.value is below 0.6.
    /// </summary>
    public virtual bool getWait(System.String n)
    {
        float weight = 0.01f;
        for (int i = 0; i < waits.length; i++)
        {
            Array w = new Array();
            object item = waits[i];
            if (item is Array){}
            else
            {
            	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Array));
            }
            w = (Array)item;
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(w[0], n))
            {
                weight = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(w[1]);
            }
        }
        int result;
        // A weight of 1 or more succeeds on almost every roll.
        if (!(weight <= UnityEngine.Random.value))
        {
            removeWait(n);
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    /// <summary>
    /// Decides the next piece. Most of the time it takes the least-used entry of the phase table.
    /// Otherwise it takes a special piece, whose chance rises by 0.2 with each normal pick.
    /// </summary>
    public virtual GameObject getBurnable()
    {
        GameObject target = null;
        // Chance of a special piece: 1% on the first call, then 0.21, 0.41, 0.61, 0.81, 1.01 after
        // successive normal picks. So at most about six normal pieces come between specials.
        if (!getWait("special"))
        {
            Array list = new Array();
            float lowest = 1000f;
            int lowestIndex = 0;
            for (int i = 0; i < choices.length; i++)
            {
                Array choice = new Array();
                object item = choices[i];
                if (item is Array){}
                else
                {
                	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Array));
                }
                choice = (Array)item;
                float p = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(choice[1]);
                // Entries never picked get a random score below 0.9. Picked entries keep their
                // count, which is at least 1. So each entry in a fresh table is picked once, in
                // random order, before any is repeated.
                if (p == 0)
                {
                    p = UnityEngine.Random.Range(0f, 0.9f);
                }
                // Ties go to the later index. Once every count is 1, the picks run from the last
                // entry back toward the first.
                if (!(p > lowest))
                {
                    lowest = p;
                    lowestIndex = i;
                }
            }
            {
                Array res = new Array();
                object item = choices[lowestIndex];
                if (item is Array){}
                else
                {
                	item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Array));
                }
                res = (Array)item;
                // The chosen entry's count goes up by one, and "special" gains 0.2 toward the next
                // roll.
                res[1] = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(res[1]) + 1;
                object prefab = res[0];
                if (prefab is GameObject){}
                else
                {
                    prefab = Boo.Lang.Runtime.RuntimeServices.Coerce(prefab, typeof(GameObject));
                }
                target = (GameObject)prefab;
                addWait("special", 0.2f);
            }
        }
        else
        {
            // Specials are unlocked from phase 2 on, or when system.bestScore is above 100.
            if (phase >= 2 || system.bestScore > 100)
            {
                // whiteWood is used if no candidate below wins its roll.
                target = whiteWood;
                bool done = false;
                if (getOxygenBox.on)
                {
                    // Each unlocked candidate is tried in turn. The first to succeed is used and
                    // its weight reset. Every candidate that failed, or that was skipped because
                    // an earlier one won, gains 0.1 toward later rolls.
                    if (!done && getWait("oxygenBox"))
                    {
                        target = oxygenBox;
                        done = true;
                    }
                    else
                    {
                        addWait("oxygenBox", 0.1f);
                    }
                }
                if (getDynamite.red)
                {
                    if (!done && getWait("dynamiteRed"))
                    {
                        target = dynamiteRed;
                        done = true;
                    }
                    else
                    {
                        addWait("dynamiteRed", 0.1f);
                    }
                }
                if (getDynamite.green)
                {
                    if (!done && getWait("dynamiteGreen"))
                    {
                        target = dynamiteGreen;
                        done = true;
                    }
                    else
                    {
                        addWait("dynamiteGreen", 0.1f);
                    }
                }
                if (getDynamite.blue)
                {
                    if (!done && getWait("dynamiteBlue"))
                    {
                        target = dynamiteBlue;
                        done = true;
                    }
                    else
                    {
                        addWait("dynamiteBlue", 0.1f);
                    }
                }
                if (getGas.red)
                {
                    if (!done && getWait("gasRed"))
                    {
                        target = gasRed;
                        done = true;
                    }
                    else
                    {
                        addWait("gasRed", 0.1f);
                    }
                }
                if (getGas.green)
                {
                    if (!done && getWait("gasGreen"))
                    {
                        target = gasGreen;
                        done = true;
                    }
                    else
                    {
                        addWait("gasGreen", 0.1f);
                    }
                }
                if (getGas.blue)
                {
                    if (!done && getWait("gasBlue"))
                    {
                        target = gasBlue;
                        done = true;
                    }
                    else
                    {
                        addWait("gasBlue", 0.1f);
                    }
                }
                // goldBox, randomChoice and concrete are always candidates, and concrete gains
                // only 0.08 per miss. "randomChoice()" is only the key name for the random regular
                // block.
                if (!done && getWait("goldBox"))
                {
                    target = goldBox;
                    done = true;
                }
                else
                {
                    addWait("goldBox", 0.1f);
                }
                if (!done && getWait("randomChoice()"))
                {
                    target = randomChoice();
                    done = true;
                }
                else
                {
                    addWait("randomChoice()", 0.1f);
                }
                if (!done && getWait("concrete"))
                {
                    target = concrete;
                    done = true;
                }
                else
                {
                    addWait("concrete", 0.08f);
                }
            }
            else
            {
                // Before specials are unlocked, a special roll yields whiteWood and adds 0.2 to
                // "special" again.
                specialProb = 0.01f;
                addWait("special", 0.2f);
                target = whiteWood;
            }
        }
        // The first piece of a round is always starter. The rolls above still change weights and
        // counts.
        if (dropped == 0)
        {
            target = starter;
        }
        return target;
    }

    /// <summary>
    /// Creates one coin per frame at the given position until count coins exist.
    /// </summary>
    public virtual IEnumerator spawnCoin(int count, Vector3 position)
    {
        for (int i = 0; i < count; i++)
        {
            Instantiate(coin, position, Quaternion.identity);
            yield return null;
        }
        yield break;
    }

    /// <summary>
    /// Runs when a block burns away. It counts burned blocks for milestone coins and groups deaths
    /// that come close together into chains, slowing time while a chain grows.
    /// </summary>
    public virtual IEnumerator death()
    {
        system.burnedNum++;
        if (system.burnedNum >= nextTen)
        {
            system.addNotification(new Array(new object[] { burnedBoxIcon, exTex, nextTen, coinPlusTex, 15 }));
            StartCoroutine_Auto(spawnCoin(15, Vector3.zero + Vector3.up * 1f));
            nextTen += 20;
        }
        // A death during an open chain window only adds to chainNum and ends this coroutine.
        if (chaining)
        {
            chainNum++;
            yield break;
        }
        chaining = true;
        float time = 0;
        int inic = 0;
        inic = chainNum;

        // Each new death resets the 0.3-second window and sets time scale to 0.2. Time.deltaTime
        // is scaled, so at 0.2 the window lasts about 1.5 seconds of real time.
        while (time < 0.3f)
        {
            time += Time.deltaTime;
            if (chainNum > inic)
            {
                time = 0;
                inic = chainNum;
                Time.timeScale = 0.2f;
            }
            yield return null;
        }
        if (chainNum > 0)
        {
            SE.play("chain", "dont");
            missionParent.BroadcastMessage("chain", chainNum, SendMessageOptions.DontRequireReceiver);
            // Chain reward is chainNum squared plus 3 coins. For example, four deaths in one chain
            // give chainNum 3 and 12 coins, spawned at this object's position.
            system.addNotification(new Array(new object[] { chainTex, exTex, chainNum, coinPlusTex, chainNum * chainNum + 3 }));
            StartCoroutine_Auto(spawnCoin(chainNum * chainNum + 3, transform.position));
        }
        chaining = false;
        chainNum = 0;
        // Waits while time is stopped, so resetting the scale to 1 does not undo a pause.
        while (Time.timeScale == 0)
        {
            yield return null;
        }
        Time.timeScale = 1f;
        yield break;
    }

    /// <summary>
    /// Replaces the held piece with a new starter piece in held state: frozen on Y and Z, with the
    /// droppable component added.
    /// </summary>
    public virtual void changeToWhite()
    {
        GameObject type = starter;
        if (droppable)
        {
            Destroy(droppable);
        }
        // Unity runs Destroy at the end of the frame, so this reference still tests true here. The
        // old piece is therefore unfrozen on Y and given a slow fall before the field is cleared.
        if (droppable)
        {
            droppable.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
            Vector3 velocity = droppable.rigidbody.velocity;
            velocity.y = -0.2f;
            droppable.rigidbody.velocity = velocity;
            droppable = null;
        }
        droppable = (GameObject)Instantiate(type, new Vector3(0, transform.position.y, -3), Quaternion.identity);
        droppable.transform.parent = burnables;
        if (!(bool)droppable.rigidbody)
        {
            droppable.AddComponent(typeof(Rigidbody));
        }
        droppable.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
        droppable.AddComponent("droppable");
        if (getPositioner.on)
        {
            positioner.renderer.enabled = true;
        }
    }

    public virtual void Main()
    {
    }
}
