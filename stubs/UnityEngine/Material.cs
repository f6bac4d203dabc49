// Stands in for UnityEngine.Material: a shader with named colour, float and texture properties.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Colours, floats and textures are kept by name whatever the shader is, with no check, whereas
    /// Unity reports an error for a property the shader lacks.
    /// </summary>
    public class Material : Object
    {
        Dictionary<string, Color> m_dicColors = new Dictionary<string, Color>();
        Dictionary<string, float> m_dicFloats = new Dictionary<string, float>();
        Dictionary<string, Texture> m_dicTextures = new Dictionary<string, Texture>();

        public Shader shader;

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_dicColors = new Dictionary<string, Color>(source.m_dicColors);
            m_dicFloats = new Dictionary<string, float>(source.m_dicFloats);
            m_dicTextures = new Dictionary<string, Texture>(source.m_dicTextures);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        // an unset colour reads white, an unset float 0, as a fresh material
        public Color GetColor(string propertyName)
        {
            Color c;
            return m_dicColors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetColor(string propertyName, Color c) { m_dicColors[propertyName] = c; }

        public float GetFloat(string propertyName)
        {
            float f;
            return m_dicFloats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetFloat(string propertyName, float value) { m_dicFloats[propertyName] = value; }

        public void SetTexture(string propertyName, Texture texture) { m_dicTextures[propertyName] = texture; }
    }
}
