using System;
using System.Xml.Serialization;

namespace Designer.Core.Entity.Media
{
    /// <summary>
    /// A brush stored with an element.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SolidBrush))]
    public abstract class Brush
    {
    }
}
