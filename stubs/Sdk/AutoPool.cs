// Stand-in for the MF_AutoPool object pool: one pool per original GameObject (a prefab or a live
// scene object). Spawn reuses a despawned copy or instantiates a new one; Despawn deactivates a copy
// and keeps it for the next Spawn.
using System.Collections.Generic;
using UnityEngine;

public static class MF_AutoPool
{
    private class Pool
    {
        public readonly GameObject Original;
        public readonly List<GameObject> Idle = new List<GameObject>();

        public Pool(GameObject original)
        {
            Original = original;
        }
    }

    private static readonly Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>(ReferenceEqualityComparer.Instance);
    private static readonly Dictionary<GameObject, Pool> spawned = new Dictionary<GameObject, Pool>(ReferenceEqualityComparer.Instance);

    /// <summary>
    /// Makes the pool of the original ready. Copies are made on demand by Spawn, so nothing is
    /// instantiated here and the refill time and minimum size are not used.
    /// </summary>
    public static bool InitializeSpawn(GameObject original, float refillTime, int minPool)
    {
        GetPool(original);
        return true;
    }

    /// <summary>
    /// A despawned copy of the original if the pool has one, otherwise a new Instantiate'd copy;
    /// either way it comes back active.
    /// </summary>
    public static GameObject Spawn(GameObject original)
    {
        Pool pool = GetPool(original);
        GameObject copy = null;
        while (pool.Idle.Count > 0 && copy == null)
        {
            // Copies destroyed meanwhile (by a scene change or by a caller) are skipped.
            copy = pool.Idle[pool.Idle.Count - 1];
            pool.Idle.RemoveAt(pool.Idle.Count - 1);
        }
        if (copy == null)
        {
            copy = Object.Instantiate(original);
            spawned[copy] = pool;
        }
        else
        {
            // A reused copy comes back where a new one would: at the scene root, not under the
            // object it was despawned in (which may be hidden).
            copy.transform.SetParent(null);
        }
        copy.SetActive(true);
        return copy;
    }

    /// <summary>
    /// Deactivates a copy the pool spawned and keeps it; false for any other object (which the
    /// pool leaves alone).
    /// </summary>
    public static bool Despawn(GameObject obj)
    {
        Pool pool;
        if (obj == null || !spawned.TryGetValue(obj, out pool))
        {
            return false;
        }
        obj.SetActive(false);
        if (!pool.Idle.Contains(obj))
        {
            pool.Idle.Add(obj);
        }
        return true;
    }

    /// <summary>
    /// Destroys the pool's despawned copies and forgets the pool; copies still in use are no
    /// longer the pool's, so Despawn answers false for them.
    /// </summary>
    public static void RemovePool(GameObject original)
    {
        Pool pool;
        if (!pools.TryGetValue(original, out pool))
        {
            return;
        }
        foreach (GameObject copy in pool.Idle)
        {
            if (copy != null)
            {
                Object.Destroy(copy);
            }
        }
        List<GameObject> copies = new List<GameObject>();
        foreach (KeyValuePair<GameObject, Pool> entry in spawned)
        {
            if (entry.Value == pool)
            {
                copies.Add(entry.Key);
            }
        }
        foreach (GameObject copy in copies)
        {
            spawned.Remove(copy);
        }
        pools.Remove(original);
    }

    private static Pool GetPool(GameObject original)
    {
        Pool pool;
        if (!pools.TryGetValue(original, out pool))
        {
            pool = new Pool(original);
            pools.Add(original, pool);
        }
        return pool;
    }
}
