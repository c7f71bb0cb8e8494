/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class droppable : MonoBehaviour
{

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
