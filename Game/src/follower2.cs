/*
 * Each frame, rewrites the velocity of every live particle in the attached ParticleSystem. A
 * particle heads along v1 (from this object to target1) for the first quarter of its life, curves
 * from v1 toward v2 (from target1 to target2) through the middle half, and follows v2 in the final
 * quarter.
 */
using UnityEngine;

public class follower2 : MonoBehaviour {

	public Transform target1;
	public Transform target2;

	void Start () {
	
	}
	
	void Update () {
		Trail ();
	}

	void Trail()
	{
		ParticleSystem.Particle[] _particleList;
		// The buffer is sized one above the current particle count. GetParticles returns how many
		// particles it copied, and only that many are written back.
		_particleList = new ParticleSystem.Particle[GetComponent<ParticleSystem>().particleCount+1];
		int count = GetComponent<ParticleSystem> ().GetParticles (_particleList);
		Vector3 v1, v2;
		v1 = target1.position - transform.position;
		v2 = target2.position - target1.position;

		for(int i=0;i<count;i++)
		{
			// Lifetime is the remaining time, so small values mean an old particle. For example,
			// with startLifetime 4, a remaining lifetime below 1 is the final quarter.
			if (_particleList [i].lifetime < _particleList [i].startLifetime / 4) {
				_particleList [i].velocity = 2.0f / _particleList [i].startLifetime * v2;		//粒子轨迹1
			} else if (_particleList [i].lifetime < 3.0f * _particleList [i].startLifetime / 4) {
				// t runs from 0 when a quarter of the life has elapsed (remaining 3/4 of
				// startLifetime) to 1 at three quarters elapsed (remaining 1/4). For example,
				// startLifetime 4 and lifetime 2 give t = (2 - (2 - 1)) / 2 = 0.5.
				float t = (_particleList [i].startLifetime / 2 - (_particleList [i].lifetime - _particleList [i].startLifetime / 4)) / (_particleList [i].startLifetime / 2);
				_particleList [i].velocity = 2.0f / _particleList [i].startLifetime * Bezier (v1, v2, t);		//粒子轨迹2
			} else {
				_particleList [i].velocity = 2.0f / _particleList [i].startLifetime * v1;												//粒子轨迹3
			}

		}
		GetComponent <ParticleSystem>().SetParticles(_particleList,count);

	}

	Vector3 Bezier (Vector3 P0, Vector3 P2, float t)
	{
		// Places the control point at (P0 + P2) / 1.5. The quadratic curve returns P0 at t = 0 and
		// P2 at t = 1.
		Vector3 P1 = (P0 + P2) / 1.5f;
		Vector3 B = (1 - t) * ((1 - t) * P0 + t * P1) + t * ((1 - t) * P1 + t * P2);
		return B;
	}

}
