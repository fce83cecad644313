/*
 * Declares two PropertyAttribute markers: one keeps a title string set at construction, the other
 * carries no data.
 */
using UnityEngine;


namespace Garravel.UnityInspector
{
    public class CustomTitleAttribute : PropertyAttribute
    {
        public readonly string title;

        public CustomTitleAttribute(string customTitle)
        {
            this.title = customTitle;
        }
    }

    public class ShowInInspectorAttribute : PropertyAttribute
    {
        public ShowInInspectorAttribute() { }
    }
}
