// EduUtils.Sound: one sound manager with named volume layers. Play starts an AudioSource on its
// own object at the layer's volume.
using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    public class SoundManager
    {
        private static SoundManager instance;

        private readonly Dictionary<string, SoundLayer> layers = new Dictionary<string, SoundLayer>();

        private SoundManager()
        {
            ResetLayers();
        }

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new SoundManager();
            }
            return instance;
        }

        /// <summary>Starts the manager afresh: the layers back at volume 1. Sounds already playing go
        /// on at the volume they were started with.</summary>
        public static void reset()
        {
            if (instance == null)
            {
                return;
            }
            instance.ResetLayers();
        }

        public SoundClip addSound(AudioClip clip, string layer)
        {
            getLayerByName(layer);
            return new SoundClip(clip, layer);
        }

        /// <summary>The layer of that name; an unknown name makes a new layer at volume 1.</summary>
        public SoundLayer getLayerByName(string name)
        {
            if (!layers.TryGetValue(name, out var layer))
            {
                layer = new SoundLayer();
                layers[name] = layer;
            }
            return layer;
        }

        public AudibleSound Play(SoundClip sound)
        {
            var layer = getLayerByName(sound.Layer);
            layer.DropFinished();
            var go = new GameObject("Sound " + (sound.Clip != null ? sound.Clip.name : "(none)"));
            var source = go.AddComponent<AudioSource>();
            source.clip = sound.Clip;
            source.volume = layer.Volume;
            source.Play();
            var playing = new AudibleSound(sound, source);
            layer.sounds.Add(playing);
            return playing;
        }

        public void StopAll()
        {
            foreach (var layer in layers.Values)
            {
                foreach (var playing in layer.sounds)
                {
                    playing.Stop();
                }
                layer.sounds.Clear();
            }
        }

        private void ResetLayers()
        {
            layers.Clear();
            foreach (var name in new[] { "BACKGROUND", "SFX", "VOICE" })
            {
                layers[name] = new SoundLayer();
            }
        }
    }

    /// <summary>A named volume; changing it changes the sounds playing on it.</summary>
    public class SoundLayer
    {
        private float volume = 1f;
        internal readonly List<AudibleSound> sounds = new List<AudibleSound>();

        public float Volume
        {
            get { return volume; }
            set
            {
                volume = value;
                foreach (var playing in sounds)
                {
                    playing.Source.volume = value;
                }
            }
        }

        internal void DropFinished()
        {
            foreach (var finished in sounds.FindAll(s => !s.IsPlaying))
            {
                finished.Stop();
                sounds.Remove(finished);
            }
        }
    }

    /// <summary>A clip registered on a layer.</summary>
    public class SoundClip
    {
        public SoundClip(AudioClip clip, string layer)
        {
            Clip = clip;
            Layer = layer;
        }

        public AudioClip Clip { get; }
        public string Layer { get; }

        /// <summary>The clip's length in seconds.</summary>
        public float Length => Clip != null ? Clip.length : 0f;
    }

    /// <summary>One playing of a SoundClip.</summary>
    public class AudibleSound
    {
        public AudibleSound(SoundClip sound, AudioSource source)
        {
            Sound = sound;
            Source = source;
        }

        public SoundClip Sound { get; }
        public AudioSource Source { get; }

        public bool loop
        {
            get { return Source.loop; }
            set { Source.loop = value; }
        }

        public bool IsPlaying => Source != null && Source.isPlaying;

        /// <summary>Stops the sound and removes its object; harmless once it has ended.</summary>
        public void Stop()
        {
            if (Source == null)
            {
                return;
            }
            Source.Stop();
            Object.Destroy(Source.gameObject);
        }
    }
}
