// Stand-in for Unity's UnityEngine.LayerMask: a bit mask of layers. The layer names are those of
// Unity's built-in layers; any other name is given the next free user layer (8..31) the first time
// it is asked for, as a project's layer settings would list it.
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] layerNames = new string[32]
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null,
            null, null, null, null, null, null, null, null
        };

        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.m_Mask = intVal;
            return mask;
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < layerNames.Length; i++)
            {
                if (layerNames[i] == layerName) return i;
            }
            for (int i = 8; i < layerNames.Length; i++)
            {
                if (layerNames[i] == null)
                {
                    layerNames[i] = layerName;
                    return i;
                }
            }
            return -1;
        }
    }
}
