/*
 * Property attributes that mark serialized fields for post-processing inspector drawing. Each one
 * only stores its constructor argument, such as a property name, a minimum value or a method name,
 * for an editor drawer to read.
 */
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public sealed class GetSetAttribute : PropertyAttribute
    {
        public readonly string name;
        /// <summary>
        /// A public mutable flag, unlike the read-only name, so code that reads the attribute can
        /// set it.
        /// </summary>
        public bool dirty;

        public GetSetAttribute(string name)
        { this.name = name; }
    }

    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// Lower bound to be applied to the marked field's value.
        /// </summary>
        public readonly float min;
        public MinAttribute(float min)
        {
            this.min = min;
        }
    }

    public sealed class TrackballAttribute : PropertyAttribute
    {
        /// <summary>
        /// Method name kept as a string for a drawer to use with the trackball field.
        /// </summary>
        public readonly string method;

        public TrackballAttribute(string method)
        { this.method = method; }
    }

    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        public TrackballGroupAttribute()
        {}
    }
}
