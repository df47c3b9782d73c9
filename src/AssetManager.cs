/*
 * Builds static name-keyed lookups of prefabs, materials and audio clip sets from the inspector
 * arrays when the component starts. Any script can then use them through the static methods.
 * createAsset instantiates a registered prefab and getMaterial returns a material. playSound and
 * PlayClip each spawn a temporary GameObject with an AudioSource that plays once and destroys
 * itself after the clip's length. The lookups are filled in Start, so the static methods find
 * nothing before then, and an unknown name yields null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetManager : MonoBehaviour {

    public Asset[] assets;
    public AssetMaterial[] materials;
    public AssetAudio[] audioclips;

    [System.Serializable]
    public struct Asset {
        public string name;
        public GameObject prefab;
        public bool pool;
    }
    [System.Serializable]
    public struct AssetAudio {
        public string name;
        public bool isContinious;
        [System.NonSerialized]
        public int index;
        public AudioClip[] prefab;
    }
    [System.Serializable]
    public struct AssetMaterial {
        public string name;
        public Material prefab;
    }



    /// <summary>
    /// These are static, so entries outlive this component and scene reloads; a name already
    /// present is skipped, so the first registration of a name wins.
    /// </summary>
    static Dictionary<string, Asset> dic = new Dictionary<string, Asset>();
    static Dictionary<string, Material> mats = new Dictionary<string, Material>();
    static Dictionary<string, AssetAudio> clips = new Dictionary<string, AssetAudio>();

    void Start() {
        foreach(var item in assets) {
            if(!dic.ContainsKey(item.name) && name!=string.Empty) {
                dic.Add(item.name, item);
            }
        }
        foreach(var item in materials) {
            if(!mats.ContainsKey(item.name) && name!=string.Empty) {
                mats.Add(item.name, item.prefab);
            }
        }
        foreach(var item in audioclips) {
            if(!clips.ContainsKey(item.name) && name!=string.Empty) {
                clips.Add(item.name, item);
            }
        }
        
        assets = null;
    }


	// Update is called once per frame
	void Update () {
	
	}

    public static GameObject createAsset(string name, Vector3 position = new Vector3()) {
        if(dic.ContainsKey(name)) {
            return Instantiate(dic[name].prefab, position, Quaternion.identity) as GameObject;
        }
        return null;
    }

    public static Material getMaterial(string name, Vector3 position = new Vector3()) {
        if(mats.ContainsKey(name)) {
            return mats[name];
        }
        return null;
    }

    public static GameObject playSound(string name, Vector3 position = new Vector3(), bool ignorepause=false) {
        if(clips.ContainsKey(name)) {
            var g = new GameObject("One Shoot");
            var s = g.AddComponent<AudioSource>();
            s.ignoreListenerPause = ignorepause;
            var clip = clips[name];
            var p = clip.prefab;
            // Continuous sets cycle through their clips in order, while other sets pick one at
            // random, since the int Random.Range excludes its upper bound.
            if(clip.isContinious) {
                // The index wraps around the set: with 3 clips and index 4, 4 % 3 = 1 picks the
                // second clip.
                s.clip = p[clip.index % p.Length];
                clip.index++;
                // AssetAudio is a struct, so clip is a copy; the advanced index must be written
                // back into the dictionary or the next call would repeat the same clip.
                clips[name] = clip;
            }
            else
                s.clip = p[UnityEngine.Random.Range(0, p.Length)];

            s.minDistance = 10;
            g.transform.position = position;
            s.Play();

            // The temporary object lives exactly as long as the chosen clip, so callers get a
            // handle that disappears on its own.
            Destroy(g, s.clip.length);
            return g;
        }
        return null;
    }
    
    public static GameObject PlayClip(AudioClip name, Vector3 position = new Vector3()) {
        var g = new GameObject("One Shoot");
        var s = g.AddComponent<AudioSource>();
        s.clip = name;
        s.minDistance = 10;
        g.transform.position = position;
        s.Play();
        
        Destroy(g, s.clip.length);
        return g;
    }
}
