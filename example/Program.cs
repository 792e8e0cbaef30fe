// The example plays the host's part that Unity would: it builds the objects that each scene holds,
// loads scene 0, runs frames, and turns typed lines into taps and triggers (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each build index gets the method that builds its scene. SceneManager.LoadScene only marks an
/// index, and the registered builder runs at the first frame of the next Wait.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/64 s, so Wait(1) runs 64 frames and Wait(198) runs 12672 frames.
    /// </summary>
    private const float FrameLength = 1f / 64;

    public static void Main()
    {
        SceneManager.Register(0, MainMenuScene);
        SceneManager.Register(1, ModeSelectScene);
        SceneManager.Register(2, LevelSelectScene);
        SceneManager.Register(3, LevelScene);
        SceneManager.Register(4, EndlessScene);
        // Time scale, PlayerPrefs and the loaded objects are static and outlive a run of Main.
        // This reset is what lets a second call, as the tests make, start from a fresh menu.
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
        // Without this wait, scene 0 would not be built before the first state line is printed.
        Wait(1);
        PrintState();
        string line;
        // The loop ends when input runs out. After each line, one second of frames runs before the
        // state is printed, so a scene load that the line asked for has finished by then.
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Wait(1);
            PrintState();
        }
    }

    private static void Play(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A "wait 2.5" line only runs frames. The invariant culture keeps "." as the decimal mark
        // whatever the system locale is.
        if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Wait(seconds);
            return;
        }
        // If the target or PlayerCar is not active, the else branch is skipped and the line ends
        // in the no-match message.
        if (words.Length == 2 && words[0] == "enter")
        {
            GameObject target = GameObject.Find(words[1]);
            GameObject car = GameObject.Find("PlayerCar");
            if (target != null && car != null)
            {
                target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
                return;
            }
        }
        else if (words.Length == 1 || words.Length == 2 && int.TryParse(words[1], out _))
        {
            // Only a whole number counts as an argument, so "ButtonClicked 3" calls a one-int
            // method and "ButtonClicked x" matches nothing.
            object[] args = words.Length == 1 ? new object[0] : new object[] { int.Parse(words[1]) };
            // In scene 2 lock image N lies over level button N.
            if (SceneManager.GetActiveScene().buildIndex == 2 && words[0] == "ButtonClicked" && GameObject.Find("Lock" + args[0]) != null)
            {
                Console.WriteLine("Lock" + args[0] + " covers level button " + args[0] + ": nothing happens");
                return;
            }
            // Scripts are searched in load order, and only the first active one that declares a
            // public instance method of that name and argument count is called. DeclaredOnly keeps
            // inherited members such as StartCoroutine from matching.
            foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                MethodInfo method = script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method != null && method.GetParameters().Length == args.Length)
                {
                    method.Invoke(script, args);
                    return;
                }
            }
        }
        Console.WriteLine("Nothing active matches: " + line);
    }

    private static void Wait(float seconds)
    {
        // The frame count is rounded: "wait 0.01" gives 0.64, which runs one frame, while "wait
        // 0.005" gives 0.32, which runs none.
        for (int frame = 0; frame < Math.Round(seconds / FrameLength); frame++)
        {
            Time.RunFrame(FrameLength);
        }
    }

    private static void PrintState()
    {
        List<string> names = new List<string>();
        // Only objects active in the hierarchy are listed, in load order, so inactive dialogs and
        // the children of inactive parents stay out of the line until shown.
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            Text text = go.GetComponent<Text>();
            names.Add(text == null ? go.name : go.name + " \"" + text.text + "\"");
        }
        // The car part is left off in scenes with no active PlayerCar.
        GameObject car = GameObject.Find("PlayerCar");
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0} | timeScale {1} | Level {2} SelectedLevel {3} RateUs {4} | {5}{6}",
            SceneManager.GetActiveScene().buildIndex, Time.timeScale, PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("SelectedLevel"),
            PlayerPrefs.GetInt("RateUs"), string.Join(", ", names), car == null ? "" : " | PlayerCar " + car.transform.position + " " + car.transform.eulerAngles));
    }

    /// <summary>
    /// The parent is set before deactivating. An inactive object stays loaded but is hidden from
    /// Find and from the printed state.
    /// </summary>
    private static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    private static GameObject LoadingImage()
    {
        // The root starts inactive, so the text and bar under it are hidden with it. The bar's
        // fill starts at 0.
        GameObject loading = Make("LoadingImage", false);
        Make("LoadingText", true, loading);
        Make("LoadingBar", true, loading).AddComponent<Image>().fillAmount = 0;
        return loading;
    }

    private static GameObject PlayerCar()
    {
        GameObject car = Make("PlayerCar");
        // This Collider is what an "enter" line hands to OnTriggerEnter.
        car.tag = "Player";
        car.AddComponent<Collider>();
        return car;
    }

    private static void Cameras()
    {
        changeCamera cameras = Make("changeCamera").AddComponent<changeCamera>();
        cameras.MainCamera = Make("MainCamera");
        // Only the main camera starts active.
        cameras.DriverCamera = Make("DriverCamera", false);
    }

    private static void MainMenuScene()
    {
        Make("MainMenu").AddComponent<MainMenu>().RateUsDialog = Make("RateUsDialog", false);
    }

    private static void ModeSelectScene()
    {
        Make("moodmanager").AddComponent<moodmanager>().LoadingImage = LoadingImage();
    }

    private static void LevelSelectScene()
    {
        LevelManager levels = Make("LevelManager").AddComponent<LevelManager>();
        levels.LoadingImage = LoadingImage();
        // LockImages[n] is named Lock(n+1), the name that Play checks to block level button n+1.
        levels.LockImages = new GameObject[10];
        for (int n = 0; n < 10; n++)
        {
            levels.LockImages[n] = Make("Lock" + (n + 1));
        }
    }

    private static void LevelScene()
    {
        GameManager gm = Make("GameManager").AddComponent<GameManager>();
        gm.GameOverDialoug = Make("GameOverDialoug", false);
        gm.GameWinDialoug = Make("GameWinDialoug", false);
        gm.GamePauseDialoug = Make("GamePauseDialoug", false);
        gm.PlayerCar = PlayerCar();
        // All ten goals share the name Goal and start inactive, so "enter Goal" reaches the first
        // of them that is active in load order.
        gm.Colliders = new GameObject[10];
        for (int n = 0; n < 10; n++)
        {
            gm.Colliders[n] = Make("Goal", false);
            gm.Colliders[n].AddComponent<levelcollider>().gm = gm;
        }
        gm.TimeText = Make("TimeText").AddComponent<Text>();
        Make("FallingObject").AddComponent<objectFalling>().gm = gm;
        Cameras();
    }

    private static void EndlessScene()
    {
        GameManager1 gm = Make("GameManager1").AddComponent<GameManager1>();
        gm.GameOverDialoug = Make("GameOverDialoug", false);
        gm.GamePauseDialoug = Make("GamePauseDialoug", false);
        gm.PlayerCar = PlayerCar();
        Make("FallingObject").AddComponent<objectFalling1>().gm = gm;
        Cameras();
    }
}
