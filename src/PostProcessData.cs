/*
 * Asset, created from the editor menu, that stores a bundle version code as text.
 */
using UnityEngine;

[CreateAssetMenu]
public class PostProcessData : ScriptableObject
{
  public string BundleVersionCode;
}
