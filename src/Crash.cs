/*
 * Handles a wrecked object: Start plays Sounds[5], mutes it per GameControl.Sfx and runs Menus,
 * which removes the ScreenHUD object after 0.5 s and spawns the crash menu 3 s later. Entering
 * water spawns one splash, hard hits play a random clip, and touching a hide-tagged object
 * destroys this one after 2 s.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Crash : MonoBehaviour
{
    public AudioClip[] Sounds;
    public Transform Splash;

    private bool tibum;
    public Transform CrashMenuPref;

    public virtual void OnTriggerEnter(Collider other) {
        if (other.tag == "water" && !tibum) {
            // The splash uses the parent's x and z at a fixed water height; tibum limits it to one
            // per object.
            UnityEngine.Object.Instantiate(Splash, new Vector3(transform.parent.position.x, 72.04719f, transform.parent.position.z), Quaternion.identity);
            tibum = true;
            transform.tag = "JustLook";
        }
    }

    public virtual void OnCollisionEnter(Collision collision) {
        if (!(collision.relativeVelocity.magnitude <= 8f) && !this.GetComponent<AudioSource>().isPlaying) {
            // Impacts faster than 8 pick one of clips 0 to 4, and only when nothing is already
            // playing.
            this.GetComponent<AudioSource>().clip = this.Sounds[UnityEngine.Random.Range(0, 5)];
            this.GetComponent<AudioSource>().Play();
        }
        if (collision.transform.tag != "hide")
            return;
        UnityEngine.Object.Destroy(this.gameObject, 2f);
    }

    public virtual void Start() {
        this.GetComponent<AudioSource>().clip = this.Sounds[5];
        this.GetComponent<AudioSource>().Play();
        this.StartCoroutine(this.Menus());
        this.GetComponent<AudioSource>().mute = GameControl.Sfx;
    }

    public IEnumerator Menus() {
        GameObject removeObject = GameObject.FindGameObjectWithTag("ScreenHUD");
        yield return new WaitForSeconds(0.5f);
        UnityEngine.Object.Destroy(removeObject);
        yield return new WaitForSeconds(3f);
        UnityEngine.Object.Instantiate(this.CrashMenuPref);
    }
}
