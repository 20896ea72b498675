using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Wrapper so a promo array can be deserialized as a root object.
/// </summary>
[Serializable]
public struct PromoActionsList
{
  public PromoActionConfig[] promos;

  public List<PromoActionConfig> GetAll() => (promos ?? new PromoActionConfig[0]).Where(p => !p.removed).ToList();

  public bool IsEmpty() => GetAll().Count == 0;

  public List<PromoActionConfig> GetWithTag(PromoActionTag tag) => GetWithTag(tag.ToString());

  public List<PromoActionConfig> GetWithTag(string tag) => GetAll().Where(p => p.tags != null && p.tags.Contains(tag)).ToList();

  /// <summary>
  /// Takes the action out of the list and returns it (default when absent). The mark is kept in
  /// the array, which every copy of this struct shares.
  /// </summary>
  public PromoActionConfig GetAndPop(string uniqueID)
  {
    var i = promos == null ? -1 : Array.FindIndex(promos, p => !p.removed && p.uniqueID == uniqueID);
    if (i < 0) return default;
    promos[i].removed = true;
    return promos[i];
  }

  public void RemoveAllWithTag(string tag)
  {
    for (var i = 0; promos != null && i < promos.Length; i++)
      if (promos[i].tags != null && promos[i].tags.Contains(tag)) promos[i].removed = true;
  }
}
