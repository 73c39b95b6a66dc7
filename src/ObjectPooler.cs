/*
 * Keeps reusable clones of one prefab, created inactive up front; a clone is free while inactive
 * in the hierarchy, so callers claim one by activating it and return it by deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler {
	private GameObject gameObject;
	private List<GameObject> pooledObjects;
	private int pooledAmount = 20;
    private bool willGrow = true;

    public ObjectPooler(GameObject gameObject) : this(gameObject, 20, true){ }
    public ObjectPooler(GameObject gameObject, int pooledAmount, bool willGrow){
		this.gameObject = gameObject;
		this.pooledAmount = pooledAmount;
		this.willGrow = willGrow;
		pooledObjects = new List<GameObject>();
		for(int i = 0; i < pooledAmount; i ++){
			GameObject go = Object.Instantiate(gameObject);
			go.SetActive(false);
			pooledObjects.Add(go);
		}
	}

	public GameObject getPooledObject(){
		for(int i = 0; i < pooledObjects.Count; i ++){
			if(!pooledObjects [i].activeInHierarchy) {
				return pooledObjects [i];
			}
		}
		// With no free clone, willGrow adds a new one, which keeps the prefab's own active state;
		// otherwise null is returned.
		if (willGrow) {
            GameObject go = Object.Instantiate(gameObject);
            pooledObjects.Add(go);
			return go;
		}
		return null;
	}

	public List<GameObject> getAllGameObject(){
		return pooledObjects;
	}

	public int pooledSize() {
		return pooledObjects.Count;
	}
}
