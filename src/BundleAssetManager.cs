/*
 * Loads prefabs and sprites from asset bundles in the streaming assets folder and caches them so
 * repeat requests skip the disk. GetPrefab stores each bundle and its prefab under the same prefab
 * id, and UnloadBundels relies on that shared key: it first trims the prefab cache, then unloads
 * every bundle whose key no longer has a prefab. Workshop sprites keep one bundle per workshop
 * kind plus the last sprite returned. Match-3 tutorial sprites keep a single bundle that each
 * request replaces.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class BundleAssetManager : MonoBehaviour
{
    public const string MATCH3_TUTORIAL_SPRITE = "m3tutorial_";


    /// <summary>
    /// Holds the sprite for the type in currentWorkshopType; a call for any other type reloads it.
    /// </summary>
    protected Sprite workshopSprite;
    protected AssetBundle workshopStandartAssetBundle;
    protected AssetBundle workshopPremiumAssetBundle;
    protected WorkshopAnimator.WorkshopType currentWorkshopType;
    protected AssetBundle match3TutorialSpriteBundle;

    /// <summary>
    /// Keys match assetBundleList one to one, so the bundle for a prefab can be found and unloaded
    /// by the prefab id.
    /// </summary>
    protected Dictionary<string, GameObject> prefabList = new Dictionary<string, GameObject>();
    protected Dictionary<string, AssetBundle> assetBundleList = new Dictionary<string, AssetBundle>();

    private static BundleAssetManager instance;

    public static string BundleAssetPath
    {
        get
        {
            return UnityEngine.Application.streamingAssetsPath;
        }
    }

    public static BundleAssetManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Includes inactive objects; if none exist, instance stays null and the property
                // returns null.
                BundleAssetManager[] foundManager = Resources.FindObjectsOfTypeAll<BundleAssetManager>();
                if (foundManager.Length > 0)
                {
                    instance = foundManager[0];
                }
            }
            return instance;
        }
    }

    public static void UnloadUnusedPrefabs(bool _removeAll = false)
    {
        if (Instance) Instance.UnloadBundels(_removeAll);
    }

    protected void RemoveUnusedFromPrefabList()
    {
        List<string> usedPrefabKeys = new List<string>();
        // When the game data manager is absent, no keys are kept, so every cached prefab is
        // dropped.
        if (Singleton.Instance.IsGameDataManagerNotNull())
        {
            foreach (MachineState ms in Singleton.Instance.workshopState.machinesInsideList)
            {
                string key = ms.MachineDescription.PrefabId;
                if (!usedPrefabKeys.Contains(key))
                {
                    usedPrefabKeys.Add(key);
                }
            }
            foreach (ManState ms in Singleton.Instance.workshopState.workersInsideList)
            {
                string key = ms.ManDescription.PrefabId;
                if (!usedPrefabKeys.Contains(key))
                {
                    usedPrefabKeys.Add(key);
                }
            }
        }

        // Keys are gathered first because removing from a dictionary while enumerating it throws.
        List<string> removePrefabKeys = new List<string>();
        foreach (string key in prefabList.Keys)
        {
            if (!usedPrefabKeys.Contains(key))
            {
                removePrefabKeys.Add(key);
            }
        }
        foreach (string key in removePrefabKeys)
        {
            prefabList.Remove(key);
        }
    }

    protected void UnloadBundels(bool _removeAll = false)
    {
        if (_removeAll)
        {
            prefabList.Clear();
        }
        else
        {
            RemoveUnusedFromPrefabList();
        }

        List<string> removeAssetBundleKeys = new List<string>();
        foreach (string key in assetBundleList.Keys)
        {
            // A bundle survives only while its prefab is still cached under the same key.
            if (!prefabList.ContainsKey(key))
            {
                removeAssetBundleKeys.Add(key);

                AssetBundle val = assetBundleList[key];
                // Unload(true) also destroys assets already loaded from the bundle, so the prefab
                // must not be in use afterwards.
                val.Unload(true);
            }
        }
        foreach (string key in removeAssetBundleKeys)
        {
            assetBundleList.Remove(key);
        }
    }

    public GameObject GetPrefab(string _prefabId)
    {
        GameObject ret = null;

        if (prefabList.ContainsKey(_prefabId))
        {
            ret = prefabList[_prefabId];
        }
        else
        {
            // The file name is lowercased but the asset name is not, e.g. id "Lathe" reads file
            // "lathe" and asset "Lathe".
            string path = System.IO.Path.Combine(BundleAssetPath, _prefabId.ToLower());
            AssetBundle loadedBundle = AssetBundle.LoadFromFile(path);
            if (loadedBundle != null)
            {
                assetBundleList.Add(_prefabId, loadedBundle);
                ret = loadedBundle.LoadAsset<GameObject>(_prefabId);
                prefabList.Add(_prefabId, ret);
            }
            else
            {
                // Nothing is cached on failure, so the next call for this id tries the file again
                // and null is returned now.
                AnalyticsController.Instance.BundleErrorEvent(_prefabId);
            }
        }

        return ret;
    }

    public Sprite GetWorkshopSprite(WorkshopAnimator.WorkshopType _workshopType)
    {
        Sprite ret = null;
        // A cached sprite is reused only when it exists and the requested type matches the last
        // one.
        if (!workshopSprite || _workshopType != currentWorkshopType)
        {
            if (_workshopType == WorkshopAnimator.WorkshopType.workshoppremium)
            {
                if (!workshopPremiumAssetBundle)
                {
                    workshopPremiumAssetBundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(BundleAssetPath, _workshopType.ToString()));
                }
                // The enum name serves as both the bundle file name and the asset name inside it.
                ret = workshopPremiumAssetBundle.LoadAsset<Sprite>(_workshopType.ToString());
            }
            else
            {
                if (!workshopStandartAssetBundle)
                {
                    workshopStandartAssetBundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(BundleAssetPath, _workshopType.ToString()));
                }
                ret = workshopStandartAssetBundle.LoadAsset<Sprite>(_workshopType.ToString());
            }
            workshopSprite = ret;
        }
        else
        {
            ret = workshopSprite;
        }

        // Recorded even on a cache hit, since UnloadUnusedWorkshopSprite decides from it which
        // bundle to keep.
        currentWorkshopType = _workshopType;

        return ret;
    }

    public void UnloadUnusedWorkshopSprite()
    {
        // Keeps the bundle for the current type and frees the other; a type other than workshop
        // counts as premium here.
        if (currentWorkshopType == WorkshopAnimator.WorkshopType.workshop)
        {
            if (workshopPremiumAssetBundle)
            {
                workshopPremiumAssetBundle.Unload(true);
                workshopPremiumAssetBundle = null;
            }
        }
        else
        {
            if (workshopStandartAssetBundle)
            {
                workshopStandartAssetBundle.Unload(true);
                workshopStandartAssetBundle = null;
            }
        }
    }

    public Sprite GetMatch3TutorialSprite(int _num)
    {
        Sprite ret = null;
        // Unloading with true destroys the sprite returned by the previous call.
        if (match3TutorialSpriteBundle)
        {
            match3TutorialSpriteBundle.Unload(true);
        }
        // The same name is used as the bundle file and the asset inside it.
        string spriteName = MATCH3_TUTORIAL_SPRITE + Singleton.Int2Str(_num);
        match3TutorialSpriteBundle = AssetBundle.LoadFromFile(System.IO.Path.Combine(BundleAssetPath, spriteName));
        // If the file can't be loaded, the field is null and the method returns null.
        if (match3TutorialSpriteBundle)
        {
            ret = match3TutorialSpriteBundle.LoadAsset<Sprite>(spriteName);
        }
        return ret;
    }

    public void UnloadMatch3TutorialSprite()
    {
        // Also destroys the sprite last returned by GetMatch3TutorialSprite.
        if (match3TutorialSpriteBundle)
        {
            match3TutorialSpriteBundle.Unload(true);
            match3TutorialSpriteBundle = null;
        }
    }
}
