/*
 * On each enable, puts one texture from Tex into the named material property of the renderer.
 */
using UnityEngine;

public class SetRandomTextureToMaterial : MonoBehaviour {

    public Texture[] Tex;
    public Renderer render;
    public string TextureName = "_mask3";
    // Use this for initialization
    void OnEnable ()
    {
        render.material.SetTexture(TextureName, AceHelper.GetOneFromArray(Tex));
    }
	
}
