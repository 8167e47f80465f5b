/*
 * Indexes the comics by name in Awake, then shows one at a time over a background and foreground
 * and hides it on request. Hiding only happens once the shown comic's tap prompt has appeared.
 */
using UnityEngine;

using System.Collections.Generic;
using UnityEngine.UI;

public class ComicsUIController : SingletonePrefab<ComicsUIController>
{
    public List<ComicsSingle> ComicsList = new List<ComicsSingle>();
    /// <summary>
    /// To access comics
    /// </summary>
    Dictionary<Comics, ComicsSingle> ComicsDictionary = new Dictionary<Comics, ComicsSingle>();
    /// <summary>
    /// The background. Will be using when neccessary
    /// </summary>
    public GameObject Background;
    public GameObject Foreground;

    ComicsSingle ComicsOnScreen;

    void Awake()
    {
        foreach (var comics in ComicsList)
        {
            // Dictionary.Add throws if two listed comics share a ComicsName.
            ComicsDictionary.Add(comics.ComicsName, comics);
        }
    }

    public void ShowComics(Comics targetComics)
    {
        Background.SetActive(true);
        Foreground.SetActive(true);
        // The indexer throws KeyNotFoundException for a comic not in ComicsList.
        ComicsOnScreen = ComicsDictionary[targetComics];
        ComicsOnScreen.gameObject.SetActive(true);
    }

    public void HideComics()
    {
        // Calls made before the tap prompt appears, about two seconds after showing, are ignored,
        // and the comic stays on screen.
        if (ComicsOnScreen != null && ComicsOnScreen.TapToOnScreen)
        {
            Background.SetActive(false);
            Foreground.SetActive(false);
            ComicsOnScreen.gameObject.SetActive(false);
            ComicsOnScreen = null;
        }
    }
}
