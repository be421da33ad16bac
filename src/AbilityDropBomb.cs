/*
 * BOMBB acts only on a frame where Fire1 was pressed. It stores the cursor's world x and y in
 * mousePosition and calls DropBomb. DropBomb spawns bulletPrefab at firePoint and logs target only
 * if the clone has a Misille component.
 */
using UnityEngine;
using UnityEngine.UI;
public class AbilityDropBomb : MonoBehaviour {

	Transform target;
	public GameObject bulletPrefab;
	public Transform firePoint;
	public Vector2 mousePosition;
	Camera cam;
	// Use this for initialization
	void Start () {
		cam= Camera.main;
	}
	public void BOMBB()
    {
		if (Input.GetButtonDown("Fire1"))
		{
			mousePosition = new Vector2 (Camera.main.ScreenToWorldPoint (Input.mousePosition).x, Camera.main.ScreenToWorldPoint (Input.mousePosition).y);
			Debug.Log ("Mousepos" + mousePosition);
			DropBomb ();	


		}
	}
	public void DropBomb()
    {
		GameObject bomb = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
		Misille missile = bomb.GetComponent<Misille>();
		if (missile != null)
		{
			Debug.Log("target" + target);
		}

	}
}
