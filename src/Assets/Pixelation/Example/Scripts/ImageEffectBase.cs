/*
 * Base for camera image effects: Start switches the component off when the platform lacks image
 * effect support or the shader is missing or unsupported. Subclasses read a material built lazily
 * from the shader, and OnDisable destroys it.
 */
using UnityEngine;

namespace Assets.Pixelation.Example.Scripts
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("")]
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        private Material m_Material;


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

        protected Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(shader);
                    // Hidden and not saved, so it neither shows in the hierarchy nor ends up in a
                    // scene file.
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }

        protected virtual void OnDisable()
        {
            if (m_Material)
            {
                DestroyImmediate(m_Material);
            }
        }
    }
}
