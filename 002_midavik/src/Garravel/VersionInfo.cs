/*
 * Loads a VersionInfoSource asset from Resources in Awake, and the UILabel subclass writes it into
 * its label in Start. Unity runs Awake before Start, so the asset is loaded before the label reads
 * it.
 */
using UnityEngine;

namespace Garravel
{
    public class VersionInfo : MonoBehaviour
    {
        public static readonly string VERSION_INFO_SOURCE_ASSET_PATH = "Data/VersionInfo";

        public static VersionInfoSource GetDefaultVersionInfo()
        {
            return Resources.Load(VERSION_INFO_SOURCE_ASSET_PATH, typeof(VersionInfoSource)) as VersionInfoSource;
        }

        protected VersionInfoSource versionInfo;

        private void Awake()
        {
            versionInfo = GetDefaultVersionInfo();
        }
    }

    [RequireComponent(typeof(UILabel))]
    public class VersionInfoForUILabel : VersionInfo
    {
        private void Start()
        {
            UILabel label = GetComponent<UILabel>();

            if (versionInfo != null && label != null)
            {
                // A version value of "1.2" shows as "v1.2".
                label.text = "v" + versionInfo.version;
            }
        }
    }
}
