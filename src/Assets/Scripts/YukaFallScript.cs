/*
 * Drops a floor piece once a Player-tagged body rests on it from above, by making its Rigidbody2D
 * non-kinematic. ResetYuka restores the start position and the kinematic state so it can fall
 * again.
 */
using UnityEngine;

public class YukaFallScript : MonoBehaviour
{

	// Use this for initialization
	void Start()
    {
        InitPos = this.gameObject.transform.localPosition;
        FallFlg = false;
	}
    public void ResetYuka()
    {
        this.gameObject.transform.localPosition = InitPos;
        this.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        FallFlg = false;
    }

    private Vector3 InitPos;
    private bool FallFlg;

    void OnCollisionStay2D(Collision2D collision)
    {
        if(FallFlg == false)
        {
            if(collision.gameObject.tag == "Player")
            {
                //位置の比較が出来る
                if (collision.transform.position.y >= this.gameObject.transform.position.y)
                {
                    this.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
                    FallFlg = true;
                }
            }
        }
    }

}
