/*
 * Keeps this object on Ball every frame; while NumberShow is set, it shows DummyBall at the same
 * x, 200 units further along z and at DummyBall's own height, and otherwise hides it.
 */
using UnityEngine;

public class NumberCollider : MonoBehaviour 
{
	public GameObject Ball;
	
	public GameObject DummyBall;
	
	public bool NumberShow;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = Ball.transform.position;
		
		if(NumberShow)
		{
			DummyBall.transform.position = new Vector3(transform.position.x,
				DummyBall.transform.position.y, 
					transform.position.z+200);
			DummyBall.SetActive(true);
		}
		else
		{
			DummyBall.SetActive(false);
		}
	}
}
