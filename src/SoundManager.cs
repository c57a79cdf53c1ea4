/*
 * Plays named sound effects and footsteps through AudioSources, keeping one static instance; a
 * later copy destroys itself. Play finds the first Sounds entry whose name matches exactly and
 * plays its clip as a one-shot on footSource at that entry's volume and pitch. LevelFail plays
 * "gameover".
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [System.Serializable]
    public class Sounds
    {
        public string name;
        public string Description;
        public float volume;
        public float pitch;
        public AudioClip clip;
    }

    public static SoundManager instance;

    public Sounds[] sounds;
    public AudioSource musicSource;
    public AudioSource source;
    public AudioSource footSource;
    public AudioClip[] footStepsSound;


    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }
    

    void OnEnable()
    {
        EventsManager.LevelFail += GameOverSound;
    }

    void GameOverSound()
    {
        Play("gameover");
    }

    void OnDisable()
    {
        EventsManager.LevelFail -= GameOverSound;
    }
    
    
    public void PlayRandomFootStepSound()
    {
        // The integer Random.Range excludes its maximum, so four clips give indices 0 to 3.
        int range = Random.Range(0, footStepsSound.Length);
        AudioClip clip = footStepsSound[range];
        // Pitch goes back to 1 because Play may have left footSource at another sound's pitch.
        footSource.pitch = 1;
        footSource.PlayOneShot(clip);
    }

   

    void PlayAlertWhistle()
    {
        Play("alert");
    }
    public void Play(string sound)
    {
        Debug.Log(sound);
        Sounds getSound = System.Array.Find(sounds, item => item.name == sound);
        source.volume = getSound.volume;
        source.pitch = getSound.pitch;
        footSource.pitch = getSound.pitch;
        // PlayOneShot overlaps any clip already sounding on footSource. source only receives the
        // volume and pitch settings here.
        footSource.PlayOneShot(getSound.clip, getSound.volume);
    }

    public void PlayVfxUpgrade()
    {
        Sounds sound = System.Array.Find(sounds, item => item.name == "upgrade");
        // Replaces source's clip and restarts it, cutting off anything source was playing.
        source.clip = sound.clip;
        source.volume = sound.volume;
        source.Play();
    }
}
