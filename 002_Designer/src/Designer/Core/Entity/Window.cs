using System;

namespace Designer.Core.Entity
{
    [Serializable]
    public class Window : TextEntity
    {
    }
}
