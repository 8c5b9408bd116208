/*
 * Controls one ParticleSystem: either a one-off burst of a chosen count, or looped playback until
 * StopEmission.
 */
using UnityEngine;

public class ParticlesPlayer : MonoBehaviour
{
    public ParticleSystem particles; // Tham chiếu tới hệ thống hạt
    public void ShowParticles(int count = 10)
    {
        // Emits count particles immediately, 10 by default.
        particles.Emit(count);
    }

    public void StartContinuousEmission()
    {
        particles.loop = true;
        particles.Play();
    }

    public void StopEmission()
    {
        particles.loop = false;
        particles.Stop();
    }
}
