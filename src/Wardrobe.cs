/*
 * Swaps clothing by assigning each texture to the material at the same index; if the two arrays
 * differ in length, it logs an error and changes nothing.
 */
using UnityEngine;

public class Wardrobe : MonoBehaviour
{
    public Material[] CharacterMaterials;
    [Header("Note --- > Materail index and its Texture index Should be same")]
    public Texture[] CharactersTextures;
    public void ChangeCloths()
    {
        if (CharacterMaterials.Length != CharactersTextures.Length)
        {
            Debug.LogError("Materials and Textures Size are Not Same");
            return;
        }
        for (int i = 0; i < CharacterMaterials.Length; i++)
        {
            CharacterMaterials[i].mainTexture = CharactersTextures[i];
        }
    }
}
