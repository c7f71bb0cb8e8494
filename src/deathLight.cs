/*
 * Fades the tint of every child's material from zero up to col, holds it, then destroys the
 * object; the children are gathered once in Start.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class deathLight : MonoBehaviour
{
    public Color col;
    public Array obj = new Array();

    public virtual void Start()
    {
        foreach(Transform child in transform) obj.Add(child.gameObject);
        StartCoroutine_Auto(go());
    }

    public virtual IEnumerator go()
    {
        float t = 0;
        while (t < 1)
        {
            // With speedCoefficient 1, t reaches 1 after 2 s, and the hold then lasts 1 s. Larger
            // coefficients stretch both.
            t += Time.deltaTime * 0.5f * (1/system.speedCoefficient);
            setObj(col * t);
            yield return null;
        }
        setObj(col);
        yield return new WaitForSeconds(1 * system.speedCoefficient);
        Destroy(gameObject);
    }

    public virtual void setObj(Color c)
    {
        foreach(GameObject child in obj)
        {
            child.renderer.material.SetColor("_TintColor", c);
        }
    }

    /// <summary>
    /// An unrecognized name leaves col unchanged; "purple" maps to magenta.
    /// </summary>
    public virtual void setColor(string s)
    {
        if (s == "red") col = Color.red;
        if (s == "green") col = Color.green;
        if (s == "blue") col = Color.blue;
        if (s == "cyan") col = Color.cyan;
        if (s == "purple") col = Color.magenta;
        if (s == "yellow") col = Color.yellow;
        if (s == "black") col = Color.black;
        if (s == "white") col = Color.white;
    }
}
