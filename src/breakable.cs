/*
 * Breaks an object apart into physics-driven pieces, once only: breakApart frees each listed piece
 * and then destroys this object.
 */
using System;

[Serializable]
public class breakable : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject[] pieces;

	public bool reported;

	public bool broken;

	public UnityEngine.GameObject spawner;

	public virtual void Start()
	{
		this.spawner = UnityEngine.GameObject.Find("spawner");
	}

	public virtual void breakApart()
	{
		if (!this.broken)
		{
			this.broken = true;
			int i = 0;
			while (i < this.pieces.Length)
			{
				// Each piece gets a non-kinematic Rigidbody held to the XY plane and spinning only
				// about Z, and is unparented so it outlives this object.
				this.pieces[i].AddComponent(typeof(UnityEngine.Rigidbody));
				this.pieces[i].rigidbody.isKinematic = false;
				this.pieces[i].rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezePositionZ | UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY;
				this.pieces[i].transform.parent = null;
				i++;
			}
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
