/*
 * A pickup destroyed after two item spacings divided by the manager's speed. On player contact it
 * shrinks instead until destroyed.
 */
using System;
using UnityEngine;

public class ItemBehavior : MonoBehaviour
{
	private ItemManager itemManager;

	private void Start()
	{
		this.itemManager = UnityEngine.Object.FindObjectOfType<ItemManager>();
		UnityEngine.Object.Destroy(base.gameObject, 2f * this.itemManager.ItemIncrement / this.itemManager.speed);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player")
		{
			// After 0.4 s it shrinks by 0.2 every 0.1 s; Update destroys it below 0.1 scale.
			base.InvokeRepeating("shrink", 0.4f, 0.1f);
		}
	}

	private void Update()
	{
		if (base.transform.localScale.x < 0.1f)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void shrink()
	{
		base.transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
	}
}
