/*
 * Four and a half seconds after it starts, spawns the explosion and dollar particle prefabs at
 * this object's x and y, with a z one less than the player's.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickCashParticle : MonoBehaviour {
    public GameObject explosionParticle;
    public GameObject dolarParticle;
    // Use this for initialization
    void Start () {
        Invoke("Explosion", 4.5f);
	}
    private void Explosion()
    {
        Vector3 pos = new Vector3(0, 0, 0);
        pos.x = transform.position.x;
        pos.y = transform.position.y;
        pos.z = GameManager.Instance.backGround.GetComponent<BackGround>().player.transform.position.z - 1;
        Instantiate(explosionParticle, pos, Quaternion.Euler(0, 0, 0));
        Instantiate(dolarParticle, pos, Quaternion.Euler(0, 0, 0));
        
    }
}
