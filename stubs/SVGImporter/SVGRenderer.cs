// A stand-in for the SVG Importer asset's renderer: it keeps the colour that the scripts set; nothing is drawn.
using UnityEngine;

namespace SVGImporter
{
    public class SVGRenderer : Component
    {
        public Color color = Color.white;
    }
}
