// Stand-in for Stan's Assets' AndroidAdMobBanner, the component that shows an AdMob banner while it is
// enabled: no ad network is reached here, so the component keeps only its enabled state.
using UnityEngine;

public class AndroidAdMobBanner : MonoBehaviour
{
}
