using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh scene on its own copy of the shipped StreamingAssets, and builds its
/// objects as a scene file would: fields set before the object wakes.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly string saves;

    protected Scene()
    {
        Host.NewScene();
        saves = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(saves);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StreamingAssets")))
            File.Copy(file, Path.Combine(saves, Path.GetFileName(file)));
        Host.SetStreamingAssetsPath(saves);
        // Statics start afresh with each play of the game.
        WaveSpawner.EnemiesAlive = WaveSpawnerSurvival.EnemiesAlive = 0;
        GameManager.Gold = GameManager.killCount = 0;
        GameManager.GameIsOver = false;
        PlayerStats.Money = 0;
    }

    public void Dispose()
    {
        Host.NewScene();
        Directory.Delete(saves, true);
    }

    protected string Save(string file) => File.ReadAllText(Path.Combine(saves, file));
    protected void Save(string file, string json) => File.WriteAllText(Path.Combine(saves, file), json);

    /// <summary>
    /// Sets one key of a save file in this test's StreamingAssets.
    /// </summary>
    protected void SetSave(string file, string key, object value)
    {
        JsonNode json = JsonNode.Parse(Save(file));
        json[key] = JsonValue.Create(value);
        Save(file, json.ToJsonString());
    }

    protected GameManager.User01SaveData Saved() =>
        JsonUtility.FromJson<GameManager.User01SaveData>(Save("User01SaveData.json"));

    /// <summary>
    /// The objects kept across scenes: the player's data and the bought tech, with these
    /// TechUnlocks.json keys set to 1.
    /// </summary>
    protected void Persistent(params string[] boughtTech)
    {
        foreach (string key in boughtTech) SetSave("TechUnlocks.json", key, 1);
        new GameObject("userData").AddComponent<userData>();
        new GameObject("Tech").AddComponent<ChequeoDeMejorasCompradas>();
    }

    protected static AudioManager Audio(params string[] names)
    {
        return Build<AudioManager>(a => a.sounds = Array.ConvertAll(names, n => new Sound { name = n }));
    }

    /// <summary>
    /// An enemy prefab as the game's are set up: tag, trigger collider, animator, health bar and
    /// three death sprites.
    /// </summary>
    protected static GameObject EnemyPrefab(string name, Action<EnemyAI> setup = null)
    {
        GameObject prefab = Host.Prefab(name);
        prefab.tag = "Enemy";
        prefab.AddComponent<Animator>();
        Collider(prefab, true);
        EnemyAI ai = prefab.AddComponent<EnemyAI>();
        Wire(ai);
        ai.Mass = 1;
        ai.DeathSprite = new[] { Host.Prefab("Dead1"), Host.Prefab("Dead2"), Host.Prefab("Dead3") };
        setup?.Invoke(ai);
        return prefab;
    }

    /// <summary>
    /// A boss whose one waypoint lies far to the left.
    /// </summary>
    protected static Boss1 Boss(float x, Action<Boss1> setup)
    {
        var path = new GameObject("Waypoints");
        new GameObject("Point").transform.parent = path.transform;
        path.transform.GetChild(0).position = new Vector3(-50, 0, 0);
        path.AddComponent<Waypoints>();
        GameObject prefab = Host.Prefab("Boss");
        prefab.AddComponent<Animator>();
        Collider(prefab, true, 2f);
        Boss1 template = prefab.AddComponent<Boss1>();
        setup(template);
        Wire(template);
        return UnityEngine.Object.Instantiate(template, new Vector3(x, 0, 0), Quaternion.identity);
    }

    /// <summary>
    /// Adds T to a new object, lets setup set its fields, fills the inspector references left unset
    /// with plain new objects (a GameObject gets a SpriteRenderer and an Image), then wakes it.
    /// </summary>
    protected static T Build<T>(Action<T> setup = null, GameObject on = null) where T : Component
    {
        GameObject go = on ?? new GameObject(typeof(T).Name);
        bool wasActive = go.activeSelf;
        go.SetActive(false);
        T script = go.AddComponent<T>();
        setup?.Invoke(script);
        Wire(script);
        go.SetActive(wasActive);
        return script;
    }

    protected static void Wire(object script)
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
            if (f.IsDefined(typeof(HideInInspector)) || f.GetValue(script) is UnityEngine.Object existing && existing != null) continue;
            Type t = f.FieldType;
            object made = null;
            if (t == typeof(GameObject)) made = Plain(f.Name);
            else if (t == typeof(Transform)) made = new GameObject(f.Name).transform;
            else if (t == typeof(Collider2D) || t == typeof(BoxCollider2D)) made = new GameObject(f.Name).AddComponent<BoxCollider2D>();
            else if (typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(Host).Assembly && !t.IsAbstract)
                made = new GameObject(f.Name).AddComponent(t);
            if (made != null) f.SetValue(script, made);
        }
    }

    /// <summary>
    /// How many of these names belong to an active object of the scene.
    /// </summary>
    protected static int Found(params string[] names) => names.Count(n => GameObject.Find(n) != null);

    protected static void Hide(params GameObject[] objects)
    {
        foreach (GameObject go in objects) go.SetActive(false);
    }

    protected static GameObject Plain(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Image>();
        return go;
    }

    protected static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = Host.Prefab(name);
        foreach (Type t in components) prefab.AddComponent(t);
        return prefab;
    }

    protected static Camera MainCamera()
    {
        var cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        return cam.AddComponent<Camera>();
    }

    protected static BoxCollider2D Collider(GameObject go, bool trigger, float size = 1f)
    {
        var c = go.AddComponent<BoxCollider2D>();
        c.isTrigger = trigger;
        c.size = new Vector2(size, size);
        return c;
    }
}
