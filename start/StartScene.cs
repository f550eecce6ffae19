// The start: builds the root objects that the game's scene held (the engine's scenes are not here), with the real
// classes, each from the stand-in's placeholder factory and its view in Resources/ where there is one.
using BriroDex;
using NetworkKit;
using UI_Script;
using UnityEngine;

public static class StartScene
{
    /// <summary>
    /// Builds the scene under one inactive root and then activates it, so every object is found before the first
    /// Awake runs, as when the engine loads a scene.
    /// </summary>
    public static void Build()
    {
        StandIn.Host.Invoke(() =>
        {
            var scene = new GameObject("Scene");
            scene.SetActive(false);

            Add<AsyncManager>(scene);
            Add<NetworkManager>(scene);
            Add<DataManager>(scene);
            Add<LabelManager>(scene);
            Add<SoundManager>(scene);
            Add<AudioPackManager>(scene);
            Add<PagePackManager>(scene);
            Add<PageManager>(scene);
            Add<SpritePackManager>(scene);
            Add<DistributionManager>(scene);
            Add<TalkManager>(scene);
            Add<PlatformManager>(scene);
            Add<PurchaseManager>(scene);
            Add<ADManager>(scene);
            // GameManager's view holds what its fields need: the Intro with its logo, the TouchScreen, the
            // CharacterPack and the labels; and the UI_ParentRegister, whose page parents are its Off_UI and
            // Off_Galaxy, which the screen saver hides.
            Add<GameManager>(scene);

            scene.SetActive(true);
        });
    }

    private static void Add<T>(GameObject scene) where T : Component
    {
        T prefab = Resources.Load<T>(typeof(T).Name);
        prefab.gameObject.SetActive(false);
        T item = Object.Instantiate(prefab);
        item.name = typeof(T).Name;
        item.transform.SetParent(scene.transform);
        item.gameObject.SetActive(true);
    }
}
