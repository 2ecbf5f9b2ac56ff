/*
 * Tags an object with a surface material kind chosen in the Inspector.
 */
using UnityEngine;

public class MaterialType : MonoBehaviour
{
  [System.Serializable]
  public enum MaterialTypeEnum
    {
       Plaster, Metall, Folliage, Rock, Wood, Brick, Concrete, Dirt, Glass, Water
    }
    public MaterialTypeEnum TypeOfMaterial;
}
