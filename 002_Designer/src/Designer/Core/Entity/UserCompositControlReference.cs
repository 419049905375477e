using System;

namespace Designer.Core.Entity
{
    [Serializable]
    public class UserCompositControlReference : Element
    {
        /// <summary>
        /// Id of the user control shown.
        /// </summary>
        public string Id { get; set; }
    }
}
