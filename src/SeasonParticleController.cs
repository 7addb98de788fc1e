/*
 * Matches the particle material to SeasonManager's season 1–4 and ties emission to its month.
 * Particles play while month is 2 and are cleared at month 0. Season 0 leaves whatever material is
 * already set.
 */
using UnityEngine;

public class SeasonParticleController : MonoBehaviour
{

    public SeasonManager sm;
    private ParticleSystem ps;

    public Material spring;
    public Material summer;
    public Material fall;
    public Material winter;
    private ParticleSystemRenderer particleRenderer;

    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        particleRenderer = GetComponent<ParticleSystemRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(sm.month == 2)
        {
            // Runs every frame during month 2, and Play on a system that is already playing
            // doesn't restart it.
            ps.Play();

        }

        if(sm.month == 0)
            ps.Clear();

        
        if (sm.season == 1)
        {
            particleRenderer.material = spring;
        }

        if(sm.season == 2)
        {
            particleRenderer.material = summer;
        }
        if (sm.season == 3)
        {
            particleRenderer.material = fall;
        }
        if (sm.season == 4)
        {
            particleRenderer.material = winter;
        }
    }
}
