/*
 * Groups audio sources and sound instances. RandomSource picks a source with equal odds, since the
 * int Random.Range excludes its maximum, and returns null when the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundGroup
{
    public List<AudioSource> sources;
    public List<SoundInstance> instances;

    public SoundGroup () {
        sources = new List<AudioSource>();
        instances = new List<SoundInstance>();
    }

    public AudioSource RandomSource ()
    {
        if (sources.Count > 0)
            return sources[Random.Range(0, sources.Count)];
        else return null;
    }
}
