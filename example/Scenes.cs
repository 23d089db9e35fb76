/*
 * BuildPersistent makes a host object that carries this component, plus a fixed set of singletons,
 * each kept across level loads. Because the host survives every load, its OnLevelWasLoaded runs on
 * each level, builds the screen that level needs and stores it in screen. Make, Child, Hidden and
 * Fighter are the shared builders. A screen's fields are wired first, and the parts it shows later
 * are hidden last.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the part that the scene files would: builds the persistent objects, then each screen's
/// objects when its level is loaded, its fields wired with blank objects. Other levels are empty.
/// </summary>
public class Scenes : MonoBehaviour
{
    /// <summary>The open screen: the one that a line without a type goes to.</summary>
    public static MonoBehaviour screen;

    public static void BuildPersistent()
    {
        // While LockScene.Instance is set, the call ends here, so repeating it builds no second
        // host or second set of singletons.
        if (LockScene.Instance != null)
        {
            return;
        }
        GameObject host = new GameObject("Host");
        // This component is what receives OnLevelWasLoaded below. Without the DontDestroyOnLoad
        // after it, the host and the per-level building would end at the first level change.
        host.AddComponent<Scenes>();
        DontDestroyOnLoad(host);
        Persistent<LockScene>().SetActive(false);
        Persistent<ThreadControl>();
        Persistent<ThongBao>().SetActive(false);
        Persistent<SoundManager>().AddComponent<AudioSource>();
        Persistent<EnergyCount>();
        Persistent<LoadAssetFromAssetBundle>();
    }

    private static GameObject Persistent<T>() where T : Component
    {
        GameObject go = Make<T>().gameObject;
        DontDestroyOnLoad(go);
        return go;
    }

    // A scene object: a copy of the blank prefab of that component, named as the type.
    private static T Make<T>() where T : Component
    {
        // Resources.Load looks the prefab up by the type's name, for example WarClanScreen. The
        // copy comes back as the component itself, and renaming it drops the (Clone) suffix.
        T made = (T)Instantiate(Resources.Load(typeof(T).Name, typeof(T)));
        made.name = typeof(T).Name;
        return made;
    }

    private static T Child<T>(Component parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    private static T[] Hidden<T>(Component parent, string name) where T : Component
    {
        // There are always three children, for example spawnATT0 to spawnATT2, and all three are
        // hidden before the array is returned.
        T[] made = Enumerable.Range(0, 3).Select(i => Child<T>(parent, name + i)).ToArray();
        foreach (T part in made)
        {
            part.gameObject.SetActive(false);
        }
        return made;
    }

    // A fighter prefab: an animator with the "name" label above it.
    private static tk2dSpriteAnimator Fighter(string name)
    {
        // The label goes under the loaded prefab itself, not under a copy, so every fighter later
        // copied from that prefab carries the name child.
        tk2dSpriteAnimator prefab = (tk2dSpriteAnimator)Resources.Load(name, typeof(tk2dSpriteAnimator));
        Child<tk2dTextMesh>(prefab, "name");
        return prefab;
    }

    private void OnLevelWasLoaded(int level)
    {
        // Cleared first, so a level other than these two leaves screen null rather than pointing
        // at the screen of the level before.
        screen = null;
        if (Application.loadedLevelName == "WarClanScreen")
        {
            screen = BuildWar();
        }
        else if (Application.loadedLevelName == "GroupCreatorShop")
        {
            screen = BuildShop();
        }
    }

    private static WarClanScreen BuildWar()
    {
        WarClanScreen war = Make<WarClanScreen>();
        war.gameObject.AddComponent<AudioSource>();
        war.attPrefab = Fighter("attPrefab");
        war.defPrefab = Fighter("defPrefab");
        war.spawnATT = Hidden<tk2dSpriteAnimator>(war, "spawnATT");
        war.spawnDEF = Hidden<tk2dSpriteAnimator>(war, "spawnDEF");
        war.listButtonLanes = Hidden<tk2dSprite>(war, "lane").Select(s => s.gameObject).ToArray();
        Child<tk2dSprite>(war.startShowOject, "left");
        Child<tk2dSprite>(war.startShowOject, "right");
        foreach (string shownLater in new[] { "popupChoice", "thongBaoLoria", "popupCovu", "listRank", "endGroup", "chienBaoLabel", "fightAnimation", "timeLanes", "startShowOject", "covu" })
        {
            // Each name must be a public field of WarClanScreen that holds either a GameObject or
            // a Component; its object is hidden either way. A misspelt name gives a null
            // FieldInfo, and the call throws.
            object part = typeof(WarClanScreen).GetField(shownLater).GetValue(war);
            (part as GameObject ?? ((Component)part).gameObject).SetActive(false);
        }
        return war;
    }

    private static GroupCreatorShop BuildShop()
    {
        GroupCreatorShop shop = Make<GroupCreatorShop>();
        shop.ItemCreatorPrefab = ((Component)Resources.Load("ItemCreatorShop", typeof(ItemCreatorShop))).gameObject.AddComponent<tk2dUILayout>();
        shop.vipItemRow = (tk2dUILayout)Resources.Load("vipItemRow", typeof(tk2dUILayout));
        // Both reward prefabs move under the vipItemRow prefab, so every copy of the row holds two
        // RewardInfoItems.
        foreach (string reward in new[] { "reward0", "reward1" })
        {
            ((Component)Resources.Load(reward, typeof(RewardInfoItem))).transform.parent = shop.vipItemRow.transform;
        }
        shop.title1 = (tk2dUILayout)Resources.Load("title1", typeof(tk2dUILayout));
        shop.title2 = (tk2dUILayout)Resources.Load("title2", typeof(tk2dUILayout));
        shop.popupReward.gameObject.SetActive(false);
        return shop;
    }
}
