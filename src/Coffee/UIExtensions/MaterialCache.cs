/*
 * Shares materials by a 64-bit hash through one static list. Register returns the existing entry
 * and increases its count, or builds a new material through the callback. Unregister lowers the
 * count and drops the entry at zero, so each Register should be paired with one Unregister.
 * Lookups are linear over the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Coffee.UIExtensions
{
    public class MaterialCache
    {
        public static List<MaterialCache> materialCaches = new List<MaterialCache>();

        public ulong hash { get; private set; }
        public int referenceCount { get; private set; }
        public Texture texture { get; private set; }
        public Material material { get; private set; }

        public static MaterialCache Register(ulong hash, Texture texture, System.Func<Material> onCreateMaterial)
        {
            // In this overload, an entry whose material has been destroyed (Unity-null) is
            // discarded and rebuilt instead of reused.
            MaterialCache mc = materialCaches.FirstOrDefault(x => x.hash == hash);

            if (mc != null)
            {
                if (mc.material)
                {
                    mc.referenceCount++;
                }
                else
                {
                    materialCaches.Remove(mc);
                    mc = null;
                }
            }

            if (mc == null)
            {
                mc = new MaterialCache()
                {
                    hash = hash,
                    material = onCreateMaterial(),
                    referenceCount = 1,
                };
                materialCaches.Add(mc);
            }

            return mc;
        }

        public static MaterialCache Register(ulong hash, System.Func<Material> onCreateMaterial)
        {
            MaterialCache mc = materialCaches.FirstOrDefault(x => x.hash == hash);

            if (mc != null)
            {
                // This overload reuses any entry with a matching hash without checking that its
                // material still exists.
                mc.referenceCount++;
            }

            if (mc == null)
            {
                mc = new MaterialCache()
                {
                    hash = hash,
                    material = onCreateMaterial(),
                    referenceCount = 1,
                };
                materialCaches.Add(mc);
            }

            return mc;
        }

        public static void Unregister(MaterialCache cache)
        {
            if (cache == null) return;

            cache.referenceCount--;
            // The entry leaves the list and drops its material reference, but the material itself
            // is not destroyed here.
            if (cache.referenceCount <= 0)
            {
                materialCaches.Remove(cache);
                cache.material = null;
            }
        }
    }
}
