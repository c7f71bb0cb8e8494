using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class coin : MonoBehaviour
{
    public int amount = 1;
    public Texture coinTex;
    public int x;
    public float random;
    public Vector2 pos, dest;
    public bool toWallet;
    public Vector2 randomForce;

    public virtual void Start()
    {
        random = Random.value * 10f;
        x = (int)(40f * system.scale);
        if (toWallet) dest = new Vector2(100f * system.scale, (system.or.y - 80f) * system.scale);
        else dest = new Vector2(100f * system.scale, 100f * system.scale);
        pos = (Vector2)Camera.main.WorldToScreenPoint(transform.position);
        // Screen points count y from the bottom, while GUI rects count y from the top.
        pos.y = Screen.height - pos.y;
        randomForce = new Vector2(Random.value - 0.5f, Random.value - 0.5f).normalized * 5;
        StartCoroutine_Auto(go());
    }

    public virtual void OnGUI()
    {
        GUI.depth = -2;
        GUI.BeginGroup(new Rect(pos.x - x * 0.5f, pos.y - x * 0.5f, x, x));
        // The texture is a vertical strip of 15 frames, each x tall. Repeat at 30 frames per
        // second plus the random phase, rounded down, picks frame 0 to 14. Shifting the strip up by
        // that many frames shows one frame inside the x-by-x group.
        GUI.DrawTexture(new Rect(0, x * Mathf.FloorToInt(Mathf.Repeat(Time.time * 30f + random, 15f)) * -1, x, x * 15), coinTex);
        GUI.EndGroup();
    }

    public virtual IEnumerator go()
    {
        // MoveTowards lands exactly on zero, so this loop ends. A length of 5 that shrinks by 5
        // per second gives about one second of scatter.
        while (randomForce != Vector2.zero)
        {
            pos += randomForce;
            randomForce = Vector2.MoveTowards(randomForce, Vector2.zero, system.deltaTime * 5f);
            yield return null;
        }
        // MoveTowards also lands exactly on dest, so this exact comparison still ends the loop.
        while (dest != pos)
        {
            pos = Vector2.MoveTowards(pos, dest, system.deltaTime * 500f);
            yield return null;
        }
        // The amount is credited only on arrival, just before the sound plays and the coin is
        // destroyed.
        if (toWallet) system.addPoints(amount);
        else system.score += amount;
        SE.play("coin", "dont");
        Destroy(gameObject);
    }
}
