using System;

namespace Designer.Core.Entity
{
    [Serializable]
    public class LineVertical : Line<LineVertical>
    {
    }
}
