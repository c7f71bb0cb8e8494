/*
 * Simulates a burst of pNum sprite particles in integer fixed point, scaled by 100, and draws them
 * with OnGUI. Start puts every particle at pos with its own random velocity, Update advances them
 * only at FPS steps per second with drag and a vertical force while shrinking the sprite toward
 * zero by deathTime, and OnGUI converts back to screen pixels.
 */
using UnityEngine;

[System.Serializable]
public class GUIParticle : MonoBehaviour
{
    public int scale;
    public float scaleFlip;
    public int FPS;
    public float ftime;
    public Vector2 pos;
    public Vector2 vel;
    public Vector2 rvel;
    public int drag;
    public int pNum;
    public int[] pX;
    public int[] pY;
    public int[] vX;
    public int[] vY;
    public int sizeX;
    public int sizeY;
    public Texture2D tex;
    public int deathTime;
    public float dtime;
    public int forceY;

    public GUIParticle()
    {
        scale = 100;
        FPS = 15;
    }

    public virtual void Start()
    {
        // Positions are stored times scale; scaleFlip turns them back, 0.01 for the default 100.
        scaleFlip = 1f / (float)scale;
        sizeX = tex.width;
        sizeY = tex.height;
        pX = new int[pNum];
        pY = new int[pNum];
        vX = new int[pNum];
        vY = new int[pNum];
        int i = 0;
        for (; i < pNum; i++)
            pX[i] = (int)(pos.x * (float)scale);
        i = 0;
        for (; i < pNum; i++)
            pY[i] = (int)(pos.y * (float)scale);
        i = 0;
        for (; i < pNum; i++)
            vX[i] = (int)(vel.x + Random.Range(rvel.x * -1, rvel.x));
        i = 0;
        for (; i < pNum; i++)
            vY[i] = (int)(vel.y + Random.Range(rvel.y * -1, rvel.y));
    }

    public virtual void setPos(Vector2 p)
    {
        pos = p;
        // Flips to a bottom-up y, which OnGUI flips back; pos is read only in Start, so this has
        // effect only before Start runs.
        pos.y = Screen.height - pos.y;
    }

    public virtual void Update()
    {
        ftime += system.deltaTime;
        dtime += system.deltaTime;
        // At 15 FPS a step runs once more than about 0.067 s has built up, and the reset drops the
        // excess.
        if (ftime > 1f / (float)FPS)
            ftime = 0;
        else
            return;
        if (dtime > deathTime)
            Destroy(gameObject);
        for (int i = 0; i < pNum; i++)
        {
            pX[i] += vX[i];
            pY[i] += vY[i];
            vX[i] = (int)Mathf.MoveTowards(vX[i], 0, drag);
            vY[i] = (int)(Mathf.MoveTowards(vY[i], 0, drag) + forceY);
        }
        // Shrinks linearly: a 32-pixel texture at dtime 1.5 of deathTime 3 is drawn 16 wide.
        sizeX = (int)(tex.width * (1 - dtime / deathTime));
        sizeY = (int)(tex.height * (1 - dtime / deathTime));
    }

    public virtual void OnGUI()
    {
        GUI.depth = -1;
        for (int i = 0; i < pNum; i++)
            GUI.DrawTexture(new Rect((float)pX[i] * scaleFlip - ((float)sizeX * 0.5f), (float)Screen.height - (float)pY[i] * scaleFlip - ((float)sizeY * 0.5f), sizeX, sizeY), tex);
    }
}
