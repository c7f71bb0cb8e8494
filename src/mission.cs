/*
 * Holds a mission's id, text, icon, reward and scale, and acts as the hub for the goal components
 * beside it: they send setDescription and complete here, and complete forwards the info to the
 * object named missions and broadcasts save. count and exp are loaded in Awake, before Start looks
 * up missions.
 */
using UnityScript.Lang;
using UnityEngine;
using global::Boo.Lang.Runtime;

[System.Serializable]
public class mission : MonoBehaviour
{
    public string id;
    public Texture icon;
    public string description;
    public float exp;
    public bool completed;
    public bool repeatable;
    public GameObject missions;
    public float count;
    public float countShift;

    public mission()
    {
    }

    public virtual void Awake()
    {
        load();
    }

    public virtual void Start()
    {
        this.missions = GameObject.Find("missions");
    }

    public virtual Array getInfo()
    {
        return new Array(new object[] { id, description, icon, exp, repeatable, count, gameObject });
    }

    public virtual void complete()
    {
        if (completed)
            return;
        completed = true;
        // missions is assigned only in Start, so complete needs Start to have run.
        missions.SendMessage("complete", getInfo());
        // Reaches save on this object and its children, the goal components included.
        BroadcastMessage("save");
    }

    public virtual void setCount(float c)
    {
        count = c;
    }

    public virtual void setDescription(string s)
    {
        description = s;
    }

    public virtual void save()
    {
        system.save(count, "count" + id);
        system.save(exp, "exp" + id);
    }

    public virtual void load()
    {
        // exp is read only when a saved count exists, as save writes both.
        if (system.check("count" + id))
        {
            count = RuntimeServices.UnboxSingle(system.read("count" + id));
            exp = RuntimeServices.UnboxSingle(system.read("exp" + id));
        }
    }
}
