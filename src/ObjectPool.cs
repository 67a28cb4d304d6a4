/*
 * Stores game objects by integer id and removes each one from the pool as it is handed out.
 */
using UnityEngine;
using System.Collections.Generic;

// 생성한 오브젝트 폴에 관리하기
public class ObjectPool{	
		
	Dictionary<int, GameObject> m_pool;
	
	public ObjectPool()
	{
		this.m_pool = new Dictionary<int, GameObject>();
	}
	
	
	public void Add(int id, GameObject obj)
	{
		// Dictionary.Add throws if the id is already in the pool.
		this.m_pool.Add(id, obj);
	}	

	
	public GameObject GetByID(int id)
	{
		GameObject obj= null;	
		
		if(this.m_pool.TryGetValue(id, out obj))
		{
			this.m_pool.Remove(id);
		}
		
		return obj;
	}
	
	public GameObject Get(int id = -1)
	{
		if(this.m_pool.Count == 0)	return null;
		
		// An id of -1 means any entry and takes the first one enumerated; any other id goes to
		// GetByID, which returns null when that id is absent.
		if(id != -1)
			return this.GetByID(id);
		
		KeyValuePair<int, GameObject> obj = new KeyValuePair<int, GameObject>(-1,null);
		
		foreach(KeyValuePair<int,GameObject> pair in this.m_pool)
		{
			obj = pair;
			break;
		}
		
		this.m_pool.Remove(obj.Key);
		
		return obj.Value;
	}
	
	
	public bool isEmpty
	{
		get { return 0 == this.m_pool.Count; }
	}
}
