/*
 * Loads a level and sets up the camera and play limits around its sections. LoadMap reads the
 * level data asset, then builds or reuses the tile map, swaps the background and background-object
 * prefabs, and creates one SceneInforObj per scene in the data. SceneInforObjs holds those
 * objects, and ResetScenes walks that list later. UpdateLimitPos and ResetLimit switch between two
 * modes. One fences the player inside the current scene with limit objects and two gates. The
 * other opens the camera to the whole map width. The SetToMapBounds methods re-frame the camera
 * and ease its z back to -10.
 */
using System.Collections;
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using CreativeSpore.SuperTilemapEditor;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Singleton reference that Awake overwrites, so the last MapManager awakened wins.
    /// </summary>
    public static MapManager Instance;
    public SpawnPool Spawner;
    [HideInInspector]
    public ProCamera2D ProCam;
    [HideInInspector]
    public ProCamera2DNumericBoundaries ProCamBounds;
    public ProCamera2DForwardFocus ProCamFocus;
    public ProCamera2DLimitDistance ProCamLimit;
    public string ShortPath = "Levels";
    public LevelDataInfor CurrentLevel;
    public FinishMission FinishMission;
    public Transform MapContain;
    public Transform ObjectContain;
    public Transform LimitLeft;
    public Transform LimitRight;
    public GateControl Gate1;
    public GateControl Gate2;
    public List<SceneInforObj> SceneInforObjs;
    public GameObject SceneInforPrefab;
    public GameObject CurMap;
    public MoveFollowXCam MoveFollowXCam;
    /// <summary>
    /// Forward-focus values captured in Start, so SetToMapBoundsWithSize can tween back to them
    /// after forcing 0.5.
    /// </summary>
    private float _defaultFocusLeft;
    private float _defaultFocusRight;

    private void Awake()
    {
        Instance = this;
        ProCam = Camera.main.GetComponent<ProCamera2D>();
        ProCamBounds = Camera.main.GetComponent<ProCamera2DNumericBoundaries>();
        ProCamFocus = Camera.main.GetComponent<ProCamera2DForwardFocus>();
        ProCamLimit = Camera.main.GetComponent<ProCamera2DLimitDistance>();
        MoveFollowXCam = FindObjectOfType<MoveFollowXCam>();

        // The second gate is a runtime clone of the first, and both stay hidden until
        // UpdateLimitPos places and activates them.
        Gate2 = Instantiate(Gate1);
        Gate1.gameObject.SetActive(false);
        Gate2.gameObject.SetActive(false);
    }

    private void Start()
    {
        // Stored before anything changes the focus, because these are the targets of the tweens in
        // SetToMapBoundsWithSize.
        _defaultFocusLeft = ProCamFocus.LeftFocus;
        _defaultFocusRight = ProCamFocus.RightFocus;

        GameHelper.DeleteDestroyImmediateAllChilds(MapContain);
        GameHelper.DeleteDestroyImmediateAllChilds(ObjectContain);
        UpdateLimitPos();
    }

    /// <summary>
    /// Resets every registered scene whose x is at or to the right of the checkpoint, leaving
    /// scenes behind it untouched.
    /// </summary>
    public void ResetScenes(float xCheckPoint)
    {
        foreach (var scene in SceneInforObjs)
        {
            if (scene.transform.position.x >= xCheckPoint)
            {
                scene.ResetScene();
            }
        }
    }

    [ContextMenu("Test Load")]
    public void TestLoad()
    {
        LoadTileMap(1, 1);
    }

    /// <summary>
    /// Order matters: CurrentLevel must be loaded before CreateScenes reads its Scenes. The list is
    /// cleared here rather than in CreateScenes. Example: zone 2, level 3 loads "Levels/level2-3".
    /// </summary>
    public void LoadMap(int zone, int level)
    {
        if (SceneInforObjs == null)
        {
            SceneInforObjs = new List<SceneInforObj>();
        }

        SceneInforObjs.Clear();

        CurrentLevel = Resources.Load<LevelDataInfor>(ShortPath + "/level" + zone + "-" + level);
        LoadTileMap(zone, level);
        LoadBackground(zone, level);
        LoadBackgroundObject(zone, level);
        CreateScenes();
    }

    public void CreateScenes()
    {
        // In edit mode the old scene objects are destroyed first. At play time they are not
        // cleared here, and new ones come from the pool.
        if (!Application.isPlaying)
        {
            GameHelper.DeleteDestroyImmediateAllChilds(ObjectContain);
        }

        for (int i = 0; i < CurrentLevel.Scenes.Count; i++)
        {
            var scene = CurrentLevel.Scenes[i];
            CreateSceneInfor(ref scene, ObjectContain);
        }
    }

    /// <summary>
    /// The scene data is copied into the component before InitData runs, then registered so
    /// ResetScenes can reach it.
    /// </summary>
    private void CreateSceneInfor(ref SceneInfor scene, Transform parent)
    {
        GameObject sceneObj;
        if (Application.isPlaying)
        {
            sceneObj = Spawner.Spawn(SceneInforPrefab).gameObject;
        }
        else
        {
            sceneObj = Instantiate(SceneInforPrefab);
        }
        sceneObj.transform.SetParent(parent);

        var script = sceneObj.GetComponent<SceneInforObj>();
        script.SceneInfor = scene;
        script.InitData();
        SceneInforObjs.Add(script);
    }

    public void LoadBackground(int zone, int level)
    {
        // Levels are grouped by five for backgrounds: level 7 becomes 6, then 6/5 + 1 = 2, so
        // levels 1–5 use set 1 and 6–10 use set 2.
        level--;
        level = level / 5 + 1;
        if (MoveFollowXCam == null)
        {
            MoveFollowXCam = FindObjectOfType<MoveFollowXCam>();
        }
        // The background follower takes a zero-based zone index.
        MoveFollowXCam.UpdateBackgroundFollow(zone - 1);

        Transform parent;
        if (PageManager.Instance != null)
        {
            parent = PageManager.Instance.BackgroundManager.transform;
        }
        else
        {
            parent = GameObject.Find("Backgrounds").transform;
        }
        GameHelper.RemoveAllChild(parent);

        var fileName = "Bgs/Background" + zone + "-" + level;
        var prefab = Resources.Load<GameObject>(fileName);
        var obj = Instantiate(prefab);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Unlike LoadBackground, this uses the raw level number, so each level has its own prefab.
    /// </summary>
    public void LoadBackgroundObject(int zone, int level)
    {
        var fileName = "BgObjects/BgObject" + zone + "-" + level;
        var prefab = Resources.Load<GameObject>(fileName);
        var obj = Instantiate(prefab);

        Transform parent;
        if (PageManager.Instance != null)
        {
            parent = PageManager.Instance.BackgroundObject.transform;
        }
        else
        {
            parent = GameObject.Find("BgObjects").transform;
        }
        // The new object is created before this clear but is parented only after it.
        GameHelper.RemoveAllChild(parent);

        obj.transform.SetParent(parent);
        obj.transform.localPosition = Vector3.zero;
    }

    private void CreateNewMap(string mapName)
    {
        var fileName = "GMaps/" + mapName;
        var prefab = Resources.Load<GameObject>(fileName);
        // The prefab asset itself is activated so the instantiated copy starts active.
        prefab.gameObject.SetActive(true);
        var map = Instantiate(prefab);
        // Naming the copy exactly like the prefab, without the "(Clone)" suffix, lets LoadTileMap
        // find it by name in MapContain on later loads.
        map.name = prefab.name;
        map.transform.SetParent(MapContain);
        CurMap = map;
    }

    /// <summary>
    /// In edit mode the map is always rebuilt. In play mode an existing child with the same name is
    /// re-enabled and reused, and a new one is created only if none exists.
    /// </summary>
    public void LoadTileMap(int zone, int level)
    {
        var mapName = "Map" + zone + "-" + level;
        if (!Application.isPlaying)
        {
            GameHelper.RemoveAllChildOnEditor(MapContain);
            CreateNewMap(mapName);
        }
        else
        {
            var map = MapContain.Find(mapName);
            if (map != null)
            {
                map.gameObject.SetActive(true);
                CurMap = map.gameObject;
            }
            else
            {
                CreateNewMap(mapName);
            }
        }

        if (Application.isPlaying && CurMap != null)
        {
            var curGroup = CurMap.GetComponent<TilemapGroup>();
            // The finish point sits 11 cells before the right edge of the first tilemap. For
            // example, a GridWidth of 100 and a cell width of 0.64 gives (100 - 11) * 0.64 =
            // 56.96.
            FinishMission.SetPosition((curGroup.Tilemaps[0].GridWidth - 11) * curGroup.Tilemaps[0].CellSize.x);
        }
    }

    /// <summary>
    /// Applies the map's own trigger boundaries, pins the bottom boundary to 0, then eases the
    /// camera z back to -10.
    /// </summary>
    public void SetToMapBounds()
    {
        CurMap.GetComponent<ProCamera2DTriggerBoundaries>().SetBoundaries();
        Camera.main.GetComponent<ProCamera2DNumericBoundaries>().BottomBoundary = 0;

        StartCoroutine(SmoothResetSize());
    }

    public void SetToMapBoundsWithSize(float size, bool reset = true)
    {
        // With reset, the camera and limits snap at once. Without it, horizontal follow starts
        // stiff at 10 with centred focus, then over one second it tweens linearly back to the
        // stored focus and 0.2 smoothness.
        if (reset)
        {
            ProCam.Reset(true, true, true);
            ResetLimit(true);
        }
        else
        {
            ProCam.Reset(false, false, true);
            ProCam.HorizontalFollowSmoothness = 10;
            ResetLimit(true);
            ProCamFocus.LeftFocus = 0.5f;
            ProCamFocus.RightFocus = 0.5f;
            DOTween.To(value => ProCamFocus.LeftFocus = value, ProCamFocus.LeftFocus, _defaultFocusLeft, 1).SetEase(Ease.Linear);
            DOTween.To(value => ProCamFocus.RightFocus = value, ProCamFocus.RightFocus, _defaultFocusRight, 1).SetEase(Ease.Linear);
            DOTween.To(value => ProCam.HorizontalFollowSmoothness = value, ProCam.HorizontalFollowSmoothness, 0.2f, 1).SetEase(Ease.Linear);

            StartCoroutine(SmoothResetSize());
        }
    }

    private IEnumerator SmoothResetSize()
    {
        var trans = Camera.main.transform;
        float speed = 2;
        while (true)
        {
            // Each frame moves z a fraction deltaTime * 2 of the way to -10. At z = -15 and
            // deltaTime 0.016 it moves 0.16 to -14.84, and the loop ends once z is within 0.01 of
            // -10.
            float z = Mathf.Lerp(trans.position.z, -10, Time.deltaTime * speed);
            trans.position = new Vector3(trans.position.x, trans.position.y, z);

            if (Mathf.Abs(z + 10) <= 0.01f)
            {
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// The limit objects are always enabled, but they are only placed, and the gates only
    /// activated, when a current scene exists.
    /// </summary>
    public void UpdateLimitPos()
    {
        LimitLeft.gameObject.SetActive(true);
        LimitRight.gameObject.SetActive(true);
        var curScene = SceneInforObj.CurScene;
        if (curScene != null)
        {
            // The scene's trigger boundaries are local to the scene, so the scene's x is added to
            // get world positions.
            LimitLeft.position = new Vector3(curScene.TriggerBoundaries.LeftBoundary + curScene.transform.position.x, 0);
            LimitRight.position = new Vector3(curScene.TriggerBoundaries.RightBoundary + curScene.transform.position.x, 0);

            // Casts down 20 units from 10 above the limit onto the player's ground layers. The
            // gate moves to the ground hit, and keeps its old position if nothing is hit.
            var hited = Physics2D.Raycast(LimitLeft.position + new Vector3(0, 10), Vector2.down, 20, Player.Instance.GroundMask);
            if (hited.collider != null)
            {
                Gate1.transform.position = hited.point;
            }

            hited = Physics2D.Raycast(LimitRight.position + new Vector3(0, 10), Vector2.down, 20, Player.Instance.GroundMask);
            if (hited.collider != null)
            {
                Gate2.transform.position = hited.point;
            }

            Gate1.ActiveGate();
            Gate2.ActiveGate();
        }
    }

    public void ResetLimit(bool smooth = false)
    {
        LimitLeft.gameObject.SetActive(false);
        LimitRight.gameObject.SetActive(false);
        Gate1.DeactiveGate();
        Gate2.DeactiveGate();
        // Opens the camera to the full map. The width is taken from the first tilemap's GridWidth
        // times 0.64, so 100 cells give a right boundary of 64.
        var curGroup = CurMap.GetComponent<TilemapGroup>();

        ProCamBounds.LeftBoundary = 0;
        ProCamBounds.RightBoundary = curGroup.Tilemaps[0].GridWidth * 0.64f;
        ProCamBounds.BottomBoundary = 0;
    }
}
