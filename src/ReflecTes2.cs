using UnityEngine;

public class ReflecTes2 : MonoBehaviour {

	private Vector3 baseCol;
	private Vector3 minusVi;
	
	private Vector3 vf;

	private Vector3 n;

	// Use this for initialization
	void Start () {
		//山の傾き
		baseCol = new Vector3(5f, 2f);
		
		//球の運動ベクトル
		minusVi = new Vector3(-5f, 3f);
		
		// Normal perpendicular to the slope (5,2), giving (-2,5) normalized.
		n = new Vector3(-baseCol.y, baseCol.x).normalized;
		// Reflects the incoming (5,-3) off that normal, giving about (1.55, 5.62).
		vf = Vector3.Reflect(-minusVi, n);
	}
	
	// Update is called once per frame
	void Update () {
		Debug.DrawLine(Vector3.zero, baseCol, Color.yellow);
		Debug.DrawLine(Vector3.zero, minusVi, Color.green);
		Debug.DrawLine(Vector3.zero, n, Color.blue);
		Debug.DrawLine(Vector3.zero, vf, Color.red);
	}
}
