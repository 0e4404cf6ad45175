/*
 * Toggles the static trailer flag each time the SuperHardMode button goes down, playing a
 * different voice line for on and for off. Start clears the flag.
 */
using UnityEngine;

public class ForTrailer : MonoBehaviour
{
    public static bool trailer = false;
    // Start is called before the first frame update
    void Start()
    {
        trailer = false;
    }
    public void Update()
    {
        if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("SuperHardMode"))
        {
            trailer = !trailer;
            if (trailer)
            {
                AudioManager.Instance.PlaySound("Voice_BanishThem");
            }
            else
            {
                AudioManager.Instance.PlaySound("Voice_GodSpeed");
            }
        }
    }
}
