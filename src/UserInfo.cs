/*
 * Data types for JsonUtility. UserInfo mirrors the user-info JSON and holds all four values as
 * strings. The two Serialization wrappers let lists and dictionaries, which JsonUtility cannot
 * serialize at top level, pass through a serializable field.
 */
using System.Collections.Generic;
using UnityEngine;

//Json 类必须是可序列化的
[System.Serializable]
public class UserInfo
{
   
    [SerializeField]
    public string coinNum;
    [SerializeField]
    public string redPack;
    [SerializeField]
    public string apartCash;
    [SerializeField]
    public string distanceCash;
    
}
//  Json数组使用该类 
[System.Serializable]
public class Serialization<T> {
	[SerializeField]
	List<T> target;
	public List<T> ToList() { return target; }

	public Serialization(List<T> target) {
		this.target = target;
	}
}
// Json字典使用该类 
[System.Serializable]
public class Serialization<TKey, TValue> : ISerializationCallbackReceiver {
	[SerializeField]
	List<TKey> keys;
	[SerializeField]
	List<TValue> values;

	Dictionary<TKey, TValue> target;
	public Dictionary<TKey, TValue> ToDictionary() { return target; }

	public Serialization(Dictionary<TKey, TValue> target) {
		this.target = target;
	}

	/// <summary>
	/// Copies the keys and values into two parallel lists, which JsonUtility can write.
	/// </summary>
	public void OnBeforeSerialize() {
		keys = new List<TKey>(target.Keys);
		values = new List<TValue>(target.Values);
	}

	public void OnAfterDeserialize() {
		// Pairs by index up to the shorter list. A repeated key makes Add throw.
		var count = System.Math.Min(keys.Count, values.Count);
		target = new Dictionary<TKey, TValue>(count);
		for (var i = 0; i < count; ++i) {
			target.Add(keys[i], values[i]);
		}
	}
}
