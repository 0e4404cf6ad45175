/*
 * Drives the beam visuals. A transition value ramps toward 1 while active and toward 0 otherwise,
 * and it scales the circles, the beam width and the audio volume together. While almostOver or
 * inactive the sprites blink. Once transition reaches 0, an end sound plays and the object
 * disables itself. Activate(true) must be called to bring it back, since a disabled object gets no
 * Update.
 */
using UnityEngine;

public class Cannon : MonoBehaviour
{
    public float capacity;
    public float appearSpeed = 0.05f;
    public float disappearSpeed = 0.1f;
    public SpriteRenderer[] SR;
    public Material material;
    public AudioSource audioSource;

    public bool active;
    public bool almostOver;

    public Ship ship;

    public Transform circles;
    public Transform beam;

    float transition;
    float blinking;

    // Start is called before the first frame update
    void Start()
    {
        circles.localScale = Vector3.zero;
        beam.localScale = new Vector3(0f, 1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            transition += appearSpeed * Global.gameSpeed;
        }
        else
        {
            transition -= disappearSpeed * Global.gameSpeed;
        }
        // With appearSpeed 0.05 at gameSpeed 1, going from 0 to full takes 20 frames; with
        // disappearSpeed 0.1, going back takes 10.
        transition = Mathf.Clamp(transition, 0f, 1f);
        circles.localScale = Vector3.one * transition;
        beam.localScale = new Vector3(transition, 1f, 1f);
        audioSource.volume = transition;

        if (almostOver || !active)
        {
            blinking += 0.5f * Global.gameSpeed;
            for (int i = 0; i < SR.Length; i++)
            {
                // Alpha is (1 - sin(blinking)) * 0.5, which swings between 0 and 1 and is 0.5 when
                // blinking is 0.
                SR[i].color = new Color(SR[i].color.r, SR[i].color.g, SR[i].color.b, (1f - Mathf.Sin(blinking)) * 0.5f);
            }
        }
        // Activate resets transition to 0, but the increment above runs first, so an active cannon
        // moves past 0 on its first update whenever gameSpeed is positive.
        if (transition <= 0f)
        {
            transition = 0f;
            ship.audioSource.PlayOneShot(AudioManager.Instance.soundsNames["Game_Beam_End"]);
            gameObject.SetActive(false);
        }
    }

    public void Activate(bool active)
    {
        this.active = active;
        if (active)
        {
            gameObject.SetActive(true);
            // Restarts the blink phase and the ramp, and restores the full alpha that an earlier
            // blink may have left lowered.
            blinking = 0f;
            transition = 0f;
            for (int i = 0; i < SR.Length; i++)
            {
                SR[i].color = new Color(SR[i].color.r, SR[i].color.g, SR[i].color.b, 1f);
            }
        }
        else
        {
        }
    }
}
