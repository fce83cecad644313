using System;
using System.Linq;
using UnityEngine;


namespace Garravel
{
    public class VersionInfoSource : ScriptableObject
    {
        public string version;
        public string bundleIdentifier;

        /// <summary>
        /// Calculated from the bundleIdentifier as the last part after the last point.
        /// 
        /// com.example.product.check -> "check";
        /// </summary>
        public string bundleAppName
        {
            // With no dot, LastIndexOf gives -1, so the whole identifier is returned; a trailing
            // dot yields an empty string. Throws when bundleIdentifier is null.
            get
            {
                return bundleIdentifier.Substring(bundleIdentifier.LastIndexOf('.') + 1);
            }
        }
    }
}
