/*
 * Hides the player model until a short delay after the first frame, keeping the joystick
 * background hidden for that 0.1 seconds too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpawn : MonoBehaviour
{
    [SerializeField]
    private Renderer _renderer;
    void Awake()
    {
        _renderer.enabled = false;
    }
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        Joystik.instance.bgCircle.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1F);
        _renderer.enabled = true;
        Joystik.instance.bgCircle.gameObject.SetActive(true);
    }
}
