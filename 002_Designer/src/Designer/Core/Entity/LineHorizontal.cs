using System;

namespace Designer.Core.Entity
{
    [Serializable]
    public class LineHorizontal : Line<LineHorizontal>
    {
    }
}
