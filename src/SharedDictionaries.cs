/*
 * Keeps a static instance field, a serialized tutorial sprite group and a dictionary from string
 * keys to sprites; GetTutorialSpriteByName takes a string key and returns a Sprite.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// caches all tutorial text images
/// </summary>
public class SharedDictionaries : MonoBehaviour
{
    /// <summary>
    /// Main
    /// </summary>
    public static SharedDictionaries instance;

    [SerializeField]
    private TutorialSpriteGroup tutorialSpriteGroup;

    private Dictionary<string, Sprite> tutorialSpriteDictionary;

    private void Awake()
    {
    }

    private void LoadDictionaries()
    {
    }

    public Sprite GetTutorialSpriteByName(string findKey)
    {
        return null;
    }

    private void LoadTutorialSpritesIntoDictionary()
    {
    }
}
