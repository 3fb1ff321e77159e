/*
 * Lets a grass object be switched on and off by clicks while the linked WoodRotate allows clicks,
 * and ties its collider mode to that switch. A click flips the enabled flag of its _2dxFX_ColorRGB
 * component. Update copies that flag to the BoxCollider2D each frame: trigger while enabled, solid
 * while disabled. WoodRotate.doGame calls backTheAlpha to switch the grass back on when a level is
 * shown.
 */
using UnityEngine;

using EduUtils.Events;
using EduUtils.Sound;

public class GrassBehavior : MonoBehaviour
{
    public WoodRotate reference;

    public AudioClip clickFX;

    SoundManager sManager;
    SoundClip clickFXClip;


    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        clickFXClip = sManager.addSound(clickFX, "SFX");


        // GetOrAddComponent reuses an existing MouseEventSystem rather than adding a second one.
        gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += showOrHide;
        gameObject.GetComponent<_2dxFX_ColorRGB>().enabled = true;
        gameObject.GetComponent<BoxCollider2D>().isTrigger = true;


    }

    void showOrHide(GameObject target, MouseEventType type)
    {

        if(type == MouseEventType.Click)
        {
            // Clicks are ignored while WoodRotate has canClick false, such as during its fades
            // between rounds.
            if(reference.canClick == true)
            {
                sManager.Play(clickFXClip);
                if (target.GetComponent<_2dxFX_ColorRGB>().enabled == true)
                {
                    target.GetComponent<_2dxFX_ColorRGB>().enabled = false;
                }
                else
                {
                    target.GetComponent<_2dxFX_ColorRGB>().enabled = true;
                }
            }
        }
    }

    public void backTheAlpha()
    {
        gameObject.GetComponent<_2dxFX_ColorRGB>().enabled = true;
    }

    void Update()
    {
        // The collider follows the effect flag here rather than in showOrHide, so a toggle takes
        // effect on the next frame.
        if (gameObject.GetComponent<_2dxFX_ColorRGB>().enabled == true)
        {
            gameObject.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        else
        {
            gameObject.GetComponent<BoxCollider2D>().isTrigger = false;
        }
    }
}
