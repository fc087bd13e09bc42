/*
 * Awake creates Size inactive copies of each prefab and queues them under the pool's tag, and it
 * must run before any spawn. SpawnFromPool takes the front copy, activates and places it, then
 * puts it back at the end, so with a Size of 10 the eleventh call moves the first copy again even
 * if it is still in view. DeleteAllObjects only deactivates the copies; the queues keep their
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of each pooled prefab and hands them out round and round.
/// </summary>
public class PoolSpawner : MonoBehaviour
{
    [Serializable]
    public class Pool
    {
        public string Tag;
        public GameObject Prefab;
        public int Size;
    }

    public List<Pool> Pools;
    private Dictionary<string, Queue<GameObject>> PoolDictionary;
    public static PoolSpawner Instance;

    private void Awake()
    {
        Instance = this;
        PoolDictionary = new Dictionary<string, Queue<GameObject>>();
        foreach(Pool pool in Pools)
        {
            Queue<GameObject> Objects = new Queue<GameObject>();
            for(int i = 0; i < pool.Size; i++)
            {
                GameObject Obj = Instantiate(pool.Prefab);
                Obj.SetActive(false);
                Objects.Enqueue(Obj);
            }
            PoolDictionary.Add(pool.Tag, Objects);
        }
    }

    public GameObject SpawnFromPool(string Tag, Vector3 Position, Quaternion Rotation)
    {
        // An unknown tag throws KeyNotFoundException, and a pool of Size 0 makes Dequeue throw on
        // its empty queue.
        GameObject Obj = PoolDictionary[Tag].Dequeue();
        Obj.SetActive(true);
        Obj.transform.position = Position;
        Obj.transform.rotation = Rotation;
        PoolDictionary[Tag].Enqueue(Obj);
        return Obj;
    }

    public void DeleteAllObjects()
    {
        foreach(Queue<GameObject> Objects in PoolDictionary.Values)
            foreach(GameObject Obj in Objects)
                Obj.SetActive(false);
    }
}
