/*
 * Drives a settings menu Animator by keeping an open or closed flag and sending it to the
 * animator's Active bool each time the menu status is set.
 */
using UnityEngine;

public class SettingsAnimation : MonoBehaviour
{
    Animator SttngAnim;
    bool ActiveSttng = false;

    private void Start()
    {
        SttngAnim = GetComponent<Animator>();
    }

    /// <summary>
    /// Status 0 toggles the flag, 1 sets it, 2 clears it; any other value leaves it unchanged but
    /// still sends it again. Start must run first so the Animator is cached.
    /// </summary>
    public void SetStatusSettingsMenu(int Status)
    {
        switch (Status)
        {
            case 0: // Reverse
                {
                    ActiveSttng = !ActiveSttng;
                    break;
                }
            case 1:
                {
                    ActiveSttng = true;
                    break;
                }
            case 2:
                {
                    ActiveSttng = false;
                    break;
                }
        }

        SttngAnim.SetBool("Active", ActiveSttng);
    }
}
