/*
 * Extension wrappers that let a prefab component call the static ObjectPool directly, as
 * AirstrikeScript does with CreatePool and Spawn. The shorter Spawn overloads default the rotation
 * to identity and the position to the origin. Count takes the prefab as an ordinary argument.
 */
using UnityEngine;

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T: Component 
	{
		ObjectPool.CreatePool<T>(prefab);
	}
	
	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T: Component
	{
		return(ObjectPool.Spawn(prefab, position, rotation));
	}
	
	public static T Spawn<T>(this T prefab, Vector3 position) where T: Component
	{
		return(ObjectPool.Spawn(prefab, position, Quaternion.identity));
	}
	
	public static T Spawn<T>(this T prefab) where T: Component
	{
		return(ObjectPool.Spawn(prefab, Vector3.zero, Quaternion.identity));
	}
	
	public static void Recycle<T>(this T obj) where T: Component
	{
		ObjectPool.Recycle(obj);
	}
	
	public static int Count<T>(T prefab) where T : Component
	{
		return (ObjectPool.Count(prefab));
	}
}
