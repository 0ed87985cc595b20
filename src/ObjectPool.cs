/*
 * pooledObjects maps each prefab given to CreatePool to its inactive copies, and spawnedObjects
 * maps each copy handed out by a pooled Spawn back to its prefab. Spawn reuses the first copy in
 * the list that is not null, or instantiates one when none is left, then places, activates and
 * records it. Recycle looks the copy up, deactivates it and returns it to its prefab's list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps recycled copies of a prefab to spawn again. A prefab without a pool still spawns, as a fresh copy,
/// and its copies are destroyed when recycled.
/// </summary>
public static class ObjectPool
{
	static Dictionary<Component, List<Component>> pooledObjects = new Dictionary<Component, List<Component>>();
	static Dictionary<Component, Component> spawnedObjects = new Dictionary<Component, Component>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		// A second call for the same prefab keeps its list and the copies already in it.
		if (!pooledObjects.ContainsKey(prefab))
			pooledObjects[prefab] = new List<Component>();
	}

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab, position, Quaternion.identity);
	}

	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> list;
		if (!pooledObjects.TryGetValue(prefab, out list))
			return (T)Object.Instantiate(prefab, position, rotation);

		T obj = null;
		while (obj == null && list.Count > 0)
		{
			obj = (T)list[0];
			list.RemoveAt(0);
		}
		if (obj == null)
			obj = (T)Object.Instantiate(prefab, position, rotation);
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.gameObject.SetActive(true);
		spawnedObjects[obj] = prefab;
		return obj;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		Component prefab;
		if (spawnedObjects.TryGetValue(obj, out prefab))
		{
			spawnedObjects.Remove(obj);
			pooledObjects[prefab].Add(obj);
			obj.gameObject.SetActive(false);
		}
		else
			Object.Destroy(obj.gameObject);
	}

	public static int Count<T>(T prefab) where T : Component
	{
		List<Component> list;
		return pooledObjects.TryGetValue(prefab, out list) ? list.Count : 0;
	}
}
