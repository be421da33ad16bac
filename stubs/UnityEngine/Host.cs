// Stand-in for the Unity engine: the host's side, not Unity API. A test or a program builds its
// scene with new GameObject, AddComponent and field assignments, as a scene file would, and drives
// it through this class.
namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Destroys everything, kept objects and prefabs too, and starts an empty scene with the
        /// clock at 0, no input, no saved preferences and the random generator seeded afresh.
        /// </summary>
        public static void NewScene()
        {
            Engine.Reset();
            Physics2D.Reset();
            Input.Reset();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.ints.Clear();
            Application.streamingAssets = null;
            Application.quitAsked = false;
            Random.generator = new System.Random(1);
        }

        /// <summary>
        /// Runs one frame: Start for new scripts, the fixed steps the frame's time covers (with
        /// physics), mouse messages, Update, coroutines and invokes, OnGUI, then the frame's
        /// destroys and scene load.
        /// </summary>
        public static void Frame(float deltaTime = 0.02f) => Engine.Frame(deltaTime);

        /// <summary>
        /// Runs frames of deltaTime until seconds have passed.
        /// </summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            int frames = (int)System.Math.Round(seconds / deltaTime);
            for (int i = 0; i < frames; i++) Engine.Frame(deltaTime);
        }

        /// <summary>
        /// A new object outside the scene: it and what is parented under it get no messages and
        /// are not found, until Instantiate puts an active copy into the scene.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void SetBuildList(params string[] sceneNames)
        {
            SceneManagement.SceneManager.buildList.Clear();
            SceneManagement.SceneManager.buildList.AddRange(sceneNames);
        }

        public static void SetStreamingAssetsPath(string path) => Application.streamingAssets = path;

        /// <summary>
        /// Whether Application.Quit was asked for.
        /// </summary>
        public static bool QuitRequested => Application.quitAsked;

        public static void PressKey(KeyCode key) => Input.Press(key);

        /// <summary>
        /// "Fire1" is the left mouse button.
        /// </summary>
        public static void PressButton(string buttonName) =>
            Input.Press(buttonName == "Fire1" ? KeyCode.Mouse0 : throw new System.ArgumentException(buttonName));

        public static void HoldFire1(bool held) => Input.Hold(KeyCode.Mouse0, held);

        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        /// <summary>
        /// Moves the mouse there and presses the left button: the next frame sees the press and
        /// sends OnMouseDown to the object under the pointer.
        /// </summary>
        public static void Click(float x, float y)
        {
            MoveMouse(x, y);
            Input.Press(KeyCode.Mouse0);
        }
    }
}
