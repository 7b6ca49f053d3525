/*
 * Base class for camera image effects: Start disables the component when image effects or the
 * assigned shader are unsupported, and subclasses get a lazily created material that OnDisable
 * destroys.
 */
using UnityEngine;
 
[AddComponentMenu("")] // Hide
[RequireComponent (typeof (Camera))]
public class CC_Base : MonoBehaviour
{
  public Shader shader;
 
  protected Material _material = null;
 
  public static bool IsLinear { get { return QualitySettings.activeColorSpace == ColorSpace.Linear; } }
 
  protected virtual void Start()
  {
    if (!SystemInfo.supportsImageEffects)
    {
      enabled = false;
      return;
    }
 
    if (!shader || !shader.isSupported)
      enabled = false;
  }
 
  protected Material material {
    get {
      // The material is built on first access, so the shader must already be assigned by then.
      if (_material == null) {
        _material = new Material(shader);
        _material.hideFlags = HideFlags.HideAndDontSave;        
      }
      return _material;
    }
  }
 
  protected virtual void OnDisable() {
    if (_material)
      DestroyImmediate(_material);
  }
}
