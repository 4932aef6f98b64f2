/*
 * Keeps one music player alive across scene loads: the first instance to wake is kept and made
 * persistent, and any later one destroys its game object. It plays the first clip once, then
 * switches to the second clip on loop as soon as the source stops, so audios needs at least two
 * entries.
 */
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    private static BGMManager _instance;

    public static BGMManager instance{
        get{
            // Falls back to a scene search when read before any Awake has set the instance.
            if(_instance == null){
                _instance = FindObjectOfType<BGMManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    
    public AudioClip[] audios;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<AudioSource>().clip = audios[0];
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().Play();
    }

    void Awake(){
        if(_instance == null){
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else{
            if(this != _instance){
                Destroy(this.gameObject);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<AudioSource>().isPlaying == false){
            GetComponent<AudioSource>().clip = audios[1];
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }
    }
}
