/*
 * Empty component; its Start and Update do nothing.
 */
using System;

[Serializable]
public class @base : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
