using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
        public static SoundManager instance = null;

        public AudioSource efxSource;
        public AudioSource musicSource;

        public AudioClip ButtonClickSound;
        public AudioClip BGMusic;
        
        
        public AudioClip DestructionObjectSounds;

        public AudioClip TreasureSound;
        public AudioClip SPTreasureSound;
        
        
        public AudioClip WinningSound;
        public AudioClip LosingSound;
        

        public float lowPitchRange = .95f;
        public float highPitchRange = 1.05f;

        void Awake()
        {
            if (instance == null)
                instance = this;
            else if (instance != this)
                Destroy(gameObject);
            DontDestroyOnLoad(gameObject);

            if (!PlayerPrefsManager.IsSoundOn())
            {
                ToggleSoundSettings(false);
            }
        }

        public void PlayButtonClickAudio()
        {
            if (PlayerPrefsManager.IsSoundOn())
            {
                Debug.Log("Sound Should Play");
                PlaySingle(ButtonClickSound);
            }
            else if (!PlayerPrefsManager.IsSoundOn())
            {
                Debug.Log("Sound is Set Off");

            }
            else
            {
                Debug.Log("SOME OTHER PROBELMS");
            }

        }
        
        public void ToggleSoundSettings(bool on)
        {
            if (on)
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;

            }
        }

        public void PlaySingle(AudioClip clip)
        {
                if(PlayerPrefsManager.IsSoundOn())
                {
                    //Set the clip of our efxSource audio source to the clip passed in as a parameter.
                    efxSource.clip = clip;

                    //Play the clip.
                    efxSource.Play();
                }
                else
                {
                Debug.Log("Sound is Set Off");

                }
        }

        public void RandomizeSfx(params AudioClip[] clips)
        {
            if (PlayerPrefsManager.IsSoundOn())
            {


                //Generate a random number between 0 and the length of our array of clips passed in.
                int randomIndex = Random.Range(0, clips.Length);

                //Choose a random pitch to play back our clip at between our high and low pitch ranges.
                float randomPitch = Random.Range(lowPitchRange, highPitchRange);

                //Set the pitch of the audio source to the randomly chosen pitch.
                efxSource.pitch = randomPitch;

                //Set the clip to the clip at our randomly chosen index.
                efxSource.clip = clips[randomIndex];

                //Play the clip.
                efxSource.Play();
            }
            else
            {
                Debug.Log("Sound is Set Off");

            }
        }

        public void PlayMusic(bool on)
        {
            if (on)
            {
                if (PlayerPrefsManager.IsMusicOn() )
                {
                    if(BGMusic != null)
                    {
                        musicSource.clip = BGMusic;
                        musicSource.loop = true;
                        musicSource.Play();
                    }
                    else
                    {
                        musicSource.Stop();
                    }


                }
                else
                {
                    musicSource.Stop();
                }
                

            }
            else
            {
                musicSource.Stop();
            }
        }
}
