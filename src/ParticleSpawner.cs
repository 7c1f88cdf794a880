/*
 * Publishes this object's transform and the "ParticleSpawn" pool as statics. The pool is only
 * assigned in Start.
 */
using UnityEngine;
using PathologicalGames;

public class ParticleSpawner : MonoBehaviour
{
	public static SpawnPool ParticlePool;
	public static Transform ParticlePoolRoot;

	void Awake()
	{
		ParticlePoolRoot = transform;
	}
	
	// Use this for initialization
	void Start()
	{
		ParticlePool = PoolManager.Pools["ParticleSpawn"];
	}
}
