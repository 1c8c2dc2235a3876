/*
 * A singleton that holds shared sprites, the scene managers and the character list. Awake also
 * builds a ring of 100 particles from PF_Particle. Propel hands each burst to the next particle in
 * turn, so after 100 calls the oldest particle is restarted even if it is still flying.
 */
using UnityEngine;

public class ResourceManager : MonoSingleton<ResourceManager>
{
    public Sprite[] Numbers;
    public Sprite[] Clouds;

    public GameManager GameManagers;
    public UIManager UIManagers;
    public UIBackground UIBackgrounds;
    public GameObject FloorsAndTouchArea;
    public Background Backgrounds;

    public Character[] CharList;

    public GameObject PF_Particle;
    public ParticleCS[] Particles;
    private int NowParticle;
    private int MaxParticle = 100;

    void Awake()
    {
        Particles = new ParticleCS[MaxParticle];
        for (int i = 0; i < MaxParticle; i++)
        {
            Particles[i] = Instantiate(PF_Particle).GetComponent<ParticleCS>();
        }
    }

    public void Propel (Vector2 Pos, Vector2 Velocity)
    {
        Particles[NowParticle].StartParticle(Pos, Velocity);
        // Wraps 99 back to 0.
        NowParticle = NowParticle + 1 >= MaxParticle ? 0 : NowParticle + 1;
    }

}
