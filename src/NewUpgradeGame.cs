/*
 * Every frame, this sets the shader on two materials: a flag of zero selects the custom
 * shadow-texture shader, and any other value selects the mobile diffuse shader.
 */
using UnityEngine;

public class NewUpgradeGame : MonoBehaviour {

    public Material Scope;
    public Material Sil;
    public int ScopeInt;
    public int SilInt;
	
	void Update () {

        if (ScopeInt == 0)
        {
            Scope.shader = Shader.Find("Custom/SHADOW_TEXTURE");
        }
        else
        {
            Scope.shader = Shader.Find("Mobile/Diffuse");
        }

        if (SilInt == 0)
        {
            Sil.shader = Shader.Find("Custom/SHADOW_TEXTURE");
        }
        else
        {
            Sil.shader = Shader.Find("Mobile/Diffuse");
        }


	
	}
}
