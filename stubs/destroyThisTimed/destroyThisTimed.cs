// Stand-in for the effect packs' destroyThisTimed script: destroys its object destroyTime seconds after it starts, counted while enabled.
using UnityEngine;

public class destroyThisTimed : MonoBehaviour
{
	public float destroyTime = 5f;
	float keika;

	void Update()
	{
		keika += Time.deltaTime;
		if (keika >= destroyTime)
		{
			Destroy(gameObject);
		}
	}
}
