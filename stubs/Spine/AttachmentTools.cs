// Stand-in for Spine's Unity AttachmentTools: cloning and remapping attachments, filling and repacking skins, keeping each attachment's sprite and colour.
using UnityEngine;

namespace Spine.Unity.Modules.AttachmentTools
{
    /// <summary>
    /// Skin edits.
    /// </summary>
    public static class SkinUtilities
    {
        public static void SetAttachment(this Skin skin, int slotIndex, string keyName, Attachment attachment)
        {
            skin.AddAttachment(slotIndex, keyName, attachment);
        }

        /// <summary>
        /// Copies every attachment of the source in, replacing those under the same key.
        /// </summary>
        public static void Append(this Skin destination, Skin source)
        {
            foreach (var entry in source.Attachments)
                destination.AddAttachment(entry.Key.SlotIndex, entry.Key.Name, entry.Value);
        }
    }

    /// <summary>
    /// Attachment copies.
    /// </summary>
    public static class AttachmentCloneExtensions
    {
        public static Attachment GetClone(this Attachment o, bool cloneMeshesAsLinked)
        {
            return o.Copy();
        }

        /// <summary>
        /// A copy of the region showing the given sprite (its colour kept).
        /// </summary>
        public static Attachment GetRemappedClone(this Attachment o, Sprite sprite, Material sourceMaterial, bool premultiplyAlpha = true, bool cloneMeshAsLinked = true, bool useOriginalRegionSize = false)
        {
            var clone = o.Copy();
            var region = clone as RegionAttachment;
            if (region != null)
                region.Sprite = sprite;
            return clone;
        }
    }

    /// <summary>
    /// Atlas repacking: the new skin holds copies of the attachments (same sprites and colours),
    /// and a new material and atlas texture are handed out.
    /// </summary>
    public static class AtlasUtilities
    {
        public static Skin GetRepackedSkin(this Skin o, string newName, Material materialPropertySource, out Material outputMaterial, out Texture2D outputTexture, int maxAtlasSize = 1024, int padding = 2, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipmaps = false, bool useOriginalNonrenderables = true)
        {
            var skin = new Skin(newName);
            foreach (var entry in o.Attachments)
                skin.AddAttachment(entry.Key.SlotIndex, entry.Key.Name, entry.Value.Copy());
            outputTexture = new Texture2D(maxAtlasSize, maxAtlasSize, textureFormat, mipmaps) { name = newName };
            outputMaterial = new Material(materialPropertySource) { name = newName };
            return skin;
        }
    }
}
