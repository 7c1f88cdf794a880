using UnityEngine;
using PathologicalGames;

public class ParticleSpawner : MonoBehaviour
{
	public static SpawnPool ParticlePool;
	public static Transform PartiplePoolRoot;

	void Awake()
	{
		// Set in Awake so other scripts can reach the root before any Start runs.
		PartiplePoolRoot = transform;
	}
	
	// Use this for initialization
	void Start()
	{
		ParticlePool = PoolManager.Pools["ParticleSpawn"];
	}
}
