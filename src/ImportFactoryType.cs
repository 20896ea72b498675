/*
 * Component holding one StaticScript.ImportFactoryType value, serialized as a public field.
 */
using UnityEngine;

public class ImportFactoryType : MonoBehaviour
{
  public StaticScript.ImportFactoryType importFactoryType;
}
