/*
 * Animates a projector as an expanding then shrinking sound ring and alerts enemies inside it each
 * frame.
 */
using UnityEngine;

public class ProjectorSound : MonoBehaviour
{
    Projector sound;
    bool start;
    bool disable;
    [SerializeField]
    private float speedSound = 1F;

    void Start()
    {
        sound = GetComponent<Projector>();
        start = true;
        // Overrides the inspector value, so the ring always lerps at rate 2.
        speedSound = 2;
    }

    /// <summary>
    /// The wave grows toward size 5. From 4.5 on it shrinks toward 0, and it disables itself once
    /// it is back under 0.5, where its sphere no longer reaches anyone.
    /// </summary>
    void Update()
    {
        if (start)
        {
            sound.orthographicSize = Mathf.Lerp(sound.orthographicSize, 5, Time.deltaTime * speedSound);
        } else
        {
            sound.orthographicSize = Mathf.Lerp(sound.orthographicSize, 0, Time.deltaTime * speedSound);
        }
        if (sound.orthographicSize >= 4.5F)
        {
            start = false;
            disable = true;
        }
        if (sound.orthographicSize <= 0.5F && disable) gameObject.SetActive(false);
        // Keeps the projector pointing straight down whatever the parent's rotation.
        transform.rotation = Quaternion.Euler(90, 0, 0);
        SizeSphereSound(sound.orthographicSize);
    }

    /// <summary>
    /// The radius is the ring size minus 0.5, so at size 5 enemies within 4.5 react; each one calls
    /// Find toward the ring's centre with 6 and adds a SoundWave score every frame it stays inside.
    /// </summary>
    private void SizeSphereSound(float _size)
    {
        Collider[] _col = Physics.OverlapSphere(transform.position, _size - 0.5F, PlayerController.instance.targetMask);
        for (int i = 0; i < _col.Length; i++)
        {
            if (_col[i].GetComponent<EnemyController>() != null)
            {
                _col[i].GetComponent<EnemyController>().Find(transform.position, 6);
                ScoreLevel.SetShadowScore(ScoreLevel.TypeShadowScore.SoundWave, false);
            }
        }
    }
}
