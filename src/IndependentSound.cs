/*
 * Sets the attached AudioSource's volume every frame to sound volume × master volume ×
 * multiplyVolume, so settings changes take effect at once.
 */
using UnityEngine;

public class IndependentSound : MonoBehaviour
{
    [Range(0f, 1f)]
    public float multiplyVolume = 1f;

    private AudioSource mySource;

    private void Awake()
    {
        mySource = GetComponent<AudioSource>();
    }

    private void Update()
    {
        mySource.volume = SystemSaveSettings.instance.soundVolume * multiplyVolume * SystemSaveSettings.instance.masterVolume;
    }
}
