/*
 * Pooled label whose text fades out after spawning; it destroys its game object after lifeTime
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopUpText : PoolableObject {
    public Text text;
    public float time;
    public float lifeTime = 1f;

    public override void OnSpawn()
    {
        time = 0;
        StartCoroutine(Delete());
    }
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Advances by lifeTime/60 per frame, so at gameSpeed 1 the alpha reaches zero after 60
        // frames. WaitForSeconds in Delete is timed separately.
        time += lifeTime / 60f * Global.gameSpeed;
        text.color = new Color(1, 1, 1, 1 - time / lifeTime);
    }
    IEnumerator Delete()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
}
