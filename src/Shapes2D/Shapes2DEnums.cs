/*
 * Declares the enumerations for 2D shape settings: fill style, gradient axis and profile, polygon
 * presets and base shape kind. No values are given, so each enum counts up from zero in
 * declaration order.
 */
using UnityEngine;

namespace Shapes2D
{
    public enum FillType
    {
        None,
        MatchOutlineColor,
        SolidColor,
        Gradient,
        Grid,
        CheckerBoard,
        Stripes,
        Texture
    }

    public enum GradientAxis
    {
        Horizontal,
        Vertical
    }

    public enum GradientType
    {
        Linear,
        Cylindrical,
        Radial
    }

    public enum PolygonPreset
    {
        /// <summary>
        /// Custom is 0, so an unassigned PolygonPreset reads as Custom; Triangle through Dodecagon
        /// then run in order of side count.
        /// </summary>
        Custom,
        Triangle,
        Diamond,
        Pentagon,
        Hexagon,
        Heptagon,
        Octagon,
        Nonagon,
        Decagon,
        Hendecagon,
        Dodecagon,
        Star,
        Arrow
    }

    public enum ShapeType
    {
        Ellipse,
        Polygon,
        Rectangle,
        Triangle,
        Path
    }
}
