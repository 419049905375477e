using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Serialization;
using Designer.Core.Dynamic;

namespace Designer.Core.Entity
{
    /// <summary>
    /// Base of every page element. The properties a subclass declares, together with GroupId, are
    /// its dynamic properties: the ones compared, copied and undone by name.
    /// </summary>
    [Serializable]
    public abstract class Element
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Rotation about the centre, in radians.
        /// </summary>
        public double Angle { get; set; }
        public int ZIndex { get; set; }
        public int GroupId { get; set; }
        public bool IsLocked { get; set; }
        public int StylePackageId { get; set; }

        [XmlIgnore]
        public double AngleDegree
        {
            get { return Angle * 180.0 / Math.PI; }
            set { Angle = value * Math.PI / 180.0; }
        }

        /// <summary>
        /// The bounds of the rotated element.
        /// </summary>
        public Rect ExternalRect
        {
            get
            {
                if (Angle == 0.0)
                {
                    return new Rect(X, Y, Width, Height);
                }
                Point[] corners = Rotated();
                Rect bounds = new Rect(corners[0], corners[2]);
                bounds.Union(corners[1]);
                bounds.Union(corners[3]);
                return bounds;
            }
        }

        /// <summary>
        /// The four corners, top-left, top-right, bottom-right, bottom-left, turned by Angle about
        /// the centre.
        /// </summary>
        public Point[] Rotated()
        {
            double cx = X + Width / 2, cy = Y + Height / 2, cos = Math.Cos(Angle), sin = Math.Sin(Angle);
            Point[] corners = { new Point(X, Y), new Point(X + Width, Y), new Point(X + Width, Y + Height), new Point(X, Y + Height) };
            for (int i = 0; i < corners.Length; i++)
            {
                double dx = corners[i].X - cx, dy = corners[i].Y - cy;
                corners[i] = new Point(cx + dx * cos - dy * sin, cy + dx * sin + dy * cos);
            }
            return corners;
        }

        public Element Clone()
        {
            Element clone = (Element)MemberwiseClone();
            clone.SetDynamicProperties(this);
            return clone;
        }

        /// <summary>
        /// This element's values of the dynamic properties that differ in other; null when none do.
        /// </summary>
        public DynamicObject CreateDiff(Element other)
        {
            DynamicObject diff = new DynamicObject();
            foreach (PropertyInfo property in DynamicMembers())
            {
                object value = property.GetValue(this, null);
                if (!ValuesEqual(value, property.GetValue(other, null)))
                {
                    diff.Set(property.Name, CloneValue(value));
                }
            }
            return diff.Count == 0 ? null : diff;
        }

        /// <summary>
        /// This element's current values of the members named in members.
        /// </summary>
        public DynamicObject CreateDiff(DynamicObject members)
        {
            DynamicObject values = new DynamicObject();
            foreach (string name in members.Names())
            {
                values.Set(name, CloneValue(GetType().GetProperty(name).GetValue(this, null)));
            }
            return values;
        }

        public void SetDynamicProperties(DynamicObject values)
        {
            foreach (string name in values.Names())
            {
                GetType().GetProperty(name).SetValue(this, CloneValue(values.Get(name)), null);
            }
        }

        public void SetDynamicProperties(Element source)
        {
            foreach (PropertyInfo property in DynamicMembers())
            {
                property.SetValue(this, CloneValue(property.GetValue(source, null)), null);
            }
        }

        private PropertyInfo[] DynamicMembers()
        {
            return GetType().GetProperties().Where(p => p.CanWrite && (p.DeclaringType != typeof(Element) || p.Name == "GroupId")).ToArray();
        }

        private static object CloneValue(object value)
        {
            ICloneable cloneable = value as ICloneable;
            return cloneable != null ? cloneable.Clone() : value;
        }

        private static bool ValuesEqual(object a, object b)
        {
            if (a is IsEqual)
            {
                return ((IsEqual)a).IsEqual(b);
            }
            IList listA = a as IList, listB = b as IList;
            if (listA != null && listB != null)
            {
                if (listA.Count != listB.Count)
                {
                    return false;
                }
                for (int i = 0; i < listA.Count; i++)
                {
                    if (!ValuesEqual(listA[i], listB[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return Equals(a, b);
        }
    }
}
