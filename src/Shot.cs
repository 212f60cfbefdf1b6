/*
 * Shots that touch another shot are removed, and a ball hit plays one of five sounds one time in
 * five.
 */
using UnityEngine;

public class Shot : MonoBehaviour {

    public AudioSource audioSource;
    public AudioClip[] SE;
	// Use this for initialization
	void Start () {
        audioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Shot")
        {
            Destroy(gameObject);
        }
        if (other.gameObject.tag == "Ball")
        {
            if (Random.Range(0, 5) == 0)
            {
                // Sounds come from SE indices 0 to 4.
                audioSource.PlayOneShot(SE[Random.Range(0, 5)]);
            }
        }
    }
}
